/*
 * After each frame's updates, shows the Car-tagged object's gas on this slider.
 */
using UnityEngine;

public class GasBarUpdater : MonoBehaviour {
	private UISlider mySlider;
	private Move2Dv2 carScr;
	
	void Start () {
		mySlider = GetComponent<UISlider>();
		carScr = GameObject.FindGameObjectWithTag("Car").GetComponent<Move2Dv2>();
	}	
	
	void LateUpdate () {
		// Gas is scaled by 0.01, so gas 50 gives a slider value of 0.5.
		mySlider.value = carScr.gas * 0.01f;
	}

}
