using UnityEngine;

/// <summary>
/// Drives a two-wheel car from throttle and brake input: torque on the ground, a tilt in the air, a
/// centre of mass that shifts with speed, fuel drain and coin rewards for long jumps.
/// </summary>
public class Move2Dv2: MonoBehaviour{
	//////CAR STUFF
	private GameObject Car;
	private GameObject CarBody;
	private GameObject CarRacer;

	//Show debug
	public bool showDebug = true;

	//Car movement
	private GameObject CenterOfMass;
	public float gas = 100f; //100%
	public float gasSpeedDecr = 2f; //Speed in % per second
	private bool UserControlled = true;

	//Update the center of mass
	public bool updateCOMRuntime = true;
	public float comUpdateSpeed = 2f; //How fast we change it

	//Update the car angle when flipped
	public float carAngleUpdateSpeed = 5f; //How fast we change it

	//Core 2D physics
	public float MaxSpeed = 130; //Km/h
	public float Acceleration = 15;//km/h

	//Info of our car front and back
	private GameObject[] Wheels; //Take the 2
	private WheelDetection[] wheelGroundDetector; //Checker to know if we're in ground
	public float[] WheelRadius = new float[2]; //Take the 2

	//Physics
	private float speed;
	private float currentSpeed;
	private int CurrentSpeedInKmph;

	//Character Controller Inputs
	public bool CarMoveLeft = false;
	public bool CarMoveRight = false;
	public bool CarHandbrake = false;
	private bool CarFlip = false;
	public bool Reset = false;

	//Car stability support
	public bool adjustInRuntime = true;
	private Vector3 CenterOfMassOrig;
	private Vector3 currentCOM;

	//Control horizontal stability of the car
	public carUpgrades CarUpgrades;
	private float currentTurnAngle;
	private float finalAngleToApply;
	private int forceFlip = 200;
	public AnimationCurve turnAngle = new AnimationCurve(new Keyframe(0.0f, 2.0f), new Keyframe(0.5f, 1.0f), new Keyframe(1.0f, 2.0f));

	//Car suspensions
	public suspensionProperties suspensionFront;
	public suspensionProperties suspensionBack;

	//Air time coin update
	public bool isGrounded;
	public float timeInAir = 0f;
	private GameObject CoinEffect;
	private UILabel CoinEffectLbl;
	public int money = 0;

	//Smoke on the rear wheels
	private GameObject Smoke;
	private ParticleAnimator SmokeEmmiter;

	//Dirt that sticks into the wheels on water
	private GameObject Dirt;

	//Flip particles
	private GameObject FrontFlip;
	private GameObject BackFlip;

	//Used for throttling and brake
	private NGUI_SelectInput inputScr;
	private UILabel speedLabel;

	//Points of acceleration
	private Transform CoM2DAccel;
	private Transform CoM2DStop;
	private Transform CoM2DUp;
	private Transform CoM2DDown;

	//Upgrades made by the user
	[System.Serializable]
	public class carUpgrades{
		[Range(1, 5)]
		public int motorLevel;
		[Range(1, 5)]
		public int accelLevel;
		[Range(1, 5)]
		public int suspensionLevel;
		[Range(1, 5)]
		public int wheelsLevel;
		[Range(1, 5)]
		public int fourLevel;

		[Range(1, 10)]
		public float motorAmount;
		[Range(1, 5)]
		public float accelAmount;
		[Range(0.1f, 0.5f)]
		public float suspensionAmount;
		[Range(0.1f, 3)]
		public float wheelsAmount;
		[Range(0.1f, 1)]
		public float fourAmount;
	}

	//Calculations of suspensions
	[System.Serializable]
	public class suspensionProperties{
		[HideInInspector]
		public WheelJoint2D joint; //We're gonna get them in game

		//Settings via inspector
		[Range(0.1f, 1)]
		public float dampingRatio = 1;
		[Range(1, 4)]
		public float frecuency = 3;
		public float angle = 90;
	}

	void Awake(){
		//Get the car
		Car = gameObject;

		//Set car to our singleton
		Singletone<LevelManager>.instance.SetCar(this);

		//Game objects
		CarBody = transform.transform.FindChild("Body2D").gameObject;
		CarRacer = CarBody.transform.FindChild("RacerPolygonCollider").gameObject;
		CenterOfMass = CarBody.transform.FindChild("CoM2D").gameObject;
		CenterOfMassOrig = CenterOfMass.transform.localPosition;

		//Particles
		GameObject particles = CarBody.transform.FindChild("ParticleEffects").gameObject;
		Smoke = particles.transform.FindChild("Smoke").gameObject;
		Dirt = particles.transform.FindChild("Dirt").gameObject;
		FrontFlip = particles.transform.FindChild("FrontFlip").gameObject;
		BackFlip = particles.transform.FindChild("BackFlip").gameObject;

		//Extract all child wheels of the car
		Wheels = new GameObject[2];
		Wheels[0] = CarBody.transform.FindChild("FrontWheel").gameObject;
		Wheels[1] = CarBody.transform.FindChild("RearWheel").gameObject;

		//Create wheel ground detector for each one of them
		wheelGroundDetector = new WheelDetection[Wheels.Length];
		wheelGroundDetector[0] = Wheels[0].GetComponent<WheelDetection>();
		wheelGroundDetector[1] = Wheels[1].GetComponent<WheelDetection>();

		//Accelerations poing
		CoM2DAccel = CenterOfMass.transform.FindChild("CoM2DAccel");
		CoM2DStop = CenterOfMass.transform.FindChild("CoM2DStop");
		CoM2DUp = CenterOfMass.transform.FindChild("CoM2DUp");
		CoM2DDown = CenterOfMass.transform.FindChild("CoM2DDown");

		//Air coin effect
		CoinEffect = GameObject.Find("CoinAirSprite");
		CoinEffectLbl = CoinEffect.GetComponentInChildren<UILabel>();
		CoinEffect.SetActive(false);

		SmokeEmmiter = Smoke.GetComponent<ParticleAnimator>();

		//Get inputs from user
		inputScr = GameObject.Find("UI Root").GetComponent<NGUI_SelectInput>();
		speedLabel = FindChild(inputScr.transform, "VelocityLbl").GetComponent<UILabel>();
	}
	
	void Start(){
		//First input variables
		CarMoveLeft = false;
		CarMoveRight = false;
		CarHandbrake = false;
		CarFlip = false;
		Reset = false;

		//Center of mass
		CarBody.rigidbody2D.centerOfMass = CenterOfMass.transform.localPosition;

		//Prepare wheels for suspension (WheelJoint2D.suspension)
		for(int i=0; i<Wheels.Length; i++){
			Wheels[i].GetComponent<CircleCollider2D>().radius = WheelRadius[i];
		}
		
		//Find the suspension joints of the front and rear wheel
		WheelJoint2D[] suspensions = CarBody.GetComponentsInChildren<WheelJoint2D>();
		// GetComponentsInChildren returns the joints in hierarchy order, so each joint is matched
		// to its wheel by connectedBody; this assumes exactly two WheelJoint2D children.
		suspensionFront.joint = suspensions[0].connectedBody == Wheels[0].rigidbody2D ? suspensions[0] : suspensions[1];
		suspensionBack.joint = suspensions[1].connectedBody == Wheels[1].rigidbody2D ? suspensions[1] : suspensions[0];
		// Apply the suspension first; SetupUserCarUpgrades then overwrites it with the user's
		// upgraded damping, which the runtime adjustment in Update keeps.
		UpgradeSuspension();//And implement the suspensions

		//Set upgrades made by user
		SetupUserCarUpgrades();

		//CalculateAll
		CalculateVelocity();
	}

	private void SetupUserCarUpgrades(){ //Take all the values from the car and set to the car moviment
		//Set values acording to singletone
		CarUpgrades.motorLevel = Singletone<GameManager>.instance.CarUpgrades[Singletone<GameManager>.instance.GetSelectedWorld()].motorLevel;
		CarUpgrades.accelLevel = Singletone<GameManager>.instance.CarUpgrades[Singletone<GameManager>.instance.GetSelectedWorld()].accelLevel;
		CarUpgrades.suspensionLevel = Singletone<GameManager>.instance.CarUpgrades[Singletone<GameManager>.instance.GetSelectedWorld()].suspensionLevel;
		CarUpgrades.wheelsLevel = Singletone<GameManager>.instance.CarUpgrades[Singletone<GameManager>.instance.GetSelectedWorld()].wheelsLevel;
		CarUpgrades.fourLevel = Singletone<GameManager>.instance.CarUpgrades[Singletone<GameManager>.instance.GetSelectedWorld()].fourLevel;

		//Increase the attributes of the car
		MaxSpeed += (CarUpgrades.motorLevel * CarUpgrades.motorAmount);
		// Upgrades add on top of the inspector values, so this must run once per Start. Example:
		// MaxSpeed 130 with motorLevel 3 and motorAmount 5 gives 145.
		Acceleration += (CarUpgrades.accelLevel * CarUpgrades.accelAmount);

		//Suspension upgrades
		JointSuspension2D sp;
		//Front
		sp = new JointSuspension2D();
		sp.dampingRatio = suspensionFront.dampingRatio;
		// Damping grows by level times amount. Example: 1 + 2 * 0.3 = 1.6.
		sp.dampingRatio += (CarUpgrades.suspensionLevel * CarUpgrades.suspensionAmount);
		sp.frequency = suspensionFront.frecuency;
		sp.angle = suspensionFront.angle;
		// JointSuspension2D is a struct, so the joint only changes when the whole value is
		// assigned back; the same sp is reused for the rear after that copy.
		suspensionFront.joint.suspension = sp; //Apply changes
		//Rear
		sp.dampingRatio = suspensionBack.dampingRatio;
		sp.dampingRatio += (CarUpgrades.suspensionLevel * CarUpgrades.suspensionAmount);
		sp.frequency = suspensionBack.frecuency;
		sp.angle = suspensionBack.angle;
		suspensionBack.joint.suspension = sp; //Apply changes

		//Wheels Upgrade
		Vector3 newCOM = CenterOfMassOrig;
		// Better wheels lower the centre of mass, and the lowered point becomes the new base that
		// UpdateCarStability works from.
		newCOM.y -= (CarUpgrades.wheelsLevel * CarUpgrades.wheelsAmount);
		CenterOfMass.transform.localPosition = newCOM;
		CenterOfMassOrig = newCOM;
	}

	void Update(){
		if(adjustInRuntime){
			//Update Wheels and suspensions in runtime... DEBUG mode
			UpgradeSuspension();

			//Prepare wheels for suspension (WheelJoint2D.suspension)
			for(int i=0; i<Wheels.Length; i++){
				Wheels[i].GetComponent<CircleCollider2D>().radius = WheelRadius[i];
			}
		}
		


		//Rear smoke particles
		Vector3 newForce = SmokeEmmiter.force;
		// Smoke is pushed backwards harder as speed rises, but never with less than 40; only the
		// upper bound on x is clamped.
		newForce.x = -CurrentSpeedInKmph * 3; //ForceInMPS for the particle smoke
		if(newForce.x > -40) newForce.x = -40; //Clamp
		SmokeEmmiter.force = newForce;
		
		// Example: at 50 km/h this gives 150 particles; the value stays between 35 and 300.
		float emmis = CurrentSpeedInKmph * 3f;
		emmis = Mathf.Clamp(emmis, 35, 300);
		SmokeEmmiter.particleEmitter.maxEmission = emmis;

		//Update that gas
		if(!Singletone<LevelManager>.instance.infiniteGas)
		gas = Mathf.MoveTowards(gas, 0, gasSpeedDecr * Time.deltaTime);
        
		//Update coin on air
		UpdateTimeInAir();
	}

	void FixedUpdate(){
		//Update if the car is grounded
		CheckIsGrounded();

		//Calculate speed to know in what direction is moving the car
		CalculateVelocity();

		//Get user inputs
		GetUserInput();

		//When car is landing adjust COM
		GetCurrentspeed(); //Get the KM/H to know how to rotate the car COM

		//We calculated the rotation needed for the car
		if(updateCOMRuntime){
			UpdateCarStability();
		}
		//Try to stop to turn if speed is low-ish
		if(!wheelGroundDetector[0].IsGrounded() && wheelGroundDetector[1].IsGrounded() ||
		 !wheelGroundDetector[1].IsGrounded() && wheelGroundDetector[0].IsGrounded() ){
			// When only one wheel touches the ground, push the body down in proportion to speed,
			// plus a fixed push below 10% of MaxSpeed, to keep the car from tipping over.
			CarBody.rigidbody2D.AddForce(-Vector2.up * (Mathf.Abs(CurrentSpeedInKmph)/MaxSpeed) * 150);
			//Stuff
			if((Mathf.Abs(CurrentSpeedInKmph)/MaxSpeed) < 0.1f){
				CarBody.rigidbody2D.AddForce(-Vector2.up * (150));
			}
		}
		//When in the air calculate the angle of car rotation
		if(inputScr.GetFire() > 0){
			// Setting angular velocity to zero clears any spin the physics engine built up, so the
			// tilt in the air comes only from the Rotate call below.
			CarBody.rigidbody2D.angularVelocity = 0;

			//Get car angle in space
			float angle = CarBody.transform.localEulerAngles.z;
			// Converts the z rotation into 0..1.8 as degrees away from level divided by 100, for
			// example 350° becomes 0.1, then feeds it to the turnAngle curve.
			angle = angle < 180 ? angle * 0.01f : (360 - angle) * 0.01f;

			//Get angle to apply in degree to turn deg
			currentTurnAngle = turnAngle.Evaluate(angle);
		}else if(inputScr.GetBrake() > 0){
			CarBody.rigidbody2D.angularVelocity = 0;

			//Get car angle in space
			float angle = CarBody.transform.localEulerAngles.z;
			angle = angle < 180 ? angle * 0.01f : (360 - angle) * 0.01f;
			
			//Get angle to apply in degree to turn deg
			currentTurnAngle = turnAngle.Evaluate(angle);
			currentTurnAngle = -currentTurnAngle; //Invert direction
		}else{
			// Without input the tilt eases back to zero rather than stopping at once.
			currentTurnAngle = Mathf.Lerp(currentTurnAngle, 0, 5 * Time.deltaTime);
		}

		//Terminal Speed if we're exceeding
		if (CurrentSpeedInKmph > MaxSpeed) {
			// Scales the velocity down so its size matches MaxSpeed. The check only looks at
			// positive speed, so reversing is not capped here.
			CarBody.rigidbody2D.velocity *= MaxSpeed/(CurrentSpeedInKmph);
		}

		//If under control do the car stuff
		if(UserControlled){
			if(isGrounded){ //On ground applyt resistence and speed(?)
				if(inputScr.GetFire() > 0){
					if(CurrentSpeedInKmph >= 0 && CurrentSpeedInKmph < MaxSpeed){ //When in the ground with Speed > 0
						if(showDebug) Debug.Log("Forward Acceleration");
						//Acceleration unlock the wheels, improving speed
						LockTheWheels(false);
						//Add torque to wheels depends of ussed selected with last update and UPGRADES
						Wheels[0].rigidbody2D.AddTorque(-0.2f * ((speed/WheelRadius[0]) * 10) * CarUpgrades.fourLevel * CarUpgrades.fourAmount); //Front
						Wheels[1].rigidbody2D.AddTorque(-0.2f * ((speed/WheelRadius[1]) * 10)); //Rear
					}else if(CurrentSpeedInKmph < 0){
						if(showDebug) Debug.Log("Reverse Brake");
						//Lock the wheels, making slow
						LockTheWheels(true);
					}
				}else if(CarHandbrake){
					// CarHandbrake also becomes true on brake input, so this branch handles both
					// reversing and braking.
					if(CurrentSpeedInKmph <= 0 && CurrentSpeedInKmph > -MaxSpeed){ //When in the ground with Speed > 0
						if(showDebug) Debug.Log("Backward Acceleration");
						//Acceleration unlock the wheels, improving speed
						LockTheWheels(false);
						//Add torque to wheels depends of ussed selected with last update
						Wheels[0].rigidbody2D.AddTorque(-0.2f * ((speed/WheelRadius[0]) * 10) * CarUpgrades.fourLevel * CarUpgrades.fourAmount); //Front
						Wheels[1].rigidbody2D.AddTorque(-0.2f * ((speed/WheelRadius[1]) * 10)); //Rear
					}else if(CurrentSpeedInKmph > 0){
						if(showDebug) Debug.Log("Normal Brake");
						//Lock the wheels, making slow
						LockTheWheels(true);
					}
				}else{
					LockTheWheels(false);
				}
			}else{ //Theese calculater are inverts when we're FLYING
				LockTheWheels(false);

				//Apply the angle
				finalAngleToApply = Mathf.Lerp(finalAngleToApply, currentTurnAngle, carAngleUpdateSpeed * Time.deltaTime);
				// Applied as a rotation of the transform, not as torque, so in the air the tilt
				// ignores inertia.
				CarBody.transform.Rotate(new Vector3(0, 0, finalAngleToApply));
			}
		}
	}

	////Custo gets fot the player Controller right
	public float GetCurrentSpeed(){ //Send to the camera father
		return CurrentSpeedInKmph;
	}
	
	public void DeactivateCar(bool racer){ //Used for pause and level finish
		UserControlled = false;

		CarRacer.GetComponent<PolygonCollider2D>().enabled = racer;
	}
	public bool IsCarControlable(){ //Allow or disallow gameplay while the princinpal game still update
		return UserControlled;
	}

	//Controller the amount of force the moving car has on him
	public void StopCar(float slowForce){ //Used for stoping the car on level finishing
		//Change drag
		CarBody.rigidbody2D.drag = slowForce;
	}

	/////////////////
	//GET ALL THE INFORMATION OF THE GROUND CONTROL
	///////////////
	private void CheckIsGrounded(){ //Return if the car is grounded or not
		//Single wheel
		isGrounded = wheelGroundDetector[0].IsGrounded() || wheelGroundDetector[1].IsGrounded() ? true : false;
	}
	private void UpdateTimeInAir(){ //Used for update coin while the car flying
		if(isGrounded){
			// A jump pays only after at least 2 seconds in the air and a landing above 10 km/h
			// forwards.
			if(timeInAir >= 2 && CurrentSpeedInKmph > 10){
				UpdateCoins();
			}
			timeInAir = 0;
		}else{
			timeInAir += Time.deltaTime;
		}
	}
	private void UpdateCoins(){ //Used for display and give coins to the user current stats
		// Coins are the whole seconds spent in the air, from 1 to 5. Example: 3.7 s gives 3.
		int coins = Mathf.FloorToInt(timeInAir);
		coins = Mathf.Clamp(coins, 1, 5);
		money += coins;

		CoinEffect.SetActive(true);
		CoinEffect.animation.Rewind();
		CoinEffect.animation.Play();
		CoinEffectLbl.text = "x" + coins.ToString();
	}
	private void UpdateCarStability(){
		currentCOM = CenterOfMassOrig; //Base calculation

		//Calculate the points of COM depends of rear rotation
		if(!wheelGroundDetector[0].IsGrounded() && wheelGroundDetector[1].IsGrounded() && (Mathf.Abs(CurrentSpeedInKmph)/MaxSpeed) < 0.2f){ //Flip going up
			// For a slow car on one wheel, the centre of mass becomes the CoM2DUp or CoM2DDown
			// point scaled by the z angle divided by 100, replacing the base value.
			currentCOM = (CarBody.transform.localEulerAngles.z * 0.01f) * (CoM2DUp.localPosition);
		}else if(!wheelGroundDetector[1].IsGrounded() && wheelGroundDetector[0].IsGrounded() && (Mathf.Abs(CurrentSpeedInKmph)/MaxSpeed) < 0.2f){ //Flip down
			currentCOM = (CarBody.transform.localEulerAngles.z * 0.01f) * (CoM2DDown.localPosition);
		}else if(Mathf.Abs(CurrentSpeedInKmph) < MaxSpeed && isGrounded){ //Horizontal movement when car is not flipping
			//Something different if wheel is Rear=true/Front=false and what kind of moviemnt we're performing
			//this is based on exact 50% positin of the amount of speed reached with accelerate or decss
			if(inputScr.GetFire() > 0){ //Accelerate
				if(showDebug) Debug.Log("Forward Acceleration");
				// localEulerAngles.z is always between 0 and 360, so this test is always true and
				// the else branch never runs.
				if(CarBody.transform.localEulerAngles.z >= 0){ //Moving forward
					currentCOM += (Mathf.Abs(CurrentSpeedInKmph)/MaxSpeed) * (CoM2DAccel.localPosition);
					//Apply clamp because new curentCom
					currentCOM.x = Mathf.Clamp(currentCOM.x, CenterOfMassOrig.x + CoM2DAccel.localPosition.x, CenterOfMassOrig.x - CoM2DAccel.localPosition.x);
					currentCOM.y = Mathf.Clamp(currentCOM.y, CenterOfMassOrig.y + CoM2DAccel.localPosition.y, CenterOfMassOrig.y - CoM2DAccel.localPosition.y);
				}else{
					currentCOM += (Mathf.Abs(CurrentSpeedInKmph)/MaxSpeed) * (CoM2DStop.localPosition);
					//Apply clamp because new curentCom
					currentCOM.x = Mathf.Clamp(currentCOM.x, CenterOfMassOrig.x + CoM2DStop.localPosition.x, CenterOfMassOrig.x - CoM2DStop.localPosition.x);
					currentCOM.y = Mathf.Clamp(currentCOM.y, CenterOfMassOrig.y + CoM2DStop.localPosition.y, CenterOfMassOrig.y - CoM2DStop.localPosition.y);
				}
			}else if(inputScr.GetBrake() > 0){ //Normal Brake
				if(showDebug) Debug.Log("Normal Brake");
				if(CarBody.transform.localEulerAngles.z >= 0){ //Moving reverse
					currentCOM += (Mathf.Abs(CurrentSpeedInKmph)/MaxSpeed) * (CoM2DStop.localPosition);
					//Apply clamp because new curentCom
					currentCOM.x = Mathf.Clamp(currentCOM.x, CenterOfMassOrig.x + CoM2DStop.localPosition.x, CenterOfMassOrig.x - CoM2DStop.localPosition.x);
					currentCOM.y = Mathf.Clamp(currentCOM.y, CenterOfMassOrig.y + CoM2DStop.localPosition.y, CenterOfMassOrig.y - CoM2DStop.localPosition.y);
				}else{
					currentCOM += (Mathf.Abs(CurrentSpeedInKmph)/MaxSpeed) * (CoM2DAccel.localPosition); //Accelerate when bucking
					//Apply clamp because new curentCom
					currentCOM.x = Mathf.Clamp(currentCOM.x, CenterOfMassOrig.x + CoM2DAccel.localPosition.x, CenterOfMassOrig.x - CoM2DAccel.localPosition.x);
					currentCOM.y = Mathf.Clamp(currentCOM.y, CenterOfMassOrig.y + CoM2DAccel.localPosition.y, CenterOfMassOrig.y - CoM2DAccel.localPosition.y);
				}
			}
		}

		//Update stuff
		CenterOfMass.transform.localPosition = Vector3.Lerp(CenterOfMass.transform.localPosition, currentCOM, comUpdateSpeed * Time.deltaTime);

		//Set our new COM
		CarBody.rigidbody2D.centerOfMass = CenterOfMass.transform.localPosition;
	}
	private void CalculateVelocity(){ //Gets the direction and amount of velocity
		currentSpeed = 0; //Reset car foce
		if(UserControlled && isGrounded){ //We only apply force if the car is grounded
			//Get Input from throttle and break and apply, this stop progressively the car and play the rotation test rotation
			if(inputScr.GetFire() > 0)
				currentSpeed = Acceleration * inputScr.GetFire() * Time.deltaTime * 10;
			else if(inputScr.GetBrake() > 0)
				currentSpeed = -Acceleration * inputScr.GetBrake() * Time.deltaTime * 10;
			
			currentSpeed = Mathf.Clamp(currentSpeed, -MaxSpeed, MaxSpeed); //Clamp inputs
			speed = Mathf.Lerp(speed, currentSpeed, 2 * Time.deltaTime); //Lerp for nice acceleration
		}
		//Know the sign of the car
		if (CarBody.rigidbody2D.velocity.x == 0) {
			CarMoveLeft = false;
			CarMoveRight = false;
		} else {
			CarMoveLeft = CarBody.rigidbody2D.velocity.x < 0 ? true:false;
			CarMoveRight = CarBody.rigidbody2D.velocity.x > 0 ? true:false;
		}
	}
	private void LockTheWheels(bool _blocked){ //Depending of the speed don´t allow to free wheels moviment
	if (_blocked) {
		for (int i = 0; i < Wheels.Length; i++) {
			if (!Wheels[i].rigidbody2D.fixedAngle) {
				Wheels[i].rigidbody2D.fixedAngle = true;
			}
		}
	} else {
			for (int i = 0; i < Wheels.Length; i++) {
				if (Wheels[i].rigidbody2D.fixedAngle) {
					Wheels[i].rigidbody2D.fixedAngle = false;
				}
			}
		}
	}
	
	private void FlipCar(){ //When the car its flipped allow extra movement to recover
		CarBody.rigidbody2D.AddRelativeForce(Vector2.up * forceFlip);
	}
	
	private void GetUserInput(){ //Get player movement tracking
		//Brake and reverse
		if (Input.GetKey (KeyCode.Space) || inputScr.GetBrake() > 0) {
			CarHandbrake = true;
		} else {
			CarHandbrake = false;
		}

		// For recover car
		if (Input.GetKey (KeyCode.R)) { //Select the level  again
			Application.LoadLevel(Application.loadedLevel);
		}
	}
	private void GetCurrentspeed(){ //Calculate the KM/H of the movement of our car
		// Converts metres per second to km/h and rounds down; the sign comes from the direction of
		// travel on x.
		CurrentSpeedInKmph = Mathf.FloorToInt((CarBody.rigidbody2D.velocity.magnitude * 3.6f));
		if (CarMoveLeft) {
			CurrentSpeedInKmph *= -1;
		}

		//Update the speedometer
		speedLabel.text = "Speed: " + CurrentSpeedInKmph + " km/h";
	}
	////////MISC
	private void UpgradeSuspension(){
		WheelJoint2D[] suspensions = CarBody.GetComponentsInChildren<WheelJoint2D>();
		suspensionFront.joint = suspensions[0].connectedBody == Wheels[0].rigidbody2D ? suspensions[0] : suspensions[1];
		suspensionBack.joint = suspensions[1].connectedBody == Wheels[1].rigidbody2D ? suspensions[1] : suspensions[0];
		
		JointSuspension2D sp;
		//Front
		sp = new JointSuspension2D();
		sp.dampingRatio = suspensionFront.dampingRatio + (CarUpgrades.suspensionLevel * CarUpgrades.suspensionAmount);
		sp.frequency = suspensionFront.frecuency;
		sp.angle = suspensionFront.angle;
		suspensionFront.joint.suspension = sp;
		//Rear
		sp.dampingRatio = suspensionBack.dampingRatio + (CarUpgrades.suspensionLevel * CarUpgrades.suspensionAmount);
		sp.frequency = suspensionBack.frecuency;
		sp.angle = suspensionBack.angle;
		suspensionBack.joint.suspension = sp;
	}
	private GameObject FindChild(Transform root, string childName){ //Recursevly find a child in a component
		GameObject FoundIt = null;
		
		Transform[] childs = root.GetComponentsInChildren<Transform>();
		foreach (Transform child in childs){
			// Keeps looking after a match, so the last child with that name wins; null if none
			// matches.
			if (child.name == childName) FoundIt = child.gameObject;
		}
		return FoundIt;
	}






}
