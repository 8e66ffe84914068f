// Stand-in for the NGUI user-interface plugin: the widgets, the progress bar and slider with their
// change callbacks, and the grid, scroll view and centring that the menus use. Nothing is drawn.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName = "";
	/// <summary>Asks for the sprite to be redrawn; nothing is drawn here.</summary>
	public void MarkAsChanged() { }
}

public class UITexture : UIWidget
{
	public Texture2D mainTexture;
}

public class EventDelegate
{
	public delegate void Callback();
	readonly Callback callback;
	public EventDelegate(Callback callback) { this.callback = callback; }
	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		EventDelegate d = new EventDelegate(callback);
		list.Add(d);
		return d;
	}
	public static void Execute(List<EventDelegate> list) { foreach (EventDelegate d in list.ToArray()) d.callback(); }
}

public class UIProgressBar : UIWidget
{
	/// <summary>The bar whose onChange is running.</summary>
	public static UIProgressBar current;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	float valueNow;

	/// <summary>Clamped to 0..1; a change runs onChange.</summary>
	public float value
	{
		get { return valueNow; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == valueNow) return;
			valueNow = v;
			UIProgressBar before = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = before;
		}
	}
}

public class UISlider : UIProgressBar { }

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;

	public void AddChild(Transform child)
	{
		child.parent = transform;
		Reposition();
	}

	/// <summary>Lays the active children in a row, one cellWidth apart.</summary>
	public void Reposition()
	{
		int i = 0;
		foreach (Transform child in transform)
			if (child.gameObject.activeSelf) child.localPosition = new Vector3(cellWidth * i++, 0, child.localPosition.z);
	}
}

public class UIScrollView : MonoBehaviour
{
	Vector3? viewCentre;

	/// <summary>The centre of the view's clip area in world space: where the view started.</summary>
	public Vector3 ViewCentre
	{
		get
		{
			if (viewCentre == null) viewCentre = transform.position;
			return viewCentre.Value;
		}
	}

	/// <summary>Moves the content; the view's window stays where it is.</summary>
	public void MoveRelative(Vector3 relative)
	{
		viewCentre = ViewCentre; // fixed before the content first moves
		transform.localPosition += relative;
	}
}

public class UICenterOnChild : MonoBehaviour
{
	public GameObject centeredObject;

	/// <summary>The child nearest the view's centre becomes centeredObject, and the view moves to centre it.</summary>
	public void Recenter()
	{
		UIScrollView view = transform.parent != null ? transform.parent.GetComponent<UIScrollView>() : null;
		if (view == null) return;
		Vector3 centre = view.ViewCentre;
		Transform nearest = null;
		foreach (Transform child in transform)
			if (child.gameObject.activeInHierarchy && (nearest == null || Vector3.Distance(child.position, centre) < Vector3.Distance(nearest.position, centre)))
				nearest = child;
		if (nearest == null) return;
		centeredObject = nearest.gameObject;
		Vector3 offset = centre - nearest.position;
		view.transform.position += new Vector3(offset.x, offset.y, 0);
	}
}

public static class UICamera
{
	/// <summary>The touch that sent the current event.</summary>
	public static int currentTouchID = -1;
}
