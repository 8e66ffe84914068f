/*
 * Builds one axis-aligned bounds around this object's renderer and every descendant renderer,
 * stored in the shared field bounds, and draws it. In the editor, OnDrawGizmos and
 * OnDrawGizmosSelected reset bounds and rebuild it through GetBoundWithChildren, drawing wire
 * gizmos. In play mode, Update grows the same field through DrawBoundWithChildren and keeps
 * IPLinesPro line objects in BoxObjects, with slot 0 for the combined box. OnGUI labels whatever
 * bounds the latest pass left. Obsolete-member warnings are silenced around the file for the
 * renderer shortcut.
 */
#pragma warning disable CS0618
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class IPBoundingBox : MonoBehaviour 
{
	
    private Vector3 topFrontLeft;
    private Vector3 topFrontRight;
    private Vector3 topBackLeft;
    private Vector3 topBackRight;
    private Vector3 bottomFrontLeft;
    private Vector3 bottomFrontRight;
    private Vector3 bottomBackLeft;
    private Vector3 bottomBackRight;
	/// <summary>
	/// Play-mode line objects: slot 0 is the combined box and slot i is the box for the i-th
	/// renderer met in depth-first order.
	/// </summary>
	private List<GameObject> BoxObjects = new List<GameObject>();
	
    public Mode DrawShape;
    public bool drawIt = true;
    public Color boundColor = Color.yellow;
    public Color boundColorSelected = Color.red;
    public bool ShowCenter;
	/// <summary>
	/// When set, each renderer's own box is drawn as well, and in play mode only these renderers
	/// advance the box index.
	/// </summary>
	public bool boundsInChildren = true;
	public Color boundColorChildren = Color.green;
	/// <summary>
	/// Hides or shows the play-mode line objects each frame and also gates the OnGUI label.
	/// </summary>
	public bool drawInGame = true;
	public Color boundColorPlayMode = Color.red;
	public bool showData = false;
	public float width = 1;
    /// <summary>
    /// A default Bounds is a zero-size box at the origin, which is what gets drawn when no renderer
    /// is found.
    /// </summary>
    Bounds bounds = new Bounds();
	
	/// <summary>
	/// Enumerating a Transform yields only direct children, so grandchildren and children added
	/// after Start are not counted.
	/// </summary>
	private int NumberOfChilds;
	
	void Start()
	{
		//Contamos los Hijos
		foreach (Transform trans in transform)
		{
			NumberOfChilds++;
		}

	}
	
	/// <summary>
	/// The combined box is created or refreshed only while it is inside the main camera's frustum;
	/// otherwise it keeps its last shape.
	/// </summary>
	void Update()
	{
		
		bool encapsulate = false;
		int i = 0; // Contador del GameObject al que pertenece
		// encapsulate starts false so the first renderer found replaces last frame's bounds
		// instead of growing them.
		if(DrawBoundWithChildren(transform, ref encapsulate, ref i))
		{
			Plane[] planes = GeometryUtility.CalculateFrustumPlanes(Camera.main);
			if(GeometryUtility.TestPlanesAABB(planes, bounds))
			{
				// The child pass has usually filled slot 0 already, so this branch runs mainly
				// when boundsInChildren is off or no child box was visible.
				if(BoxObjects.Count == 0)
				{
					BoxObjects.Add(IPLinesPro.Box(bounds, boundColorPlayMode, width, TypeLine.Strip, BehaviorLine.Interactive,null));
				}
				else
				{
					IPLinesPro.Box(bounds, boundColorPlayMode, width, TypeLine.Strip, BehaviorLine.Interactive, BoxObjects[0]);
				}
			}
		}
		
		// Visibility is reapplied every frame, so toggling drawInGame acts on the next Update, and
		// a renderer is only written when its state differs.
		if(!drawInGame)
		{
			foreach(GameObject box in BoxObjects)
			{
				if(box.renderer.enabled)
				{
					box.renderer.enabled = false;
				}
			}
		}
		else
		{
			foreach(GameObject box in BoxObjects)
			{
				if(!box.renderer.enabled)
				{
					box.renderer.enabled = true;
				}
			}
		}
	}

	/// <summary>
	/// The text of bounds is drawn centred under its screen-space centre, and only while the bounds
	/// intersect the main camera frustum.
	/// </summary>
	void OnGUI()
	{
		if(!drawInGame)
		{
			return;
		}
		
		if(!enabled)
		{
			return;
		}
		if(showData)
		{
			//Calculamos las coordenadas de pantalla para los Planos que conforman el frustum de visualizaci
			Plane[] planes = GeometryUtility.CalculateFrustumPlanes(Camera.main);
			
			if(GeometryUtility.TestPlanesAABB(planes, bounds))
			{
			    Vector2 temp = Camera.main.WorldToScreenPoint(bounds.center);
			    // WorldToScreenPoint counts y up from the bottom while GUI rects count down from
			    // the top; e.g. a height of 1080 and a point at y 1000 give GUI y 80.
			    temp.y = Screen.height - temp.y;
				
			    Vector2 sizeOfLabel = GUI.skin.label.CalcSize(new GUIContent(bounds.ToString()));
			    // Shifting left by half the label width centres it, and +4 places it four pixels
			    // below the point.
			    GUI.Label(new Rect(temp.x - sizeOfLabel.x / 2, temp.y + 4, sizeOfLabel.x, sizeOfLabel.y), bounds.ToString());
			}
		}
	}
	
    /// <summary>
    /// Same pass as OnDrawGizmos, but the combined shape uses boundColorSelected.
    /// </summary>
    void OnDrawGizmosSelected()
    {
        if (!drawIt)
        {
            return;
        }
        if (enabled == false)
        {
            return;
        }

        // If no renderer is found, bounds stays this zero-size origin box, and the ShowCenter axes
        // are still drawn from it.
        bounds = new Bounds();
		bool encapsulate = false;
		
		//Calculamos los Bounds de todos los hijos, junto con el del propio objeto
		if(GetBoundWithChildren(transform, ref encapsulate))
		{
			Gizmos.color = boundColorSelected;
	        // Mode.Both reaches default and draws both the cube and the sphere.
	        switch (DrawShape)
	        {
	            case Mode.BBox:
	                Gizmos.DrawWireCube(bounds.center, bounds.size);
	                break;
	            case Mode.Sphere:
	                // The radius is the half-diagonal, so the sphere encloses the whole box; e.g.
	                // extents (1,2,2) give radius 3.
	                Gizmos.DrawWireSphere(bounds.center, bounds.extents.magnitude);
	                break;
	            default:
	                Gizmos.DrawWireCube(bounds.center, bounds.size);
	                Gizmos.DrawWireSphere(bounds.center, bounds.extents.magnitude);
	                break;
	        }
		}
        // The three lines cross the full bounds through its centre: red along x, green along y,
        // blue along z.
        if (ShowCenter)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawLine(new Vector3(bounds.min.x, bounds.center.y, bounds.center.z), new Vector3(bounds.max.x, bounds.center.y, bounds.center.z));
            Gizmos.color = Color.green;
            Gizmos.DrawLine(new Vector3(bounds.center.x, bounds.min.y, bounds.center.z), new Vector3(bounds.center.x, bounds.max.y, bounds.center.z));
            Gizmos.color = Color.blue;
            Gizmos.DrawLine(new Vector3(bounds.center.x, bounds.center.y, bounds.min.z), new Vector3(bounds.center.x, bounds.center.y, bounds.max.z));
        }

    }
		

    /// <summary>
    /// Child boxes in boundColorChildren are drawn during the bounds pass itself, before the
    /// combined shape.
    /// </summary>
    void OnDrawGizmos()
    {
        if (!drawIt)
        {
            return;
        }
        if (enabled == false)
        {
            return;
        }
		
        bounds = new Bounds();
		bool encapsulate = false;
		
		//Calculamos los bounds de este objeto para poder dibujarlo
		if(GetBoundWithChildren(transform, ref encapsulate))
		{
			Gizmos.color = boundColor;
	        switch (DrawShape)
	        {
	            case Mode.BBox:
	                Gizmos.DrawWireCube(bounds.center, bounds.size);
	                break;
	            case Mode.Sphere:
	                 Gizmos.DrawWireSphere(bounds.center, bounds.extents.magnitude);
	                break;
	            default:
	                Gizmos.DrawWireCube(bounds.center, bounds.size);
	                Gizmos.DrawWireSphere(bounds.center, bounds.extents.magnitude);
	                break;
	        }
		}

        if (ShowCenter)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawLine(new Vector3(bounds.min.x, bounds.center.y, bounds.center.z), new Vector3(bounds.max.x, bounds.center.y, bounds.center.z));
            Gizmos.color = Color.green;
            Gizmos.DrawLine(new Vector3(bounds.center.x, bounds.min.y, bounds.center.z), new Vector3(bounds.center.x, bounds.max.y, bounds.center.z));
            Gizmos.color = Color.blue;
            Gizmos.DrawLine(new Vector3(bounds.center.x, bounds.center.y, bounds.min.z), new Vector3(bounds.center.x, bounds.center.y, bounds.max.z));
        }

    }
	
	//Obtenemos los bounds incluyendo los hijos y sus bounds tambi
	private bool GetBoundWithChildren(Transform transform, ref bool encapsulate)
	{
		// Depth-first walk that returns true if this node or any descendant has a renderer;
		// encapsulate is shared by reference, so only the first renderer in the whole walk sets
		// bounds outright.
		bool boundVolume = false;
		
		if(transform.gameObject.renderer != null)
		{
			Bounds bound = transform.gameObject.renderer.bounds;
			
			// Encapsulating both corners grows bounds to cover the renderer; e.g. x range 0..1
			// plus a renderer at 2..3 becomes 0..3.
			if(encapsulate)
			{
				bounds.Encapsulate(bound.min);
            	bounds.Encapsulate(bound.max);
			}
			else
			{
				// Assigning min and max drops the previous contents, so the default origin box is
				// not included in the result.
				bounds.min = bound.min;
				bounds.max = bound.max;
				encapsulate = true;
			}
			
			boundVolume = true;
			
			if(boundsInChildren)
			{
				Gizmos.color = boundColorChildren;
		        switch (DrawShape)
		        {
		            case Mode.BBox:
		                Gizmos.DrawWireCube(bound.center, bound.size);
		                break;
		            case Mode.Sphere:
		                 Gizmos.DrawWireSphere(bound.center, bound.extents.magnitude);
		                break;
		            default:
		                Gizmos.DrawWireCube(bound.center, bound.size);
		                Gizmos.DrawWireSphere(bound.center, bound.extents.magnitude);
		                break;
		        }
			}
		}
		
		// The walk goes on below nodes without a renderer, so renderers nested under empty objects
		// still count.
		foreach (Transform children in transform)
        {
			if(GetBoundWithChildren(children, ref encapsulate))
			{
				boundVolume = true;
			}
        }
		
		return boundVolume;
	}
	
	private bool DrawBoundWithChildren(Transform transform, ref bool encapsulate, ref int i)
	{
		// Play-mode counterpart: same bounds growth, but each visible renderer gets an IPLinesPro
		// box at its own index i, counted through the whole hierarchy from 1, instead of a gizmo.
		// Index 0 is the combined box.
		bool boundVolume = false;
		
		if(transform.gameObject.renderer != null)
		{
			Bounds bound = transform.gameObject.renderer.bounds;
			
			if(encapsulate)
			{
				bounds.Encapsulate(bound.min);
            	bounds.Encapsulate(bound.max);
			}
			else
			{
				bounds.min = bound.min;
				bounds.max = bound.max;
				encapsulate = true;
			}
			
			boundVolume = true;
			
			if(boundsInChildren)
			{
				// Only renderers advance i; e.g. a rendered root with two rendered children gets
				// indices 1, 2 and 3.
				i++;
				Plane[] planes = GeometryUtility.CalculateFrustumPlanes(Camera.main);
				// A box outside the frustum is neither created nor updated and keeps its last
				// shape.
				if(GeometryUtility.TestPlanesAABB(planes, bound))
				{
					// Count <= i means no line object exists yet for this index. Missing slots before
					// it (the combined box's on the first frame, a renderer out of view) get this box
					// too until their owners redraw them, so each index keeps its own renderer.
					if(BoxObjects.Count <= i)
					{
						while(BoxObjects.Count <= i)
						{
							BoxObjects.Add(IPLinesPro.Box(bound, boundColorPlayMode, width, TypeLine.Strip, BehaviorLine.Interactive,null));
						}
					}
					else
					{
						// Slot i already holds an object, so it is passed to IPLinesPro.Box and
						// the list does not grow.
						IPLinesPro.Box(bound, boundColorPlayMode, width, TypeLine.Strip, BehaviorLine.Interactive, BoxObjects[i]);
					}
				}
			}
		}
		
		foreach (Transform children in transform)
        {
			if(DrawBoundWithChildren(children, ref encapsulate, ref i))
			{
				boundVolume = true;
			}
        }
		
		return boundVolume;
	}
	
    /// <summary>
    /// Selects the editor gizmo shape; Both, like any value other than BBox and Sphere, falls to
    /// the switch default and draws the cube and the sphere.
    /// </summary>
    public enum Mode
    {
        BBox,
        Sphere,
        Both,
    }
}
#pragma warning restore CS0618
