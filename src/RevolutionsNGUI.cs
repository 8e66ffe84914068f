/*
 * Drives a rev-counter needle: each frame picks a target z angle from the car's speed and from
 * whether the pressed pedal matches the car's direction, then eases the needle's local z toward
 * it.
 */
using UnityEngine;

public class RevolutionsNGUI : MonoBehaviour {
	
	private Move2Dv2 car2DScript;
	private NGUI_SelectInput inputScr;
	private float topSpeed;
	
	public float niddleSpped = 2.0f;
	
	public float stopAngle;
	public float topSpeedAngle;
	public float ralentiAngle;
	
	private float angleSmooth;
	
	void Start () {
		car2DScript = GameObject.FindGameObjectWithTag("Car").GetComponent<Move2Dv2>();
		inputScr = transform.root.gameObject.GetComponent<NGUI_SelectInput>();
		topSpeed = car2DScript.MaxSpeed;
		
	}	
	
	void Update () {
		
		float topSpeedRange;
		float targetAngle;
		float intersection;
		
		
		
		// 1 at standstill and 0 at MaxSpeed, the reverse of the speedometer's ratio.
		topSpeedRange = 1.0f - Mathf.Abs(car2DScript.GetCurrentSpeed()) / topSpeed;
		targetAngle = transform.localEulerAngles.z;
		// Default target when no pedal applies: stopAngle minus ralentiAngle.
		intersection = stopAngle - ralentiAngle;
		
		// Pressing against the direction of travel sends the target to stopAngle.
		if( (car2DScript.CarMoveRight && inputScr.GetBrake() > 0) ||  (car2DScript.CarMoveLeft && inputScr.GetFire() > 0))
		{
			intersection = stopAngle;
		}

		// Pressing along the direction of travel overrides that; e.g. stop 0, ralenti 10, top 200
		// at half MaxSpeed gives Lerp(-10, 200, 0.5) = 95.
		if(car2DScript.CarMoveRight && inputScr.GetFire() > 0)
		{
			intersection = Mathf.Lerp(stopAngle - ralentiAngle, topSpeedAngle, topSpeedRange);
		}
		else if(car2DScript.CarMoveLeft && inputScr.GetBrake() > 0)
		{
			intersection = Mathf.Lerp(stopAngle - ralentiAngle, topSpeedAngle, topSpeedRange);
		}
		
		// Each frame the needle closes niddleSpped times deltaTime of the remaining gap.
		angleSmooth = Mathf.Lerp(angleSmooth, intersection, niddleSpped * Time.deltaTime);
		
		//Assign the new angles
		Vector3 newAngles = transform.localEulerAngles;
		newAngles.z = angleSmooth;
		transform.localEulerAngles = newAngles;

		
	}

}
