/*
 * On release, wipes every PlayerPrefs key, then reloads the default settings and resets the game's
 * save data.
 */
using UnityEngine;

public class ResetButton : MonoBehaviour {
    void OnPress(bool isPressed)
    {
		if(enabled)
		{
			if (!isPressed)
	    	{
				PlayerPrefs.DeleteAll();
				Singletone<Singleton>.instance.ReadValues();
				Singletone<GameManager>.instance.ResetSaveData();
			}
		}
    }
}
