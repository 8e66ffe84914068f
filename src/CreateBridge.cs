/*
 * Edit-mode tool that builds a chain of floor pieces from this object's position, driven by the
 * regenerate and eraseObjects inspector flags polled in Update. Each piece is spawned distance
 * apart along this object's right axis, parented under container, and joined by its SpringJoint2D
 * to the piece before it, or to startPoint for the first. The end point's joint is then connected
 * to the last piece.
 */
using UnityEngine;
[ExecuteInEditMode()]
public class CreateBridge : MonoBehaviour 
{
	public GameObject floor;
	public Transform startPoint;
	public Transform endPoint;
	public Transform container;
	public int numberPieces = 10;
	public float distance = 1f;
	public Vector2 jointAchor = Vector2.zero;
	public float jointDistance = 1f;
	public float frecuency = 1f;
	private Vector3 start;
	private GameObject previousGen;
	public bool regenerate = false;
	public bool eraseObjects = false;
	
	void Start () 
	{
		
	}
	
	void Update () 
	{
		if(regenerate)
		{
			Debug.Log("Regenerate detected");
			// Both flags are cleared so each toggle runs once, and the return keeps the erase
			// branch from running in the same frame.
			regenerate = false;
			eraseObjects = false;
			EmptyPreviousbjects();
			GenerateObjects();
			return;
		}
		
		if(eraseObjects)
		{
			eraseObjects = false;
			EmptyPreviousbjects();
		}
	}
	
	void EmptyPreviousbjects()
	{
		// The result includes container itself, hence the check that keeps it.
		Transform[] childs = container.transform.GetComponentsInChildren<Transform>();
		foreach (Transform child in childs) 
		{
			if(child != container)
			{
				DestroyImmediate(child.gameObject);
			}
		}
	}

	void GenerateObjects()
	{
		start = transform.position;
		for (int i = 0; i < numberPieces; i++) 
		{
			GameObject obj = Instantiate(floor, start, Quaternion.identity) as GameObject;
			obj.transform.parent = container.transform;
			obj.name = "Floor"+i;
			
			// Finds the previous iteration's piece by name; for i = 0 the lookup is unused, since
			// startPoint is taken instead.
			Transform previous = container.FindChild("Floor"+(i-1));
			
			SpringJoint2D sj = obj.GetComponent<SpringJoint2D>();
			sj.connectedBody = (i==0) ? startPoint.rigidbody2D : previous.rigidbody2D; 
			
			LookAt2D lt = obj.GetComponent<LookAt2D>();
			lt.target = (i==0) ? startPoint : previous;
			
			// The first piece keeps the prefab's anchor, distance and frequency.
			if(i > 0)
			{
				sj.connectedAnchor = jointAchor;
				sj.distance = jointDistance;
				sj.frequency = frecuency;
			}
			if(i == numberPieces-1)
			{
				SpringJoint2D sjEnd = endPoint.GetComponentInChildren<SpringJoint2D>();
				sjEnd.connectedBody = obj.rigidbody2D;
			}
			// With distance 1 and 10 pieces, the pieces sit at offsets 0 to 9 along the right
			// axis.
			start += transform.right * distance;
		}
	}
}
