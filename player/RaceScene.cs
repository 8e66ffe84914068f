// The race scenes 6 to 21 (one per world and level), built in code: the ground, the spawn and end
// points, pickups, the car, the following camera and the NGUI HUD with its panels.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Layer of the race ground; the same value as Example.GroundLayer.
	/// </summary>
	public const int GroundLayer = 11;

	/// <summary>
	/// The position is local, so it is relative to the parent when one is given and in world space
	/// otherwise.
	/// </summary>
	static GameObject Place(string name, Vector3 position, Transform parent = null)
	{
		GameObject go = Make(name, parent);
		go.transform.localPosition = position;
		return go;
	}

	static T Placed<T>(string name, Vector3 position, Transform parent = null) where T : Component
	{
		return Place(name, position, parent).AddComponent<T>();
	}

	/// <summary>
	/// Every pickup is a trigger circle at y 1.5, above the ground's top at y 0. The type is set
	/// after AddComponent; inside an Engine scene build Awake is held until the build ends and so
	/// sees it, while a play-mode AddComponent outside a build runs Awake first.
	/// </summary>
	static void Pickup(string name, PickupDetector.pickupType type, float x)
	{
		CircleCollider2D trigger = Placed<CircleCollider2D>(name, new Vector3(x, 1.5f, 0));
		trigger.isTrigger = true;
		trigger.gameObject.AddComponent<SpriteRenderer>();
		trigger.gameObject.AddComponent<PickupDetector>().PickupType = type;
	}

	static void Race()
	{
		// Centred at x 100 and 240 wide, the ground spans x -20 to 220 with its top at y 0, under
		// both the spawn at x 0 and the end at x 200.
		BoxCollider2D ground = Placed<BoxCollider2D>("Ground", new Vector3(100, -1, 0));
		ground.size = new Vector2(240, 2);
		ground.gameObject.layer = GroundLayer;
		Place("SpawnPoint", new Vector3(0, 0.9f, 0)).tag = "SpawnPoint";

		// The end point's trigger; the race's LevelManager sits on it.
		BoxCollider2D end = Placed<BoxCollider2D>("EndPoint", new Vector3(200, 2, 0));
		end.tag = "EndPoint";
		end.isTrigger = true;
		// One unit wide and six tall around y 2, the trigger spans y -1 to 5.
		end.size = new Vector2(1, 6);
		end.gameObject.AddComponent<LevelManager>();

		Pickup("Coin1", PickupDetector.pickupType.COIN, 40);
		Pickup("Coin2", PickupDetector.pickupType.COIN, 42);
		Pickup("GasCan", PickupDetector.pickupType.GAS, 60);
		Add<AudioSource>("CoinAudio").clip = new AudioClip { name = "Coin" };
		Add<AudioSource>("GasAudio").clip = new AudioClip { name = "Gas" };
		GameObject coinAir = Make("CoinAirSprite");
		coinAir.AddComponent<Animation>();
		Label("Label", "", coinAir.transform);
		Make("TimeCounter").AddComponent<RaceTotalTimeCounter>();
		Add<AndroidBack>("AndroidBack").sceneToGo = GameManager.Scenes.Game;

		// Car returns the Body2D transform rather than the Car root, so the camera follows Body2D
		// while Move2Dv2 sits on the root.
		Transform body = Car();
		Camera camera = Add<Camera>("Main Camera");
		camera.tag = "MainCamera";
		camera.gameObject.AddComponent<SmoothFollow2D>().target = body;

		Hud();
	}

	/// <summary>The car: Body2D with its collider, centre of mass points, particles, wheels and joints.</summary>
	static Transform Car()
	{
		GameObject car = Make("Car");
		car.tag = "Car";
		Transform body = Make("Body2D", car.transform).transform;
		body.gameObject.AddComponent<Rigidbody2D>().mass = 10;
		Placed<PolygonCollider2D>("RacerPolygonCollider", Vector3.zero, body);
		Transform com = Make("CoM2D", body).transform;
		Place("CoM2DAccel", new Vector3(-0.3f, -0.1f, 0), com);
		Place("CoM2DStop", new Vector3(0.3f, -0.1f, 0), com);
		Place("CoM2DUp", new Vector3(-0.5f, 0.2f, 0), com);
		Place("CoM2DDown", new Vector3(0.5f, -0.2f, 0), com);
		Transform particles = Make("ParticleEffects", body).transform;
		GameObject smoke = Make("Smoke", particles);
		smoke.AddComponent<ParticleEmitter>();
		smoke.AddComponent<ParticleAnimator>();
		Make("Dirt", particles); Make("FrontFlip", particles); Make("BackFlip", particles);

		Rigidbody2D[] wheels = new Rigidbody2D[2];
		string[] names = { "FrontWheel", "RearWheel" };
		for (int i = 0; i < 2; i++)
		{
			GameObject wheel = Make(names[i], body);
			// Index 0 is the front wheel at local x 1 and index 1 the rear at x -1; the 0.4
			// collider radius matches the 0.8 sprite and the WheelRadius values below.
			wheel.transform.localPosition = new Vector3(i == 0 ? 1 : -1, -0.5f, 0);
			wheels[i] = wheel.AddComponent<Rigidbody2D>();
			wheel.AddComponent<CircleCollider2D>().radius = 0.4f;
			wheel.AddComponent<SpriteRenderer>().size = new Vector2(0.8f, 0.8f);
			wheel.AddComponent<WheelDetection>();
			// Each wheel gets its own WheelJoint2D on the body, added in loop order, so the body's
			// first joint holds the front wheel and the second the rear.
			body.gameObject.AddComponent<WheelJoint2D>().connectedBody = wheels[i];
		}
		// The suspension arms turn toward their wheels; the driver keeps his angle.
		Placed<SpriteRenderer>("FrontSuspension", new Vector3(0.8f, 0, 0), body).gameObject.AddComponent<LookAt2DSuspension>().target = wheels[0].transform;
		// The rear arm uses LookAt2D, unlike the front one.
		Placed<SpriteRenderer>("RearSuspension", new Vector3(-0.8f, 0, 0), body).gameObject.AddComponent<LookAt2D>().target = wheels[1].transform;
		Placed<SpriteRenderer>("Driver", new Vector3(0, 0.5f, 0), body).gameObject.AddComponent<FixedAngle>();

		Move2Dv2 move = car.AddComponent<Move2Dv2>();
		move.showDebug = false;
		// One radius per wheel, in the loop's front then rear order.
		move.WheelRadius = new[] { 0.4f, 0.4f };
		move.CarUpgrades.motorAmount = 1f;
		move.CarUpgrades.accelAmount = 1f;
		move.CarUpgrades.suspensionAmount = 0.1f;
		move.CarUpgrades.wheelsAmount = 0.1f;
		move.CarUpgrades.fourAmount = 0.5f;
		return body;
	}

	static NGUI_Button Button(string name, Transform parent) { return Add<NGUI_Button>(name, parent); }

	/// <summary>UI Root: the input sets, the speed label, and the HUD, pause and end panels.</summary>
	static void Hud()
	{
		GameObject root = Make("UI Root");
		NGUI_SelectInput input = root.AddComponent<NGUI_SelectInput>();
		Label("VelocityLbl", "", root.transform);
		Transform camera = Make("Camera", root.transform).transform;

		Transform hud = Make("PanelControls", camera).transform;
		input.Acel_Object = Make("AcelButtons", hud);
		// Each input set has its own fire and brake pair: no suffix for the accelerometer set, 1
		// for the joystick set, 2 for the side buttons.
		input.FireButton = Button("AcelFireButton", input.Acel_Object.transform);
		input.BrakeButton = Button("AcelBrakeButton", input.Acel_Object.transform);
		input.Joystick_Object = Make("JoystickButtons", hud);
		input.FireButton1 = Button("JoystickFireButton", input.Joystick_Object.transform);
		input.BrakeButton1 = Button("JoystickBrakeButton", input.Joystick_Object.transform);
		input.SideButtons_Object = Make("SideButtons", hud);
		input.FireButton2 = Button("FireButton", input.SideButtons_Object.transform);
		input.BrakeButton2 = Button("BrakeButton", input.SideButtons_Object.transform);
		Add<BotonPause>("PauseButton", hud);
		Label("CoinsLabel", "", hud).gameObject.AddComponent<CoinsUpdater>();
		Add<UISlider>("GasBar", hud).gameObject.AddComponent<GasBarUpdater>();
		Label("TimeLabel", "", hud).gameObject.AddComponent<TimeUpdater>();
		Label("FPSLabel", "", hud).gameObject.AddComponent<FPSHUDNGUI>();
		SpeedometerNGUI speed = Sprite("SpeedometerNeedle", "Needle", hud).gameObject.AddComponent<SpeedometerNGUI>();
		// Both needles run from 90 at stop to -90 at top speed; the revolutions needle also gets
		// 20 for ralentiAngle.
		speed.stopAngle = 90;
		speed.topSpeedAngle = -90;
		RevolutionsNGUI revs = Sprite("RevolutionsNeedle", "Needle", hud).gameObject.AddComponent<RevolutionsNGUI>();
		revs.stopAngle = 90;
		revs.topSpeedAngle = -90;
		revs.ralentiAngle = 20;

		GameObject pause = Make("PanelPause", camera);
		foreach (BotonMenuPause.typeButton type in new[] { BotonMenuPause.typeButton.Resume, BotonMenuPause.typeButton.Restart, BotonMenuPause.typeButton.MainMenu })
			Add<BotonMenuPause>(type.ToString(), pause.transform).TypeButton = type;
		// The panel is hidden only after its buttons exist, so they are made under an active
		// object and then turn inactive along with it.
		pause.SetActive(false);

		GameObject endGame = Make("PanelEndGame", camera);
		foreach (EndPanelLabels.lblType type in new[] { EndPanelLabels.lblType.Title, EndPanelLabels.lblType.RaceTime, EndPanelLabels.lblType.Money })
			Label("Label" + type, "", endGame.transform).gameObject.AddComponent<EndPanelLabels>().labelType = type;
		Add<ForwardButton>("ButtonMainMenu", endGame.transform).sceneToGo = GameManager.Scenes.MainMenu;
		endGame.SetActive(false);
	}
}
