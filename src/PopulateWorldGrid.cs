/*
 * Builds the world-selection grid in Awake with one tile per GameManager LevelData entry. Each
 * tile gets its index, its level texture and a car sprite named Car1, Car2 and so on; unlocked
 * worlds hide the lock sprite and locked ones black out the car. SelectionChange, sent by tiles
 * after a drag and invoked once a second after Awake, takes the tile UICenterOnChild has centered,
 * stores its index as the selected world and shows its name. Other scripts fetch tiles through
 * GetWorldObjectByIndex and GetLastWorld.
 */
using UnityEngine;

public class PopulateWorldGrid : MonoBehaviour 
{
	public GameObject stagePrefab;

	public GameObject[] UnitsList;
	public Texture2D[] instance;
	private UIGrid myGrid;
	
	private bool stageSelected = false;
	private int p1HoverIndex = 0;
	UILabel labelWorld;
	
	public int Getp1HoverIndex()
	{
		return p1HoverIndex;
	}
	
	private void Awake()
	{
		labelWorld = GameObject.Find("LabelWorldName").GetComponent<UILabel>();

		myGrid = GetComponentInChildren<UIGrid>();
		int i = 0;
		UnitsList = new GameObject[Singletone<GameManager>.instance.LevelData.Length];

		foreach (GameObject o in UnitsList)
		{
			GameObject temp = (GameObject)Instantiate(stagePrefab);
			temp.transform.parent = transform;
			temp.transform.localScale = Vector3.one;
			myGrid.AddChild(temp.transform);
			temp.GetComponent<GridWorldUnit>().index = i;
			temp.GetComponent<GridWorldUnit>().SetTexture( Singletone<GameManager>.instance.LevelData[i].levelTexture);
			// i+1 makes the first sprite name Car1.
			temp.GetComponent<GridWorldUnit>().SetCarTexture("Car"+(i+1).ToString());
			if(i < Singletone<GameManager>.instance.worldUnlocked)
			{
				temp.transform.FindChild("LockedSprite").GetComponent<UISprite>().enabled = false;
			}
			else
			{
				//not unlocked
				temp.transform.FindChild("carSprite").GetComponent<UISprite>().color = Color.black;
			}
			UnitsList[i++] = temp;
		}

		myGrid.Reposition();
		// The grid moves right by the tile count times 784 times 0.5; with 4 worlds that is 1568
		// units.
		myGrid.transform.localPosition += new Vector3((UnitsList.Length * 784 )*0.5f, 0f, 0f);

		// p1HoverIndex is still 0 here, so the first world's name shows until SelectionChange
		// runs.
		labelWorld.text = Singletone<GameManager>.instance.LevelData[p1HoverIndex].levelName;
		// After one second the centered tile sets the selected world.
		Invoke("SelectionChange", 1f);
	}

	public void SelectionChange()
	{

		GameObject go = myGrid.GetComponent<UICenterOnChild>().centeredObject;

		p1HoverIndex = go.GetComponent<GridWorldUnit>().index;
		stageSelected = false;
		Singletone<GameManager>.instance.SetSelectedWorld(p1HoverIndex);
		labelWorld.text = Singletone<GameManager>.instance.LevelData[p1HoverIndex].levelName;
		
		Debug.Log("SelectionChange - Stage: "+Singletone<GameManager>.instance.LevelData[p1HoverIndex].levelName+", Index: "+p1HoverIndex);
	}

	public GameObject GetWorldObjectByIndex(int _index)
	{
		// An index outside the array throws.
		return UnitsList[_index];
	}
	
	public GameObject GetLastWorld()
	{
		return UnitsList[UnitsList.Length-1];
	}
}
