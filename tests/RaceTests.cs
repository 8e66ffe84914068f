/*
 * Drives race scene 6 through Play scripts and checks physics, pickups, HUD, pause and race end
 * against GameManager and PlayerPrefs. StartRace turns key/value pairs into saved prefs before
 * loading the scene. Play.Do runs its steps in order and returns a log, which tests search for
 * service calls. Car, Body and Wheel look objects up on every access, so after a reload they find
 * the new instances.
 */
using UnityEngine;
using Xunit;

public class RaceTests
{
	static Move2Dv2 Car { get { return GameObject.FindGameObjectWithTag("Car").GetComponent<Move2Dv2>(); } }
	static Rigidbody2D Body { get { return GameObject.Find("Car/Body2D").rigidbody2D; } }
	static Rigidbody2D Wheel(string name) { return GameObject.Find("Car/Body2D/" + name).rigidbody2D; }
	static GameManager Manager { get { return Singletone<GameManager>.instance; } }
	static string Text(string path) { return Play.Get<UILabel>(path).text; }

	/// <summary>Puts the car where the physics would have taken it: y 0.9 is on the ground.</summary>
	static void PutCar(float x, float y = 0.9f) { Car.transform.position = new Vector3(x, y, 0); }

	static string StartRace(params object[] saved)
	{
		string prefs = Play.Saved(saved);
		Play.StartIn(6, prefs);
		return prefs;
	}

	[Fact]
	public void EachInputModeDrivesTheCar()
	{
		// Both arrays are indexed by the Tipo Control value, so mode 0 uses the Fire1 and Jump
		// buttons and modes 1 to 3 use their own on-screen buttons.
		string[] fire = { "button Fire1 1", "hold AcelFireButton", "hold JoystickFireButton", "hold FireButton" };
		string[] brake = { "button Jump 1", "hold AcelBrakeButton", "hold JoystickBrakeButton", "hold BrakeButton" };
		for (int mode = 0; mode < 4; mode++)
		{
			StartRace("Tipo Control", mode);
			Play.Do(fire[mode], "wait 2");
			Assert.True(Wheel("FrontWheel").angularVelocity < 0 && Wheel("RearWheel").angularVelocity < 0);
			float speed = Body.velocity.x;
			Assert.True(speed > 0 && Body.transform.position.x > 0.1f);
			// Turning hold into release and " 1" into " 0" lets off the same throttle input in
			// every mode before braking.
			Play.Do(fire[mode].Replace("hold", "release").Replace(" 1", " 0"), brake[mode], "wait 0.1");
			Assert.True(Car.CarHandbrake);
			Assert.True(Wheel("FrontWheel").fixedAngle);
			Assert.True(Body.velocity.x < speed * 0.9f);
			Play.Do("wait 1");
			// Negative wheel spin drove the car forward; a second after braking, the rear wheel
			// turns the other way.
			Assert.True(Wheel("RearWheel").angularVelocity > 0);
		}
	}

	[Fact]
	public void AirTiltTopSpeedGasAndSpeedLabel()
	{
		StartRace("suspensionLevel0", 3);
		PutCar(0, 5);
		Play.Do("hold FireButton", "wait 0.5");
		Assert.NotEqual(0f, Body.transform.eulerAngles.z);
		// A saved suspensionLevel0 of 3 shows up as a damping ratio of 1.3 on the body's first
		// wheel joint.
		Assert.Equal(1.3f, Body.GetComponents<WheelJoint2D>()[0].suspension.dampingRatio, 3);

		PutCar(0);
		Body.transform.rotation = Quaternion.identity;
		Body.velocity = new Vector2(50, 0);
		// The wheels roll at the body's speed, so the ground takes none of it.
		Wheel("FrontWheel").angularVelocity = Wheel("RearWheel").angularVelocity = -50 / 0.4f * Mathf.Rad2Deg;
		Play.Do("release FireButton", "wait 0.1");
		Assert.InRange(Car.GetCurrentSpeed(), Car.MaxSpeed - 2, Car.MaxSpeed);
		Assert.Equal("Speed: " + Car.GetCurrentSpeed() + " km/h", Text("VelocityLbl"));

		Body.velocity = Vector2.zero;
		float gas = Car.gas;
		Play.Do("wait 1");
		// With the body stopped, one second costs 2 gas; once infiniteGas is set, the next second
		// costs none.
		Assert.Equal(gas - 2f, Car.gas, 1);
		Singletone<LevelManager>.instance.infiniteGas = true;
		Play.Do("wait 1");
		Assert.Equal(gas - 2f, Car.gas, 1);
	}

	/// <summary>
	/// Drops the car from y 5 for the given time, then sets it down moving at speed 5 and returns
	/// the coins the landing paid.
	/// </summary>
	static int AirCoins(float secondsInAir)
	{
		StartRace();
		PutCar(0, 5);
		Play.Do("wait " + secondsInAir);
		PutCar(0);
		Body.velocity = new Vector2(5, 0);
		Play.Do("wait 0.1");
		return Car.money;
	}

	[Fact]
	public void AirTimePaysOneToFiveCoinsOnLanding()
	{
		// 1.8 s in the air pays nothing, 2.5 s pays 2 and shows x2, and 7 s pays no more than 5.
		Assert.Equal(0, AirCoins(1.8f));
		Assert.Equal(2, AirCoins(2.5f));
		Assert.Equal("x2", Text("CoinAirSprite/Label"));
		Assert.Equal(5, AirCoins(7f));
	}

	[Fact]
	public void RKeyReloadsAndEscapeDoesNothing()
	{
		StartRace();
		Move2Dv2 before = Car;
		// Escape must not reload, so the car object stays the same; holding R reloads scene 6, and
		// a new car is found.
		Play.Do("key Escape", "wait 0.6");
		Assert.Same(before, Car);
		Play.Do("keyhold R", "wait 0.1", "keyrelease R");
		Assert.Equal(6, Application.loadedLevel);
		Assert.NotSame(before, Car);
	}

	[Fact]
	public void PickupsPayOnceWithSound()
	{
		string prefs = Play.Saved();
		PlayerPrefs.SetFloat("Volumen FX", 0.4f);
		Play.StartIn(6, prefs);
		// The body and the front wheel both touch the coin in the same step.
		PutCar(39.5f, 1.5f);
		Play.Do("wait 0.1", "wait 0.5");
		// The coin pays 5 only once despite the two contacts and is removed; its sound plays at
		// the saved Volumen FX of 0.4.
		Assert.Equal(5, Car.money);
		Assert.Null(GameObject.Find("Coin1"));
		AudioSource coin = Play.Get<AudioSource>("CoinAudio");
		Assert.True(coin.isPlaying);
		Assert.Equal(0.4f, coin.volume, 3);

		Car.gas = 50;
		PutCar(60);
		Play.Do("wait 0.1");
		// The pickup at x 60 refills gas from 50 to about 100 and plays its own sound.
		Assert.InRange(Car.gas, 99.5f, 100f);
		Assert.True(Play.Get<AudioSource>("GasAudio").isPlaying);
	}

	[Fact]
	public void HudAndCameraFollowTheCar()
	{
		StartRace();
		Car.money = 15;
		Car.gas = 50;
		Play.Do("wait 2");
		Assert.Equal("$ 15", Text("UI Root/Camera/PanelControls/CoinsLabel"));
		Assert.InRange(Play.Get<UISlider>("UI Root/Camera/PanelControls/GasBar").value, 0.45f, 0.5f);
		// Two seconds of race time read as 00:02, and the money and gas set on the car show up in
		// the label and the slider.
		Assert.Equal("00:02", Text("UI Root/Camera/PanelControls/TimeLabel"));
		Assert.Equal("50.0 FPS", Text("UI Root/Camera/PanelControls/FPSLabel"));
		Transform speedNeedle = GameObject.Find("UI Root/Camera/PanelControls/SpeedometerNeedle").transform;
		Transform revsNeedle = GameObject.Find("UI Root/Camera/PanelControls/RevolutionsNeedle").transform;
		float revsIdle = revsNeedle.localEulerAngles.z;

		Body.velocity = new Vector2(20, 0);
		Play.Do("hold FireButton", "wait 1");
		Assert.InRange(speedNeedle.localEulerAngles.z, 0, 45);
		Assert.NotEqual(revsIdle, revsNeedle.localEulerAngles.z, 1);
		Vector3 camera = Camera.main.transform.position;
		// The camera stays 2.5 units ahead of the body in x and well behind it in z.
		Assert.Equal(Body.transform.position.x + 2.5f, camera.x, 2);
		Assert.True(camera.z < -15f);

		Assert.Equal(248.2f, GameObject.Find("Car/Body2D/RearSuspension").transform.eulerAngles.z, 0);
		Assert.Equal(21.8f, GameObject.Find("Car/Body2D/FrontSuspension").transform.eulerAngles.z, 0);
		Transform driver = GameObject.Find("Car/Body2D/Driver").transform;
		driver.localEulerAngles = new Vector3(0, 0, 30);
		Play.Do("wait 0.12");
		// A tilted driver is brought back to zero rotation within 0.12 s.
		Assert.Equal(Vector3.zero, driver.localEulerAngles);
	}

	[Fact]
	public void PauseFreezesAndItsButtonsWork()
	{
		StartRace();
		Play.Do("wait 1");
		// Pausing logs an interstitial, sets timeScale to 0, hides the controls panel and stops
		// the race clock.
		Assert.Contains("interstitial shown", Play.Do("press PauseButton"));
		Assert.Equal(0f, Time.timeScale);
		Assert.Null(GameObject.Find("UI Root/Camera/PanelControls"));
		string time = Singletone<LevelManager>.instance.GetCurrentTime();
		Play.Do("wait 2");
		Assert.Equal(time, Singletone<LevelManager>.instance.GetCurrentTime());

		Play.Do("press Resume");
		// Resume sets a timeScale above 1 and swaps the pause panel for the controls.
		Assert.True(Time.timeScale > 1f);
		Assert.NotNull(GameObject.Find("UI Root/Camera/PanelControls"));
		Assert.Null(GameObject.Find("UI Root/Camera/PanelPause"));

		Move2Dv2 before = Car;
		Play.Do("press PauseButton", "press Restart");
		Assert.NotSame(before, Car);
		Play.Do("press PauseButton", "press MainMenu");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void RaceLostWhenGasRunsOut()
	{
		StartRace("currentMoney0", 10);
		Car.money = 7;
		Play.Do("wait 1.1");
		Car.gas = 0;
		Play.Do("wait 0.1");
		Assert.False(Car.IsCarControlable());
		// Running out of gas adds the 7 race coins to the saved 10 at once, giving 17; the end
		// panel only shows about 3 s later, and progress stays at level 1.
		Assert.Equal(17, PlayerPrefs.GetInt("currentMoney0"));
		Assert.Null(GameObject.Find("UI Root/Camera/PanelEndGame"));
		Play.Do("wait 3");
		Assert.Equal("Game Over", Text("UI Root/Camera/PanelEndGame/LabelTitle"));
		Assert.Equal("Time: 00:01", Text("UI Root/Camera/PanelEndGame/LabelRaceTime"));
		Assert.Equal("17 $", Text("UI Root/Camera/PanelEndGame/LabelMoney"));
		Play.Do("wait 1");
		Assert.Equal(1, Manager.GetLevel());
	}

	[Fact]
	public void RaceWonAtEndPointRecordsProgress()
	{
		StartRace();
		Play.Do("wait 2");
		// x 200 reaches the end point, so the car stops taking input and the win moves progress
		// and selection to level 2.
		PutCar(200);
		Play.Do("wait 0.1");
		Assert.False(Car.IsCarControlable());
		Play.Do("wait 3");
		Assert.Equal("Level 1 Complete", Text("UI Root/Camera/PanelEndGame/LabelTitle"));
		string log = Play.Do("wait 0.6");
		Assert.Contains("submitScore leaderboard_desert_lvl1 2000", log);
		Assert.Equal(2, Manager.GetLevel());
		Assert.Equal(2, Manager.GetSelectedLevel());
	}

	/// <summary>
	/// Starts on level 4 of the given world with its first three levels already timed; keys count
	/// world*4+level, so world 0 uses 1 to 3.
	/// </summary>
	static string WinLastLevelOf(int world)
	{
		StartRace("worldUnlocked", world + 1, "worldSelected", world, "levelUnlocked", 4, "levelSelected", 4,
			"raceChampionshipTime_" + (world * 4 + 1), 30, "raceChampionshipTime_" + (world * 4 + 2), 30, "raceChampionshipTime_" + (world * 4 + 3), 30);
		return Play.Log(() => Manager.LevelComplete(10, 40));
	}

	[Fact]
	public void LastLevelUnlocksNextWorldButNotPastTheLast()
	{
		Assert.Contains("reportAchievement achievement_desert_completed", WinLastLevelOf(0));
		Assert.Equal(2, Manager.worldUnlocked);
		Assert.Equal(1, Manager.GetSelectedWorld());
		Assert.Equal(1, Manager.GetSelectedLevel());
		Assert.Equal(1, Manager.GetLevel());

		// Winning world 3, the last, unlocks nothing more: worldUnlocked stays 4, the selection
		// stays on level 4, and the time 40 is saved under key 16 (3*4+4).
		WinLastLevelOf(3);
		Assert.Equal(4, Manager.worldUnlocked);
		Assert.Equal(3, Manager.GetSelectedWorld());
		Assert.Equal(4, Manager.GetSelectedLevel());
		Assert.Equal(40, PlayerPrefs.GetInt("raceChampionshipTime_16"));
	}
}
