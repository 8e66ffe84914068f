/*
 * Level button that shows or hides its "Locked" child from the GameManager's progress, and on
 * release stores the level and loads scene 5 half a second later. The level number is the single
 * character at position 11 of the object's name.
 */
using UnityEngine;

public class BotonLevel : MonoBehaviour
{
	// Message Alert
	UILabel msgLoading;
	
	void Start()
	{
		if(msgLoading == null)
		{
			msgLoading = GameObject.Find("LabelMsgLoading").GetComponent<UILabel>();
		}
		// Substring(11,1) reads one character, so only levels 0 to 9 fit, and a name shorter than
		// 12 characters throws.
		int levelName = System.Convert.ToInt32(gameObject.name.Substring(11,1));
		Debug.Log("Boton level: " + levelName +" World Prev Sel: "+ Singletone<GameManager>.instance.GetSelectedWorld());
		// Earlier worlds are fully open and later worlds locked; in the current world, levels up
		// to GetLevel open. With GetWorld 2 and GetLevel 3, level 3 opens and level 4 stays
		// locked.
		if(Singletone<GameManager>.instance.GetSelectedWorld() < Singletone<GameManager>.instance.GetWorld())
		{
			transform.FindChild("Locked").gameObject.SetActive(false);
		}
		else if(Singletone<GameManager>.instance.GetSelectedWorld() == Singletone<GameManager>.instance.GetWorld())
		{
			Debug.Log("W: "+Singletone<GameManager>.instance.GetSelectedWorld()+", "+Singletone<GameManager>.instance.GetWorld());
			if(levelName <= Singletone<GameManager>.instance.GetLevel())
			{
				Debug.Log("L: "+levelName+", "+ Singletone<GameManager>.instance.GetLevel());
				transform.FindChild("Locked").gameObject.SetActive(false);
			}
			else
			{
				transform.FindChild("Locked").gameObject.SetActive(true);
			}
		}
		else
		{
			transform.FindChild("Locked").gameObject.SetActive(true);
		}
	}

	void OnPress(bool isPressed)
	{
		if (enabled && !isPressed)
		{
			msgLoading.enabled= true;
			int levelName = System.Convert.ToInt32(name.Substring(11,1));
			Singletone<GameManager>.instance.SetSelectedLevel(levelName);
			
			// The delayed call by name gives the loading label half a second on screen before the
			// scene change.
			Invoke("LoadShop", 0.5f);
		}
	}	
	
	// Carga la siguiente pantalla
	public void LoadShop()
	{
		// The flag is cleared before scene 5 loads.
		Singletone<GameManager>.instance.shopDirectly = false;
		Application.LoadLevel(5);
	}
}
