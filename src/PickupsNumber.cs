/*
 * Editor helper: ticking recalculate zeroes the totals and re-sums them from every CreatePickups
 * on this object and its children, and ticking eraseValues only zeroes them.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PickupsNumber : MonoBehaviour {

	public int numberPieces;
	public int totalPrice;
	public int numberGasTanks;

	public bool recalculate;
	public bool eraseValues;

	// Update is called once per frame
	void Update () {
		if (recalculate) {
			Debug.Log ("Recalculate ckicked");
			recalculate = false;
			// Clearing eraseValues stops the next block from wiping the values just computed.
			eraseValues = false;
			ResetPreviousValues();	
			CalculateNewValues();
		}

		if (eraseValues) {
			eraseValues = false;
			ResetPreviousValues();
		}
	}

	void ResetPreviousValues() {
		numberPieces = 0;
		totalPrice = 0;
		numberGasTanks = 0;
	}

	void CalculateNewValues() {
		CreatePickups[] createPickupsScripts = transform.GetComponentsInChildren<CreatePickups>();
		foreach(CreatePickups createPickups in createPickupsScripts) {
			numberPieces += createPickups.numberPieces;
			if (createPickups.firstOil == true) {
				numberGasTanks++;
			}
		}

		// Each piece costs 5, so 12 pieces give 60.
		totalPrice = numberPieces * 5;
	}
}
