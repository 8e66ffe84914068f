// Stand-in for the Facebook, Twitter and iOS social plugins and the interstitial ad network: no
// service is reached; signing in succeeds, a post is logged and shows onPostPanel, an ad is logged.
using UnityEngine;

public class FacebookMngrv2 : MonoBehaviour
{
	public static bool IsAuntifivated;
	public GameObject onPostPanel;
	public void Connect() { IsAuntifivated = true; Debug.Log("Facebook: signed in"); }
	public void PostMessage(string text) { Posted("Facebook", text); }
	public void PostSCreenshoot(string text, Texture2D image) { Posted("Facebook", text + " [screenshot]"); }
	void Posted(string network, string text)
	{
		Debug.Log(network + ": posted \"" + text + "\"");
		if (onPostPanel != null) onPostPanel.SetActive(true);
	}
}

public class TwitterMngrv2 : MonoBehaviour
{
	public static bool IsAuntifivated;
	public GameObject onPostPanel;
	public void Login() { IsAuntifivated = true; Debug.Log("Twitter: signed in"); }
	public void PostScreenShoot(string text, Texture2D image) { Posted(text + " [screenshot]"); }
	public void PostMgs(string text) { Posted(text); }
	void Posted(string text)
	{
		Debug.Log("Twitter: posted \"" + text + "\"");
		if (onPostPanel != null) onPostPanel.SetActive(true);
	}
}

public class IOSSocialManager : SA_Singleton<IOSSocialManager>
{
	public void FacebookPost(string text, Texture2D image) { Debug.Log("IOSSocialManager.FacebookPost: " + text); }
}

public class PubliMngr_Neatplug : MonoBehaviour
{
	public void ShowInterstitialPubli() { Debug.Log("Ads: interstitial shown"); }
}
