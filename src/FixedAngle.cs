/*
 * Every 0.1 seconds, starting 0.1 seconds after Start, resets this object's local rotation to
 * zero, so it takes its parent's orientation.
 */
using UnityEngine;

public class FixedAngle : MonoBehaviour {
	
	private Transform myTransform;
	private float updateTime = 0.1f;
	private Vector3 angle = Vector3.zero;
	
	void Start()
	{
		myTransform = transform;
		InvokeRepeating("FixAngle", updateTime, updateTime);
	}
	
	void FixAngle () 
	{
		if(myTransform.localEulerAngles != angle)
		{
			myTransform.localEulerAngles = angle;
		}
		
	}
}
