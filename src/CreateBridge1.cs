/*
 * Edit-mode bridge builder like CreateBridge, but each floor prefab needs two SpringJoint2D
 * components. While spawning, the first joint links back to the previous piece or to startPoint.
 * After all pieces exist, ConnectNext links the second joint forward to the next piece, or to
 * endPoint for the last.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class CreateBridge1 : MonoBehaviour 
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
		Transform[] childs = container.transform.GetComponentsInChildren<Transform>();
		foreach (Transform child in childs) 
		{
			if(child != container)
			{
				DestroyImmediate(child.gameObject);
			}
		}
	}

	void ConnectNext()
	{
		// childs[0] is the container, so indexes 1 to numberPieces address the pieces; this holds
		// only while the pieces have no child transforms and come back in creation order.
		Transform[] childs = container.transform.GetComponentsInChildren<Transform>();
		for (int i = 1; i <= numberPieces; i++) 
		{
			SpringJoint2D[] sj = childs[i].GetComponents<SpringJoint2D>();
			Debug.Log(childs[i].name);
			// childs[i] is piece i-1, so next is the piece after it. With 3 pieces, Floor0 links
			// to Floor1 and Floor2 links to endPoint.
			Transform next = container.FindChild("Floor"+i);
			// Index 1 is the prefab's second joint; a prefab with fewer than two joints throws
			// here.
			sj[1].connectedBody = (i==numberPieces) ? endPoint.rigidbody2D : next.rigidbody2D; 
			// The last piece's forward joint keeps the prefab's anchor, distance and frequency.
			if(i < numberPieces)
			{
				sj[1].connectedAnchor = jointAchor;
				sj[1].distance = jointDistance;
				sj[1].frequency = frecuency;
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
			
			Transform previous = container.FindChild("Floor"+(i-1));
			
			// Index 0 is the backward joint; index 1 is left for ConnectNext.
			SpringJoint2D[] sj = obj.GetComponents<SpringJoint2D>();
			sj[0].connectedBody = (i==0) ? startPoint.rigidbody2D : previous.rigidbody2D; 
			
			LookAt2D lt = obj.GetComponent<LookAt2D>();
			lt.target = (i==0) ? startPoint : previous;
			
			if(i > 0)
			{
				sj[0].connectedAnchor = jointAchor;
				sj[0].distance = jointDistance;
				sj[0].frequency = frecuency;
			}
			if(i == numberPieces-1)
			{
				SpringJoint2D sjEnd = endPoint.GetComponentInChildren<SpringJoint2D>();
				sjEnd.connectedBody = obj.rigidbody2D;
			}
			start += transform.right * distance;
		}

		// Forward links need the next piece to exist, so they are made only after the loop.
		ConnectNext();
	}
}
