/*
 * Enabling this pause-menu button freezes time, hides the HUD and shows an interstitial. Releasing
 * it restores time, then resumes play, restarts the level or loads index 1.
 */
using UnityEngine;

public class BotonMenuPause : MonoBehaviour {
	public enum typeButton{Resume,Restart,MainMenu};
	public typeButton TypeButton;
	void OnEnable () 
	{
		Time.timeScale = 0.0f;
		Singletone<LevelManager>.instance.GetPanelHUD().SetActive(false);
		Singletone<PubliMngr_Neatplug>.instance.ShowInterstitialPubli();
	}
	
	void OnPress(bool isPressed)
	{
		if(enabled)
		{
			if (!isPressed)
	    	{
				// Set before any load, since timeScale carries over scene loads and a new level
				// would start frozen.
				Time.timeScale = 1.1f;
				switch(TypeButton)
				{
				case typeButton.Resume:
					Singletone<LevelManager>.instance.GetPanelHUD().SetActive(true);
					transform.parent.gameObject.SetActive(false);
					break;
				case typeButton.Restart:
					Application.LoadLevel(Application.loadedLevel);
					break;
				case typeButton.MainMenu:
					Application.LoadLevel(1);
					break;
				}
			}
		}
	}
}
