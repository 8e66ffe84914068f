/*
 * Starts a race: on release it turns the selected level into a scene number, shows the loading
 * label, saves, and loads that scene half a second later through the lvl field.
 */
using UnityEngine;

public class BotonPlayRace : MonoBehaviour {
	private GameObject msgLoading;
	int lvl = 1;
	void Start()
	{
		if(msgLoading == null)
		{
			msgLoading = GameObject.Find("LabelMsgLoading");
		}
	}

	void OnPress(bool isPressed)
	{
		if(enabled && !isPressed){
			lvl = Singletone<GameManager>.instance.GetSelectedLevel();
			lvl = Singletone<GameManager>.instance.GetNumSceneByLevel(lvl);
			msgLoading.GetComponent<UILabel>().enabled = true;
			Singletone<GameManager>.instance.SaveData();
			Debug.Log("Playing Race - Loading scene number: "+lvl);
			Invoke("LoadRaceLevel",0.5f);
		}
	}
	
	public void LoadRaceLevel()
	{
		Application.LoadLevel(lvl);
	}

}
