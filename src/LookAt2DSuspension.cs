/*
 * Each frame turns this object about z so that the local direction whose angle equals facing's
 * value points at target.
 */
using UnityEngine;

public class LookAt2DSuspension : MonoBehaviour {
	
	public Transform target;
	

    public enum FacingDirection
    {
        UP = 270,
        DOWN = 90,
        LEFT = 180,
        RIGHT = 0
    }
	
	public FacingDirection facing = FacingDirection.UP;
	
	// Use this for initialization
	void Start () {
	
	
	}
	
	// Update is called once per frame
	void Update () {
	
		
		Vector3 dir = target.position - transform.position;
		float zAngle = Mathf.Atan2(dir.y, dir.x) * (180 / Mathf.PI);
		
		// e.g. a target straight along +x with facing 270 gives -270, so the local direction at
		// 270 degrees ends up pointing along +x.
		zAngle -= (int)facing;
		
		transform.rotation = Quaternion.AngleAxis(zAngle, Vector3.forward); 
	}
}
