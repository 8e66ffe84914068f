/*
 * Button handler that, on release, shares a text message or text plus image through the
 * FacebookMngrv2 singleton. OnPress calls Connect when not yet authenticated and retries
 * PostMessage three seconds later; PostMessage checks authentication again, so a login still
 * pending by then posts nothing.
 */
using UnityEngine;
using System.Collections;

public class BotonFacebook : MonoBehaviour {

	private bool postScreenshoot = false;
	public string text = "Playing Kartoon Racing";
	private Texture2D image;
	public GameObject onPostPanel;
	
	private void PostMessage(){		
		Debug.Log ("Facebook - PostMessage: IsAuntifivated?");
		if(FacebookMngrv2 .IsAuntifivated ){
			Debug.Log ("Facebook - PostMessage: posting screenshoot");
			// Gives the manager this button's panel before each post.
			Singletone<FacebookMngrv2 >.instance.onPostPanel = onPostPanel;
			if(postScreenshoot == false){
				Singletone<FacebookMngrv2 >.instance.PostMessage (text);
			}else{
				Singletone<FacebookMngrv2 >.instance.PostSCreenshoot (text, image);		}		
		}		
	}
	
	void OnPress(bool isPressed){	
		//si el script esta activo, y presionada
		if(this.enabled && !isPressed){
			if(FacebookMngrv2 .IsAuntifivated ==false){
				Singletone<FacebookMngrv2 >.instance.Connect ();
				// Invoke finds the method by its name string, so renaming PostMessage breaks this
				// delayed retry without a compile error.
				this.Invoke ("PostMessage",3.0f);
			}else{
				this.PostMessage ();
			}
		}	
	}
		
	//Saca un screenshot de la pantalla actual, que despues
	//se postea en facebook
	IEnumerator screenshot(){
		
		// Waiting for end of frame lets ReadPixels copy the fully rendered screen.
		yield return new WaitForEndOfFrame();
		int width = Screen.width;
		int height = Screen.height;
		
		Texture2D tex = new Texture2D(width,height, TextureFormat.RGB24, false);
		
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		tex.Apply();
		
		IOSSocialManager.instance.FacebookPost ("Boxing Street Fighter 2015! https://itunes.apple.com/es/app/kartoon-racing/idYOUR_APP_ID?mt=8", tex);;
		
		Destroy(tex);		
			
	}
	
}
