using UnityEngine;

public class PickupDetector : MonoBehaviour { //Basic pickup logic

	//Key type to pickup
	public enum pickupType{
		COIN,
		GAS,
	}

	public pickupType PickupType;
	public int coinValue = 5;
	public int gasValue = 100;

	//Control the detection of the multiple colliders, so we can control the amount of pickup triggered
	private bool collisiondetected = false;

	//Car to add stuff
	private Move2Dv2 carScr;

	//Audio (pickup)
	private GameObject carCoinAudio;
	private GameObject carGasAudio;

	void Start(){ //Gets all the pickups from the game, sum 1 and set the variables
		//Camera and player
		carScr = GameObject.FindGameObjectWithTag("Car").GetComponent<Move2Dv2>();

		//Audio - take the audio gameObject - Offset Value Included
		carCoinAudio = GameObject.Find("CoinAudio");
		carGasAudio = GameObject.Find("GasAudio");
		carCoinAudio.audio.volume = Singletone<Singleton>.instance.volumeFX;
		carGasAudio.audio.volume = Singletone<Singleton>.instance.volumeFX;
	}

	void OnTriggerEnter2D (Collider2D other){ //When some collider intercep our pickup trigger a
		if((other.transform.root.tag != "Car") || collisiondetected){
			return;
		}
		// Marks the pickup as taken so the car's other colliders, entering or staying, cannot give
		// it a second time before it is destroyed.
		collisiondetected = true;

		switch(PickupType){
			case pickupType.COIN: //Update Money
				carScr.money += coinValue;
				carCoinAudio.audio.Play();
				break;

			case pickupType.GAS: //Update GAS
				carScr.gas += gasValue;
				// Gas is capped at 100, so a pickup is partly wasted when the tank is nearly full.
				carScr.gas = Mathf.Clamp(carScr.gas, 0, 100); //make sure the value dont exceed 0 - 100
				carGasAudio.audio.Play();
				break;
		}

		//Destroy the object
		Destroy(gameObject);
	}

	/// <summary>
	/// Backup path for a car already inside the trigger; it awards the same amount without sound.
	/// </summary>
	void OnTriggerStay2D (Collider2D other){ //When some collider intercep our pickup trigger b because trigger only fires one event
		if((other.transform.root.tag != "Car") || collisiondetected){
			return;
		}
		carScr = other.transform.root.GetComponent<Move2Dv2>();

		switch(PickupType){
			case pickupType.COIN: //Update Money
				carScr.money += coinValue;
				break;
			
			case pickupType.GAS: //Update GAS
				carScr.gas += gasValue;
				carScr.gas = Mathf.Clamp(carScr.gas, 0, 100); //make sure the value dont exceed 0 - 100
				break;
		}

		//Destroy object
		Destroy(gameObject);
	}
}
