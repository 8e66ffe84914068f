/*
 * Plays the game's menus through the Play helpers. Start and StartIn begin at the splash or at a
 * given scene, with prefs from Saved. Do runs commands such as wait, press, key, drag and slide
 * and returns what was logged, and Get finds a widget by path. The checks read
 * Application.loadedLevel, the GameManager and Singleton instances, and the prefs. As the tests
 * use them, scene 0 is the splash, 1 the menu, 2 world select, 3 level select, 4 settings and 5
 * the shop.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// The instance is read afresh on each use, so a test sees whichever GameManager exists after a
	/// scene change.
	/// </summary>
	static GameManager Manager { get { return Singletone<GameManager>.instance; } }

	[Fact]
	public void SplashWaitsThenLoadsMenuWithMusic()
	{
		Play.Start();
		// The menu loads between 2.9 and 3.1 seconds after start.
		Play.Do("wait 2.9");
		Assert.Equal(0, Application.loadedLevel);
		Play.Do("wait 0.2");
		Assert.Equal(1, Application.loadedLevel);
		AudioSource music = GameObject.Find("GameManager").audio;
		Assert.True(music.isPlaying);
		Assert.Equal("MenuMusic", music.clip.name);
	}

	[Fact]
	public void ForwardButtonsOpenOverlaysUrlAndScenes()
	{
		Play.Start();
		Play.Do("wait 3.1");
		// The leaderboards overlay appears between 0.4 and 0.5 seconds after the press.
		Assert.DoesNotContain("overlay", Play.Do("press ButtonLeaderBoards", "wait 0.4"));
		Assert.Contains("leaderboards overlay shown", Play.Do("wait 0.1"));
		Assert.Contains("achievements overlay shown", Play.Do("press ButtonAchievements", "wait 0.6"));
		Assert.Contains("OpenURL", Play.Do("press ButtonMoreGames"));
		Play.Do("press ButtonSettings", "wait 0.6");
		Assert.Equal(4, Application.loadedLevel);
		// Reaching settings this way leaves shopDirectly false.
		Assert.False(Manager.shopDirectly);
	}

	[Fact]
	public void BackRoutesFollowSceneAndShopEntry()
	{
		Play.Start();
		Play.Do("wait 3.1", "press ButtonShop", "wait 0.6");
		Assert.True(Manager.shopDirectly);
		// Back from a shop opened from the menu returns to scene 1 and clears shopDirectly.
		Play.Do("press BackButton", "wait 0.6");
		Assert.Equal(1, Application.loadedLevel);
		Assert.False(Manager.shopDirectly);

		// Escape on world select returns to the menu; Escape on the menu quits.
		Play.Do("press ButtonPlay", "wait 0.6", "key Escape", "wait 0.6");
		Assert.Equal(1, Application.loadedLevel);
		Play.Do("key Escape");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void BackFromShopReachedThroughLevelsGoesToLevelSelect()
	{
		Play.StartIn(3, Play.Saved());
		// A shop reached through a level returns to level select on Back.
		Play.Do("press ButtonLevel1", "wait 0.6", "press BackButton", "wait 0.6");
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void WorldSelectShowsLocksArrowsAndStartsOnlyUnlockedWorlds()
	{
		Play.Start(Play.Saved("worldUnlocked", 2));
		Play.Do("wait 3.1", "press ButtonPlay", "wait 1.6");
		GridWorldUnit[] units = Engine.SceneObjects().Select(g => g.GetComponent<GridWorldUnit>()).Where(u => u != null).ToArray();
		Assert.Equal(4, units.Length);
		// worldUnlocked 2 opens worlds 0 and 1. Unit 1 shows no lock, while unit 2 shows its lock
		// and a black car.
		Assert.False(units[1].transform.FindChild("LockedSprite").GetComponent<UISprite>().enabled);
		Assert.True(units[2].transform.FindChild("LockedSprite").GetComponent<UISprite>().enabled);
		Assert.Equal(Color.black, units[2].transform.FindChild("carSprite").GetComponent<UISprite>().color);
		Assert.False(Play.Get<UISprite>("ArrowLeft").enabled);
		units[0].gameObject.SendMessage("OnPress", false);
		units[1].gameObject.SendMessage("OnPress", false);
		Assert.False(units[0].IsSelected());
		Assert.True(units[1].IsSelected());

		// Three presses from world 0 reach world 3, the last, where the right arrow hides.
		Play.Do("press ArrowRight", "press ArrowRight", "press ArrowRight");
		Assert.Equal(3, Manager.GetSelectedWorld());
		Assert.Equal("Dark Forest", Play.Get<UILabel>("LabelWorldName").text);
		Assert.False(Play.Get<UISprite>("ArrowRight").enabled);
		Play.Do("press BotonStartWorldSelect", "wait 0.6");
		// World 3 is locked, so Start stays on world select.
		Assert.Equal(2, Application.loadedLevel);

		// Dragging the grid by 1568 settles on world 1, which is unlocked, so Start goes on to
		// level select.
		Play.Do("drag WorldScrollView/WorldGrid/GridWorldUnit(Clone) 1568");
		Assert.Equal(1, Manager.GetSelectedWorld());
		Assert.Equal("North Pole", Play.Get<UILabel>("LabelWorldName").text);
		Play.Do("press BotonStartWorldSelect", "wait 0.6");
		Assert.Equal(3, Application.loadedLevel);
	}

	static bool[] LevelLocks(int selectedWorld)
	{
		Play.StartIn(3, Play.Saved("worldUnlocked", 2, "levelUnlocked", 3, "worldSelected", selectedWorld));
		return Enumerable.Range(1, 4).Select(i => GameObject.Find("ButtonLevel" + i).transform.FindChild("Locked").gameObject.activeSelf).ToArray();
	}

	[Fact]
	public void LevelLocksFollowProgress()
	{
		// With two worlds unlocked and three levels open in the latest, world 0 is all open, world
		// 2 all locked, and world 1 open up to level 3.
		Assert.Equal(new[] { false, false, false, false }, LevelLocks(0));
		Assert.Equal(new[] { true, true, true, true }, LevelLocks(2));
		Assert.Equal(new[] { false, false, false, true }, LevelLocks(1));
	}

	[Fact]
	public void TouchOnALockReachesTheLockNotItsButton()
	{
		Play.StartIn(3, Play.Saved("levelUnlocked", 2));
		// Level 3 is locked, so the press lands on its lock: nothing is saved and the scene stays.
		Assert.DoesNotContain("Save levelSelected", Play.Do("press ButtonLevel3", "wait 0.6"));
		Assert.Equal(3, Application.loadedLevel);
		Play.Do("press ButtonLevel2", "wait 0.6");
		Assert.Equal(2, Manager.GetSelectedLevel());
		Assert.Equal(5, Application.loadedLevel);

		Play.StartIn(5, Play.Saved("currentMoney0", 1000, "motorLevel0", 5));
		// The motor is at 5, its top level, so the press spends nothing.
		Play.Do("press ButtonMotor");
		Assert.Equal("1000 $", Play.Get<UILabel>("CoinLabel").text);
	}

	[Fact]
	public void ShopBuysWithMoneyAndSaves()
	{
		string prefs = Play.Saved("currentMoney0", 250);
		Play.StartIn(5, prefs);
		Play.Do("press ButtonMotor");
		// Level 1 to 2 costs 100, so 250 - 100 = 150. The next level costs 200, more than is left.
		Assert.Equal("150 $", Play.Get<UILabel>("CoinLabel").text);
		Assert.Equal("Level 2 / 5", Play.Get<UILabel>("ButtonMotor/LabelLevel").text);
		Assert.Equal("200 $", Play.Get<UILabel>("ButtonMotor/LabelPrice").text);

		Play.Do("press ButtonMotor");
		// The second press buys nothing.
		Assert.Equal("150 $", Play.Get<UILabel>("CoinLabel").text);
		Assert.Equal(2, Manager.CarUpgrades[0].motorLevel);

		// Starting again with the same prefs shows the purchase was saved.
		Play.Start(prefs);
		Assert.Equal(150, Manager.currentMoney[0]);
		Assert.Equal(2, Manager.CarUpgrades[0].motorLevel);
	}

	[Fact]
	public void ShopShowsCompletedAndReportsAllFiveMaxed()
	{
		Play.StartIn(5, Play.Saved("currentMoney0", 800, "motorLevel0", 5, "accelLevel0", 5, "suspensionLevel0", 5, "wheelsLevel0", 5, "fourLevel0", 4));
		Assert.Equal("Completed", Play.Get<UILabel>("ButtonMotor/LabelPrice").text);
		Assert.True(GameObject.Find("ButtonMotor").transform.FindChild("Lock").gameObject.activeSelf);
		string log = Play.Do("press ButtonFour");
		// Four goes from 4 to 5 for all 800, and with all five upgrades at 5 the achievement is
		// reported.
		Assert.Contains("reportAchievement achievement_vehicle_1_upgraded", log);
		Assert.Equal(0, Manager.currentMoney[0]);
	}

	[Fact]
	public void PlayRaceLoadsSceneOfWorldAndLevel()
	{
		Play.StartIn(5, Play.Saved("worldUnlocked", 2, "worldSelected", 1, "levelSelected", 2));
		Play.Do("press BotonPlayRace", "wait 0.6");
		Assert.Equal(11, Application.loadedLevel);
	}

	[Fact]
	public void SettingsSlidersSaveAndApplyVolumes()
	{
		Play.StartIn(4, Play.Saved());
		Play.Do("slide MusicSlider 0.3", "slide FXSlider 0.6");
		Assert.Equal(0.3f, PlayerPrefs.GetFloat("Volumen General"), 3);
		// Music volume goes both to prefs and to the GameManager's AudioSource; FX volume goes to
		// Singleton and to prefs.
		Assert.Equal(0.3f, GameObject.Find("GameManager").audio.volume, 3);
		Assert.Equal(0.6f, Singletone<Singleton>.instance.volumeFX, 3);
		Assert.Equal(0.6f, PlayerPrefs.GetFloat("Volumen FX"), 3);

		Manager.worldUnlocked = 3;
		// Reset puts music back to 1 and worldUnlocked to 1, in prefs too.
		Play.Do("press ResetButton");
		Assert.Equal(1f, Singletone<Singleton>.instance.volumeMusic);
		Assert.Equal(1, Manager.worldUnlocked);
		Assert.Equal(1, PlayerPrefs.GetInt("worldUnlocked"));
	}

	[Fact]
	public void SingletonSettingsAreWrittenReadAndApplied()
	{
		string prefs = Play.Start();
		Singleton settings = Singletone<Singleton>.instance;
		Play.Do("wait 0.1");
		Assert.Contains("Handheld.Vibrate", Play.Log(settings.Vibrate));
		settings.ChangeVibration();
		settings.userInputChoice = Singleton.InputTypes.Joystick;
		settings.WriteValues();
		// Once vibration is turned off, Vibrate logs nothing.
		Assert.Equal("", Play.Log(settings.Vibrate));

		Play.Start(prefs);
		settings = Singletone<Singleton>.instance;
		settings.unlockAllLevels = true;
		Play.Do("wait 0.1");
		Assert.False(settings.GetVibration());
		Assert.Equal(Singleton.InputTypes.Joystick, settings.userInputChoice);
		// unlockAllLevels, set before the next frame, raises worldUnlocked to 10.
		Assert.Equal(10, Manager.worldUnlocked);

		Play.Start(prefs);
		Singletone<Singleton>.instance.deleteAllKeys = true;
		Play.Do("wait 0.1");
		Assert.True(Singletone<Singleton>.instance.GetVibration());
		// deleteAllKeys brings back the defaults: vibration on and one world.
		Assert.Equal(1, Manager.worldUnlocked);
	}

	[Fact]
	public void SharingSignsInThenPostsAfterThreeSeconds()
	{
		FacebookMngrv2.IsAuntifivated = false;
		TwitterMngrv2.IsAuntifivated = false;
		Play.Start();
		Play.Do("wait 3.1");
		// Signing in comes first, and the post follows about three seconds after the press: not by
		// 2.8, but by 3.1.
		Assert.Contains("Facebook: signed in", Play.Do("press BotonFacebook", "wait 2.8"));
		Assert.Null(GameObject.Find("FacebookPostPanel"));
		Assert.Contains("Facebook: posted", Play.Do("wait 0.3"));
		Assert.NotNull(GameObject.Find("FacebookPostPanel"));
		Assert.Contains("Twitter: posted", Play.Do("press BotonTwitter", "wait 3.1"));
		Assert.NotNull(GameObject.Find("TwitterPostPanel"));
	}

	[Fact]
	public void ManagersStayOneInstanceAcrossScenes()
	{
		Play.Start();
		GameManager manager = Manager;
		Play.Do("wait 3.1", "press ButtonSettings", "wait 0.6", "press BackButton", "wait 0.6");
		Assert.Equal(1, Application.loadedLevel);
		// Going to settings and back keeps the same GameManager, and only one of each manager
		// exists.
		Assert.Same(manager, Manager);
		Assert.Single(Engine.SceneObjects(), g => g.GetComponent<GameManager>() != null);
		Assert.Single(Engine.SceneObjects(), g => g.GetComponent<Singleton>() != null);
		Assert.NotNull(GameObject.Find("ConnectGooglePlay"));
	}
}
