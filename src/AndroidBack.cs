/*
 * Maps the Escape key, which Android sends for its back button, to quitting, to nothing for the
 * Game target, or to a delayed load of sceneToGo, which changeScene can retarget at runtime.
 */
using UnityEngine;

public class AndroidBack : MonoBehaviour {
public GameManager.Scenes sceneToGo;
    
    void Update()
    {
	    //Control de Android
	    if(Input.GetKeyDown(KeyCode.Escape)) 
	    {
		    switch(sceneToGo)
		    {
			    case GameManager.Scenes.Quit:
			    	Application.Quit();
			    break;
		    
		    case GameManager.Scenes.Game:
				break;

		    default:
			    // From build index 5 with shopDirectly set, back goes to index 1 instead of
			    // sceneToGo, and the flag is cleared on both paths.
			    if(Application.loadedLevel ==  5 && Singletone<GameManager>.instance.shopDirectly)
			    {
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
