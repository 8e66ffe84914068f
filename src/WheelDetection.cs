using UnityEngine;

public class WheelDetection : MonoBehaviour {
	//The whell of the car
	private CircleCollider2D carWhell;

	public bool IsGrounded(){ //Return the object
		return isGrounded;
	}
	
	//Is the wheel grounded
	private bool isGrounded = false;
	
	//Distance to ground
	private float distToGround;
	
	void Start () {
		carWhell = collider2D as CircleCollider2D;
		distToGround = carWhell.bounds.extents.y;
	}
	
	//Called every physics step
	void FixedUpdate () {
		//Layer where the car is over the ground
		int layerMask = 1 << 11;

		//Ray to ground
		RaycastHit2D getGround = Physics2D.Raycast(transform.position, -Vector2.up, distToGround + 0.1f, layerMask);
		isGrounded = getGround.collider != null ? true : false;
	}
}
