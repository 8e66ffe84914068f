/*
 * Menu button that acts on release after a half-second delay: it shows the leaderboards or
 * achievements UI, or loads the scene whose build index is the enum value of sceneToGo. The
 * MoreGames case opens a store page at once instead.
 */
using UnityEngine;

public class ForwardButton : MonoBehaviour {
	
	public GameManager.Scenes sceneToGo;
	
	void OnPress(bool isPressed)
	{
		if(enabled && !isPressed)
		{
			switch(sceneToGo)
			{
				case GameManager.Scenes.LeaderBoards:
					Invoke("LoadLeaderBoardsUI",0.5f);
					break;
				case GameManager.Scenes.Achievements:
					Invoke("LoadAchivmentsUI",0.5f);
					break;
				case GameManager.Scenes.MoreGames:
					Application.OpenURL("https://play.google.com/store/apps/developer?id=Mitato");
				break;
				default:
					if(sceneToGo == GameManager.Scenes.Shop)
					{
						Singletone<GameManager>.instance.shopDirectly = true;
					}
					Invoke("LoadNewScene",0.5f);
					break;
			}
		}
	}
	
	public void LoadNewScene()
	{
		Application.LoadLevel((int)sceneToGo);
	}
	public void LoadLeaderBoardsUI()
	{
		Singletone<ConnectGooglePlay>.instance.ShowLeaderBoardsUI();
	}
	public void LoadAchivmentsUI()
	{
		Singletone<ConnectGooglePlay>.instance.ShowAchivmentsUI();
	}
	/// <summary>
	/// Only changes the target; a load already scheduled by Invoke reads the new value when it
	/// runs.
	/// </summary>
	public void changeScene(GameManager.Scenes _sceneToGo)
	{
		sceneToGo = _sceneToGo;
	}
}
