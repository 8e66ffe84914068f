using UnityEngine;

public class BotonClosePopup : MonoBehaviour {
    void OnPress(bool isPressed)
        {
            // if there is no script don't raise the event
            if (enabled == false) { return; }
            // make sure the press event is called only when the button is released
            if (isPressed == false)
            {
                // Closes the button's parent, so the button must sit directly under the popup
                // root.
                transform.parent.gameObject.SetActive(false);
            }
        }
}
