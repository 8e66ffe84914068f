using UnityEngine;

public class BotonPause : MonoBehaviour {
	void OnPress(bool isPressed)
        {
            // if there is no script don't raise the event
            if (enabled == false) { return; }
            // make sure the press event is called only when the button is released
            if (isPressed == false)
            {
                Singletone<LevelManager>.instance.GetPanelPause().SetActive(true);
            }
        }
}
