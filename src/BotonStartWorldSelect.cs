/*
 * Start button of the world screen: a release recenters the grid and stores the centered tile as
 * the selected world, and only if that world is unlocked shows its name and the loading message,
 * then loads scene 3 half a second later.
 */
using UnityEngine;

public class BotonStartWorldSelect : MonoBehaviour 
{
	public UICenterOnChild center;
	// Message Alert
	GameObject msgLoading;
	UILabel labelWorld;
	
	// Use this for initialization
	void Start () 
	{
		if(msgLoading == null)
		{
			msgLoading = GameObject.Find("LabelMsgLoading");
		}
		labelWorld = GameObject.Find("LabelWorldName").GetComponent<UILabel>();
	}

	void OnEnable()
	{
		if(msgLoading == null)
		{
			msgLoading = GameObject.Find("LabelMsgLoading");
		}
		// OnEnable can run before Start, so it looks the message up itself before hiding it.
		msgLoading.gameObject.SetActive(false);
	}

	void OnPress(bool isPressed)
	{
		if (enabled && !isPressed)
		{
			center.Recenter();
			
			GridWorldUnit gwu = center.centeredObject.GetComponent<GridWorldUnit>();
			if(Singletone<GameManager>.instance.GetSelectedWorld() != gwu.index)
			{
				Singletone<GameManager>.instance.SetSelectedWorld(gwu.index);
			}

			// A locked world stays selected but nothing loads; with worldUnlocked 2, index 1 loads
			// and index 2 returns here.
			if(gwu.index >= Singletone<GameManager>.instance.worldUnlocked) return;
			labelWorld.text = Singletone<GameManager>.instance.LevelData[gwu.index].levelName;
			Debug.Log("Loading Select Level: World Selected: "+Singletone<GameManager>.instance.GetSelectedWorld());
			msgLoading.gameObject.SetActive(true);
			Invoke("LoadSelectLevel", 0.5f);
		}
	}	
	
	// Carga la siguiente pantalla
	public void LoadSelectLevel()
	{
		Application.LoadLevel(3);
	}

}
