/*
 * Only while its renderer is visible to a camera, turns this object about z so its local x axis
 * points at target.
 */
using UnityEngine;

public class LookAt2D : MonoBehaviour {
	
	public Transform target;
	
	public bool isActive;
	
	void OnBecameVisible() 
	{
		isActive = true;
	}
	
	void OnBecameInvisible() 
	{
		isActive = false;
	}
	
	void Update () {
	
		if(!isActive)
		{
			return;
		}
	
		Vector3 dir = target.position - transform.position;
		dir.Normalize();
		// Atan2 gives radians from +x; e.g. dir (0,1) gives 90 degrees.
		float zAngle = Mathf.Atan2(dir.y, dir.x) * (180 / Mathf.PI);
		
		transform.rotation = Quaternion.Euler(0, 0, zAngle);
	}
}
