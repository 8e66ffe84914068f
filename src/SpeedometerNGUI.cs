/*
 * Eases this needle's local z angle toward a point between stopAngle and topSpeedAngle, set by the
 * Car-tagged object's speed.
 */
using UnityEngine;

public class SpeedometerNGUI : MonoBehaviour {
	
	private Move2Dv2 car2DScript;
	private float topSpeed;
	
	public float niddleSpped = 2.0f;
	
	public float stopAngle;
	public float topSpeedAngle;
	
	private float angleSmooth;
	
	void Start () {
		car2DScript = GameObject.FindGameObjectWithTag("Car").GetComponent<Move2Dv2>();
		topSpeed = car2DScript.MaxSpeed;
		
	}	
	
	void Update () {
		
		float topSpeedRange;
		float targetAngle;
		float newAngle;
		
		
		// The absolute value makes reverse read like forward, and Lerp clamps speeds above
		// MaxSpeed; e.g. 30 of 60 with angles 0 and -180 gives -90.
		topSpeedRange = Mathf.Abs(car2DScript.GetCurrentSpeed()) / topSpeed;
		newAngle = Mathf.Lerp(stopAngle,topSpeedAngle,topSpeedRange);
		
		targetAngle = transform.localEulerAngles.z;
			
		// The easing starts from angleSmooth rather than the transform's read-back angle.
		angleSmooth = Mathf.Lerp(angleSmooth, newAngle, niddleSpped * Time.deltaTime);
		
		//Assign the new angles
		Vector3 newAngles = transform.localEulerAngles;
		newAngles.z = angleSmooth;
		transform.localEulerAngles = newAngles;
	}

}
