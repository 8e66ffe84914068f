/*
 * After each frame's updates, writes the Car-tagged object's money into this label after a dollar
 * sign.
 */
using UnityEngine;

public class CoinsUpdater : MonoBehaviour {
	private UILabel myLabel;
	private Move2Dv2 carScr;
	
	void Start () {
		myLabel = GetComponent<UILabel>();
		carScr = GameObject.FindGameObjectWithTag("Car").GetComponent<Move2Dv2>();
	}	
	
	void LateUpdate () {
		myLabel.text = "$ " + carScr.money;
	}

}
