/*
 * Edit-mode tool that drops pickups along a line. From this object's position it steps distance
 * units along its right axis numberPieces times and casts 1000 units straight down. On a hit it
 * spawns a random prefab, turned to the surface normal and lifted by its sprite height; this
 * transform is the container cleared by the same flag handling.
 */
using UnityEngine;
[ExecuteInEditMode()]
public class CreatePickups : MonoBehaviour 
{
	public GameObject[] prefabs;
	private Transform container;
	public bool regenerate = false;
	public bool eraseObjects = false;
	public int numberPieces = 10;
	public float distance = 1f;
	public float displUp = 1f;
	/// <summary>
	/// Only colliders on layer 11 are hit by the casts.
	/// </summary>
	private int layermask = 1<<11;
	public bool firstOil = false;
	private Vector3 start;
	
	void Start () 
	{
		container = transform;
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

	void GenerateObjects()
	{
		start = transform.position;
		for (int i = 0; i < numberPieces; i++) 
		{
			Vector2 a = start;
			Vector2 b = a-Vector2.up*1000;
			
			RaycastHit2D hit = Physics2D.Linecast(a,b,layermask);

			// A miss leaves hit.point at zero, so that slot is skipped.
			if(hit.point != Vector2.zero) 
			{
				
				// The upper bound is exclusive and the lower is 1, so index 0 comes only from
				// firstOil on the first slot; with 3 prefabs, the others get 1 or 2.
				int pref = Random.Range(1, prefabs.Length);
				if(firstOil && i == 0)
				{
					pref = 0;
				}
				// The top of the prefab's sprite bounds times displUp sets how far the pickup is
				// raised along this object's up axis.
				float height = prefabs[pref].GetComponent<SpriteRenderer>().bounds.max.y;
				Quaternion q = Quaternion.FromToRotation(Vector3.up, hit.normal);
				GameObject obj = Instantiate(prefabs[pref], hit.point, q) as GameObject;
				obj.transform.localPosition += transform.up * height * displUp;
				// Moves the pickup by this object's z.
				obj.transform.localPosition += new Vector3(0,0,transform.position.z);
				obj.transform.parent = container.transform;
			}
			
			start += transform.right * distance;
		}
	}
}
