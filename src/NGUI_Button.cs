using UnityEngine;

public class NGUI_Button : MonoBehaviour {
	[HideInInspector] public bool isBeingPressed;

	/// <summary>
	/// A sentinel that stands for no touch, so a release only counts when it comes from the same
	/// touch.
	/// </summary>
	private int mTouchID = -123456; //Default value to check touch

	void OnPress(bool isDown) { //Here come the event of th object functio is being pressed
		if (isDown) { //During  True
			//Store the Touch ID for this press
			mTouchID = UICamera.currentTouchID; 

			//Now we press
			isBeingPressed = true;

		} else if (!isDown && (mTouchID == UICamera.currentTouchID) ) { //Here receive the callback to end, isDown = false
			//Restore Tocuh IDTouch ID  to default
			mTouchID = -123456;

			//Not being pressed anymore so force change
			isBeingPressed = false;
		}
	}
}
