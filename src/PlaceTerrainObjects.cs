/*
 * Edit-mode scatter tool for terrain decoration. It steps from this object toward endPoint's x in
 * steps of distance, and on each step, with the given probability, casts 1000 units down at a
 * random offset of radiusMin to radiusMax to either side. On a layer-11 hit it places a random
 * prefab turned to the surface normal, raised by its sprite height times its own displUp entry,
 * parented under container and scaled. In play mode the object deactivates itself.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class PlaceTerrainObjects : MonoBehaviour 
{
	/// <summary>
	/// Indexed by prefab index, so it must be at least as long as prefabs.
	/// </summary>
	public float[] displUp;
	public GameObject[] prefabs;
	public Transform endPoint;
	public Transform container;
	public bool regenerate = false;
	public bool eraseObjects = false;
	public float radiusMax = 10f;
	public float radiusMin = 2f;
	public float probability = 0.5f;
	public float distance = 1f;
	public float scaleMultiplier = 1f;
	
	private Vector3 start;
	private int end;
	private int layermask = 1<<11;
	
	void Start () 
	{
		if(Application.isPlaying)
		{
			gameObject.SetActive(false);
		}
	}
	
	void Update () 
	{
		if(Application.isPlaying)
		{
			gameObject.SetActive(false);
		}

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

		// One iteration per step of distance up to endPoint. An endPoint 25.7 units right gives 25
		// slots with distance 1, and 12 with distance 2.
		end = Mathf.FloorToInt((endPoint.position.x - transform.position.x) / distance);
		start = transform.position;
		for (int i = 0; i < end; i++) 
		{
			if( Random.Range(0f,1f) < probability)
			{
				// The draw gives 0 to 99, and 49 of those values exceed 50, so left comes up 49%
				// of the time and right 51%.
				int dir = (Random.Range(0,100) > 50) ? -1:1;
				float radius = Random.Range(radiusMin, radiusMax);
				// Example: radius 4, dir -1 and start at x 10 along a right axis equal to world x
				// cast from x 6.
				Vector2 a = start + transform.right *  radius * dir;
				Vector2 b = a-Vector2.up*1000;
				
				RaycastHit2D hit = Physics2D.Linecast(a,b,layermask);
				// A miss leaves hit.point at zero, so nothing is placed.
				if(hit.point != Vector2.zero) 
				{
					
					int pref = Random.Range(0, prefabs.Length);
					float height = prefabs[pref].GetComponent<SpriteRenderer>().bounds.max.y;
					Quaternion q = Quaternion.FromToRotation(Vector3.up, hit.normal);
					GameObject obj = Instantiate(prefabs[pref], hit.point, q) as GameObject;
					// Each prefab gets its own lift factor.
					obj.transform.localPosition += transform.up * height * displUp[pref];
					obj.transform.localPosition += new Vector3(0,0,transform.position.z);
					obj.transform.parent = container.transform;
					// Scaling after parenting multiplies the local scale by scaleMultiplier.
					obj.transform.localScale*= scaleMultiplier;
				}
			}
			// start advances on every step, so spacing follows the steps, not the placed objects.
			start += transform.right * distance;
		}
	}
}
