using UnityEngine;

public class SmoothFollow2D : MonoBehaviour { //Used for the Camera follow us
	public Transform target; //To follow
	private float distOrig; //Used for chase speeds
	private float velorel; //used for gte the speed of the car and change camera view
	private Move2Dv2 carScr;
	
	private float distance = 15.5f; //We follow from this distance
	public Vector3 offset = new Vector3(2.5f, 2.1f, 0); //Some offset to make sure we just showing the intersting part of the lockLevel
	public float speed = 3.0f; //Base speed for camera
	public float smoothTime = 0.3f; //Smooth speed following the player
	
	private Vector3 camForward; //Discart vector for z
	private Transform thisTransform;
	private Vector2 velocity;
	private Vector3 myPos;
	
	void Start(){ //Set initialization for camera
		carScr = target.root.gameObject.GetComponent<Move2Dv2>();
		
		distOrig = distance;
		camForward = transform.forward;
		
		thisTransform = transform;
	}
	
	void LateUpdate(){ //At the end of every fixed update this is called
		// Example: 65 km/h with a MaxSpeed of 130 gives 0.65; the 1.3 factor makes full speed pull
		// the camera 1.3 units further back.
		velorel = (carScr.GetCurrentSpeed() / carScr.MaxSpeed) * 1.3f; //Get the relation between speed (Km/h) and the max speed to get a float from 0-1
		distance = Mathf.Lerp(distance, distOrig + velorel, speed * Time.deltaTime); //Increase/Decrease the distance depending of the speed of the car
		
		// Moves back along the camera's starting forward vector, so the view angle never changes.
		myPos = target.position - camForward * distance;
		myPos += offset;
		
		//Move the camera to the new position
		thisTransform.position = myPos;
	}
}
