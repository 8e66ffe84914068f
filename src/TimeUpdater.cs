/*
 * After each frame's updates, shows LevelManager's current time text on this label.
 */
using UnityEngine;

public class TimeUpdater : MonoBehaviour {
	private UILabel myLabel;
	void Start () {
		myLabel = GetComponent<UILabel>();
	}	
	
	void LateUpdate () {
		myLabel.text = Singletone<LevelManager>.instance.GetCurrentTime();
	}

}
