/*
 * Steps a horizontal grid of world tiles one cell left or right when this arrow button is
 * released, and hides the arrow when the selected world is already at that end. Start caches the
 * first and last tiles, the grid's cell width and the tile of the GameManager's selected world.
 * Update re-reads the selected world every frame to decide the sprite's visibility. A release
 * moves the scroll view by one cell, recenters it, and writes the centered tile's index back to
 * the GameManager and the world name label; SetActualWorld, run from Start when isInitializator is
 * set, jumps by the difference between the selected world and the current tile.
 */
using UnityEngine;
using System.Collections;

public class BotonDireccionWorld : MonoBehaviour 
{
	public UIScrollView draggablePanel;
	public UICenterOnChild center;
	public GridWorldUnit firstWorld;
	public GridWorldUnit lastWorld;
	public bool isInitializator;

	public Direction direction;
	private float width;
	private GameObject actualObject;
	private UILabel labelWorld;

	void Start()
	{
		labelWorld = GameObject.Find("LabelWorldName").GetComponent<UILabel>();

		GameObject go = draggablePanel.gameObject.GetComponent<PopulateWorldGrid>().GetWorldObjectByIndex(0);
		firstWorld = go.GetComponent <GridWorldUnit>();
		// The grid's cell width is the distance one press moves the panel.
		width =  center.gameObject.GetComponent<UIGrid>().cellWidth;
		go = draggablePanel.gameObject.GetComponent<PopulateWorldGrid>().GetLastWorld();
		lastWorld = go.GetComponent<GridWorldUnit>();
		go = draggablePanel.gameObject.GetComponent<PopulateWorldGrid>().GetWorldObjectByIndex(Singletone<GameManager>.instance.GetSelectedWorld());
		actualObject = go;
		center.Recenter();

		if(isInitializator)
		{SetActualWorld();}
	}

	void Update()
	{
		actualObject = draggablePanel.gameObject.GetComponent<PopulateWorldGrid>().GetWorldObjectByIndex(Singletone<GameManager>.instance.GetSelectedWorld());
		GridWorldUnit gwu = actualObject.GetComponent <GridWorldUnit>();
		
		// A Left arrow hides only at the first world; any other direction is checked against the
		// last world.
		if(direction == Direction.Left && gwu.index == firstWorld.index)
		{
			GetComponent<UISprite>().enabled = false;
		}
		else if(direction == Direction.Left)
		{
			GetComponent<UISprite>().enabled = true;
		}
		else if (gwu.index == lastWorld.index)
		{
			GetComponent<UISprite>().enabled = false;
		}
		else
		{
			GetComponent<UISprite>().enabled = true;
		}
	}

	void OnPress(bool isPressed)
	{
		if (enabled && !isPressed)
		{
			GridWorldUnit gwu = actualObject.GetComponent <GridWorldUnit>();
			int directionIndex =0;
			// Left moves the content +1 cell and Right moves it -1. At an end directionIndex stays
			// 0, so the move is zero and only the recenter runs; with width 300, Right moves by
			// (-300,0,0).
			if(direction == Direction.Left &&  actualObject != null && gwu.index != firstWorld.index)
			{directionIndex = +1;}
			else if(direction == Direction.Right)
			{
				if(actualObject == null || gwu.index != lastWorld.index)
				{directionIndex = -1;}
			}
			draggablePanel.MoveRelative(new Vector3(width*directionIndex,0,0));

			// Recenter snaps to the nearest tile, and centeredObject is read only after it.
			center.Recenter();
			actualObject = center.centeredObject;
			gwu = actualObject.GetComponent<GridWorldUnit>();

			if(Singletone<GameManager>.instance.GetSelectedWorld() != gwu.index)
			{
				Singletone<GameManager>.instance.SetSelectedWorld(gwu.index);
				labelWorld.text = Singletone<GameManager>.instance.LevelData[gwu.index].levelName;
				Debug.Log("World Selected: "+Singletone<GameManager>.instance.GetSelectedWorld());
			}
		}
	}

	public void SetActualWorld()
	{
		GridWorldUnit gwu = actualObject.GetComponent <GridWorldUnit>();
		if(Singletone<GameManager>.instance.GetSelectedWorld() != gwu.index)
		{
			// Example: selected world 3 with the current tile at 1 starts ChangeWorld(2).
			StartCoroutine(ChangeWorld(Singletone<GameManager>.instance.GetSelectedWorld()-gwu.index)) ;
		}
	}
	
	IEnumerator ChangeWorld(int i)
	{
		// Content moves opposite to the view, one cell per world: i worlds ahead is -i cells.
		draggablePanel.MoveRelative(new Vector3(-width*i,0,0));	
		center.Recenter();
		actualObject = center.centeredObject;
		// The move and recenter run as soon as the coroutine starts; the yield only ends it a
		// frame later.
		yield return null;
	}

	public enum Direction
	{
		Left = 0,
		Right = 1,
	}
}
