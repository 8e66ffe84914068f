/*
 * Posts through the TwitterMngrv2 singleton when the button is released. If not yet authenticated,
 * OnPress calls Login and retries PostMessage three seconds later, which posts only if
 * authentication has finished by then.
 */
using UnityEngine;

public class BotonTwitter : MonoBehaviour {	
	
	public string text ="Playing Kartoon Racing";
	private Texture2D image;
	public GameObject onPostPanel;
	private bool postScreenshoot = true;
		
	void PostMessage(){		
		Debug.Log ("Twitter - PostMessage: IsAuntificated?");
		
		//Si esta conectado, postear un mensaje
		if(TwitterMngrv2 .IsAuntifivated ){
			Debug.Log ("Twitter: posting screenshoot.");
			
			Singletone<TwitterMngrv2 >.instance.onPostPanel = onPostPanel;
			
			// postScreenshoot starts true, so PostScreenShoot with text and the image field is the
			// default branch.
			if(postScreenshoot == true){
				Singletone<TwitterMngrv2 >.instance.PostScreenShoot (text,image);		
			}else{
				Singletone<TwitterMngrv2 >.instance.PostMgs ("Hi there, testing Bubase Hero...");		
			}
		}		
	}
	
	//Al ser click
	void OnPress(bool isPressed){
		
		//si el script esta activo, y presionada
		if(this.enabled && !isPressed){
			if(TwitterMngrv2 .IsAuntifivated ==false){
				Singletone<TwitterMngrv2 >.instance.Login ();
				this.Invoke ("PostMessage",3.0f);
			}else{
				this.PostMessage ();
			}
		}
	}			
}
