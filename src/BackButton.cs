/*
 * Runs the same back navigation as the Escape handler, but on button release: Quit exits, Game
 * does nothing, and any other target loads 0.5 s later.
 */
using UnityEngine;

public class BackButton : MonoBehaviour {
    public GameManager.Scenes sceneToGo;

    
    void OnPress(bool isPressed)
    {
		if(enabled)
		{
			if (!isPressed)
	    	{
				switch(sceneToGo)
				{
					
				case GameManager.Scenes.Quit:
		    			Application.Quit();
		    	break;
				
				case GameManager.Scenes.Game:
				break;

				default:
				    if(Application.loadedLevel ==  5 && Singletone<GameManager>.instance.shopDirectly)
				    {
					    // Invoke finds methods by name, so renaming LoadMainmenu or LoadNewScene
					    // silently stops these loads.
					    Invoke("LoadMainmenu", 0.5f);
				    }
				    else
				    {
					    Invoke("LoadNewScene", 0.5f);
				    }
					Singletone<GameManager>.instance.shopDirectly = false;
				break;
				}
			}
		}
    }
    
    public void LoadNewScene()
    {
    	Application.LoadLevel((int)sceneToGo);
    }
    
    public void LoadMainmenu()
    {
    	Application.LoadLevel(1);
    }
    public void changeScene(GameManager.Scenes _sceneToGo)
    {
    	sceneToGo =  _sceneToGo;
    }
}
