/*
 * One tile of the world grid: keeps a selection flag shared among sibling tiles, shows a world
 * texture and a car sprite, and once a drag ends sends SelectionChange to its grandparent, which
 * reads the newly centered tile.
 */
using UnityEngine;

public class GridWorldUnit : MonoBehaviour 
{
	private bool isSelected = false;
	public int index;
	public UITexture myTexture;
	private bool wasDragging = false;

	private UISprite carSprite;
	
	private void Awake()
	{
		myTexture = GetComponent<UITexture>();
		// Awake needs a child named "carSprite"; SetCarTexture writes to it.
		carSprite = transform.FindChild("carSprite").GetComponent<UISprite>();
	}

	void OnPress(bool isPressed)
	{
		// A release selects this unit and clears the others of the grid.
		if (enabled && !isPressed)
		{
			foreach (GridWorldUnit unit in transform.parent.GetComponentsInChildren<GridWorldUnit>()) unit.isSelected = false;
			isSelected = true;
		}
		
		// Any OnDrag sets the flag, so only a release that follows a drag sends the message.
		if (!isPressed && wasDragging)
		{
			wasDragging = false;
			transform.parent.parent.gameObject.SendMessage("SelectionChange");
		}
	}
	
	void OnDrag(Vector2 delta)
	{
		wasDragging = true;
	}
	
	public bool IsSelected()
	{
		return isSelected;
	}
	
	public void SetTexture(Texture2D _name)
	{
		myTexture.mainTexture = _name;
	}

	public void SetCarTexture(string _name)
	{
		carSprite.spriteName = _name;
		// Marks the widget changed so NGUI redraws it with the new sprite.
		carSprite.MarkAsChanged();
	}
}
