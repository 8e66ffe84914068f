/*
 * Holds the game settings (vibration, music and effects volume, control type, sensitivities) and
 * the achievement and leaderboard name/ID constants on one object that survives scene changes.
 * Awake caps the frame rate, keeps the screen awake and makes the object persistent. Start may
 * wipe the stored keys, then loads the settings through ReadValues, may raise GameManager's unlock
 * counters, and applies the music volume to GameManager's audio. Settings round-trip through
 * PlayerPrefs: each Save method writes one key group, WriteValues calls all four, and ReadValues
 * reads them back with defaults, which is also how ResetButton restores defaults after deleting
 * every key.
 */
using UnityEngine;

/// <summary>
/// Other components reach this object as Singletone&lt;Singleton&gt;.instance, as ResetButton does.
/// </summary>
public class Singleton : Singletone<Singleton> {
	/// <summary>
	/// The declared order gives PC=0, Acelerometer=1, Joystick=2 and SideButtons=3, the integers
	/// SaveControlType writes and ReadValues compares against, so reordering the members changes
	/// what the stored values mean.
	/// </summary>
	public enum InputTypes {PC, Acelerometer, Joystick,  SideButtons};
	
	//Enumerados de juego
	public const string ACHIEVEMENT_CHAMPION_TRACK1_NAME = "achievement_champion_track_1";
	public const string ACHIEVEMENT_CHAMPION_TRACK1_ID = "<ACHIEVEMENT_CHAMPION_TRACK1_ID>";
	public const string ACHIEVEMENT_CHAMPION_TRACK2_NAME = "achievement_champion_track_2";
	public const string ACHIEVEMENT_CHAMPION_TRACK2_ID = "<ACHIEVEMENT_CHAMPION_TRACK2_ID>";
	public const string ACHIEVEMENT_CHAMPION_TRACK3_NAME = "achievement_champion_track_3";
	public const string ACHIEVEMENT_CHAMPION_TRACK3_ID = "<ACHIEVEMENT_CHAMPION_TRACK3_ID>";
	public const string ACHIEVEMENT_CHAMPION_TRACK4_NAME = "achievement_champion_track_4";
	public const string ACHIEVEMENT_CHAMPION_TRACK4_ID = "<ACHIEVEMENT_CHAMPION_TRACK4_ID>";
	public const string ACHIEVEMENT_CHAMPION_TRACK5_NAME = "achievement_champion_track_5";
	public const string ACHIEVEMENT_CHAMPION_TRACK5_ID = "<ACHIEVEMENT_CHAMPION_TRACK5_ID>";
	public const string ACHIEVEMENT_CHAMPION_TRACK6_NAME = "achievement_champion_track_6";
	public const string ACHIEVEMENT_CHAMPION_TRACK6_ID = "<ACHIEVEMENT_CHAMPION_TRACK6_ID>";
	public const string ACHIEVEMENT_CHAMPION_TRACK7_NAME = "achievement_champion_track_7";
	public const string ACHIEVEMENT_CHAMPION_TRACK7_ID = "<ACHIEVEMENT_CHAMPION_TRACK7_ID>";
	public const string ACHIEVEMENT_CHAMPION_TRACK8_NAME = "achievement_champion_track_8";
	public const string ACHIEVEMENT_CHAMPION_TRACK8_ID = "<ACHIEVEMENT_CHAMPION_TRACK8_ID>";
	public const string ACHIEVEMENT_SOCIAL_NAME = "achievement_social";
	public const string ACHIEVEMENT_SOCIAL_ID = "<ACHIEVEMENT_SOCIAL_ID>";
	public const string ACHIEVEMENT_MULTIPLAYER_NAME = "achievement_multiplayer";
	public const string ACHIEVEMENT_MULTIPLAYER_ID = "<ACHIEVEMENT_MULTIPLAYER_ID>";
	public const string ACHIEVEMENT_MORE_GAMES_NAME = "achievement_more_games";
	public const string ACHIEVEMENT_MORE_GAMES_ID = "<ACHIEVEMENT_MORE_GAMES_ID>";
	/// <summary>
	/// Leaderboards come in three sets of eight (championship, quick race, multiplayer), one per
	/// track, each as a NAME/ID pair.
	/// </summary>
	public const string LEADERBOARD1_CHAMPION_NAME = "leaderboard_volcano_island_championship";
	public const string LEADERBOARD1_CHAMPION_ID = "<LEADERBOARD1_CHAMPION_ID>";
	public const string LEADERBOARD2_CHAMPION_NAME = "leaderboard_maya_territory_championship";
	public const string LEADERBOARD2_CHAMPION_ID = "<LEADERBOARD2_CHAMPION_ID>";
	public const string LEADERBOARD3_CHAMPION_NAME = "leaderboard_cake_paradise_championship";
	public const string LEADERBOARD3_CHAMPION_ID = "<LEADERBOARD3_CHAMPION_ID>";
	public const string LEADERBOARD4_CHAMPION_NAME = "leaderboard_north_pole_championship";
	public const string LEADERBOARD4_CHAMPION_ID = "<LEADERBOARD4_CHAMPION_ID>";
	public const string LEADERBOARD5_CHAMPION_NAME = "leaderboard_temple_of_pharaoh_championship";
	public const string LEADERBOARD5_CHAMPION_ID = "<LEADERBOARD5_CHAMPION_ID>";
	public const string LEADERBOARD6_CHAMPION_NAME = "leaderboard_sound_system_championship";
	public const string LEADERBOARD6_CHAMPION_ID = "<LEADERBOARD6_CHAMPION_ID>";
	public const string LEADERBOARD7_CHAMPION_NAME = "leaderboard_kitchen_championship";
	public const string LEADERBOARD7_CHAMPION_ID = "<LEADERBOARD7_CHAMPION_ID>";
	public const string LEADERBOARD8_CHAMPION_NAME = "leaderboard_moon_station_championship";
	public const string LEADERBOARD8_CHAMPION_ID = "<LEADERBOARD8_CHAMPION_ID>";
	public const string LEADERBOARD1_QUICK_NAME = "leaderboard_volcano_island_quickrace";
	public const string LEADERBOARD1_QUICK_ID = "<LEADERBOARD1_QUICK_ID>";
	public const string LEADERBOARD2_QUICK_NAME = "leaderboard_maya_territory_quickrace";
	public const string LEADERBOARD2_QUICK_ID = "<LEADERBOARD2_QUICK_ID>";
	public const string LEADERBOARD3_QUICK_NAME = "leaderboard_cake_paradise_quickrace";
	public const string LEADERBOARD3_QUICK_ID = "<LEADERBOARD3_QUICK_ID>";
	public const string LEADERBOARD4_QUICK_NAME = "leaderboard_north_pole_quickrace";
	public const string LEADERBOARD4_QUICK_ID = "<LEADERBOARD4_QUICK_ID>";
	public const string LEADERBOARD5_QUICK_NAME = "leaderboard_temple_of_pharaoh_quickrace";
	public const string LEADERBOARD5_QUICK_ID = "<LEADERBOARD5_QUICK_ID>";
	public const string LEADERBOARD6_QUICK_NAME = "leaderboard_sound_system_quickrace";
	public const string LEADERBOARD6_QUICK_ID = "<LEADERBOARD6_QUICK_ID>";
	public const string LEADERBOARD7_QUICK_NAME = "leaderboard_kitchen_quickrace";
	public const string LEADERBOARD7_QUICK_ID = "<LEADERBOARD7_QUICK_ID>";
	public const string LEADERBOARD8_QUICK_NAME = "leaderboard_moon_station_quickrace";
	public const string LEADERBOARD8_QUICK_ID = "<LEADERBOARD8_QUICK_ID>";
	public const string LEADERBOARD1_MP_NAME = "leaderboard_volcano_island_multiplayer";
	public const string LEADERBOARD1_MP_ID = "<LEADERBOARD1_MP_ID>";
	public const string LEADERBOARD2_MP_NAME = "leaderboard_maya_territory_multiplayer";
	public const string LEADERBOARD2_MP_ID = "<LEADERBOARD2_MP_ID>";
	public const string LEADERBOARD3_MP_NAME = "leaderboard_cake_paradise_multiplayer";
	public const string LEADERBOARD3_MP_ID = "<LEADERBOARD3_MP_ID>";
	public const string LEADERBOARD4_MP_NAME = "leaderboard_north_pole_multiplayer";
	public const string LEADERBOARD4_MP_ID = "<LEADERBOARD4_MP_ID>";
	public const string LEADERBOARD5_MP_NAME = "leaderboard_temple_of_pharaoh_multiplayer";
	public const string LEADERBOARD5_MP_ID = "<LEADERBOARD5_MP_ID>";
	public const string LEADERBOARD6_MP_NAME = "leaderboard_sound_system_multiplayer";
	public const string LEADERBOARD6_MP_ID = "<LEADERBOARD6_MP_ID>";
	public const string LEADERBOARD7_MP_NAME = "leaderboard_kitchen_multiplayer";
	public const string LEADERBOARD7_MP_ID = "<LEADERBOARD7_MP_ID>";
	public const string LEADERBOARD8_MP_NAME = "leaderboard_moon_station_multiplayer";
	public const string LEADERBOARD8_MP_ID = "<LEADERBOARD8_MP_ID>";
	
	[Label("Is Testing", "Para testar en el ordenador usando solo el teclado para conrolar el coche sin tener que usar ni siquiera el remote de Unity.")]
	public bool isTesting = false;

	
	//COMENTARIO
	[Comment("Borrado de las claves internas del juego", "Borrara todas las claves guardadas con PlayerPrefs", "Color.red", 5)]
	public int Comentario1;
	
	/// <summary>
	/// Checked only in Start: clears every PlayerPrefs key and GameManager's save data before the
	/// settings are read.
	/// </summary>
	[Colorize("Color.red", true)]
	public bool deleteAllKeys = false;
	/// <summary>
	/// Checked only in Start, after ReadValues, and sets GameManager's world and level unlock
	/// counters to 10.
	/// </summary>
	[Colorize("Color.red", true)]
	public bool unlockAllLevels = false;
	
	
	//COMENTARIO
	[Comment("Configuracion del juego", "Datos de la configuracion del juego a nivel hardware, volumen, tipo control, vibracion", "Color.blue", 15)]
	public int Comentario2;

	//COMENTARIO
	[Comment("Ajustes de Control", "Ajustes y sensibilidad de los controles tactiles",  "Color.blue", 15)]
	public int Comentario3;
	
	//Acceleration configuration
	public int framerate = 60;

	/// <summary>
	/// SideButtons matches ReadValues' default of 3 when no control type is stored.
	/// </summary>
	public InputTypes userInputChoice = InputTypes.SideButtons;
	public float acelerometerSensivity = 4.0f;
	public float wheelSensivity = 1.0f;
	
	//COMENTARIO
	[Comment("Ajustes de sonido", "Ajustes de volumen para musica y FX",  "Color.blue", 15)]
	public int Comentario4;
	
	//Sound Configuration
	public float volumeMusic= 1.0f;
	public float volumeFX = 1.0f;
	
	//COMENTARIO
	[Comment("Pistas de musica", "Pista de musica a usar en los menus y en in-game", "Color.blue", 15)]
	public int Comentario5;
	
	//Vibration Configuration
	public bool vibrate = true;
	
	//Musica a usar en la escena principal
	public AudioClip  musicaMenu;
	public AudioClip[] musicaIngame = new AudioClip[4];
		
	/// <summary>
	/// Runs before Start, so the frame cap, sleep setting and persistence are in place before any
	/// settings load.
	/// </summary>
	void Awake () {
		// A framerate of 0 leaves targetFrameRate unchanged.
		if (framerate != 0)
		{
			Application.targetFrameRate = framerate;								//Limita los FPS del juego para no consumir bateria
		}
		// Keeps the device screen from dimming while the game runs.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;	
		DontDestroyOnLoad (gameObject);														//Evita que se destruya al cambiar de escena
	}
	// Use this for initialization
	void Start () {
	
		// Deleting before ReadValues makes it return its defaults: vibration on, both volumes 1.0,
		// SideButtons, sensitivities 2.5 and 1.0.
		if(deleteAllKeys)
		{
			PlayerPrefs.DeleteAll();
			Singletone<GameManager>.instance.ResetSaveData();
		}
		ReadValues();
		// Comes after the optional ResetSaveData call, so these 10s are the values left in
		// GameManager.
		if(unlockAllLevels)
		{
			Singletone<GameManager>.instance.worldUnlocked = 10;
			Singletone<GameManager>.instance.levelUnlocked = 10;
		}	
		// Uses the volumeMusic that ReadValues has just loaded, so this line must stay after that
		// call.
		Singletone<GameManager>.instance.gameObject.audio.volume = volumeMusic;
	}
	void OnApplicationQuit()
	{
			System.GC.Collect();
	}
	
	/// <summary>
	/// Every vibration request passes through here, so the user's setting can suppress it.
	/// </summary>
	public void Vibrate()
	{		
		if(vibrate)
		{
			Handheld.Vibrate();
		}
	}
	
	
	public void SetVibration(bool _vibrate)
	{
		vibrate = _vibrate;
	}
	public bool GetVibration()
	{
		return vibrate;
	}
	/// <summary>
	/// Changes only the in-memory value; SaveVibrateOption must run for the change to persist.
	/// </summary>
	public void ChangeVibration()
	{
		SetVibration(!vibrate);
	}
	
	//En caso de que tuvieran que guardarse datos de forma directa sin pasar por el GameManager
	public void WriteValues()
	{
		// Writes exactly the keys that ReadValues reads back.
		SaveVibrateOption();
		SaveMusicVolume();
		SaveFXVolume();
		SaveControlType();
	}
	public void SaveVibrateOption()
	{
		// Stored as text: "" + vibrate gives "True" or "False", which ReadValues compares against
		// "True" exactly.
		PlayerPrefs.SetString("Vibracion","" + vibrate);
	}
	public void SaveMusicVolume()
	{
		// These key strings must match those in ReadValues letter for letter, or saved values are
		// never found.
		PlayerPrefs.SetFloat("Volumen General",volumeMusic);
	}
	public void SaveFXVolume()
	{
		PlayerPrefs.SetFloat("Volumen FX",volumeFX);
	}
	public void SaveControlType()
	{
		// Writes 0 to 3 in declared enum order; anything not PC, Acelerometer or Joystick falls to
		// the else and is saved as 3.
		if(userInputChoice ==  InputTypes.PC)
		{
			PlayerPrefs.SetInt("Tipo Control",0);
		}
		else if(userInputChoice ==  InputTypes.Acelerometer)
		{
			PlayerPrefs.SetInt("Tipo Control",1);
		}
		else if(userInputChoice ==  InputTypes.Joystick)
		{
			PlayerPrefs.SetInt("Tipo Control",2);
		}
		else
		{
			PlayerPrefs.SetInt("Tipo Control",3);
		}
		// Sensitivities are saved with the control type, so a sensitivity change alone still needs
		// SaveControlType to persist.
		PlayerPrefs.SetFloat("acelerometerSensivity",acelerometerSensivity);
		PlayerPrefs.SetFloat("wheelSensivity",wheelSensivity);
	}
	
	public void ReadValues()
	{
		//Vibration
		string vibrationText = PlayerPrefs.GetString("Vibracion","True");
		// The match is case-sensitive: anything but "True", including "False" or "true", turns
		// vibration off.
		if(vibrationText=="True")
		{
			vibrate = true;
		}
		else
		{
			vibrate = false;
		}
		
		//Music Volume
		volumeMusic = PlayerPrefs.GetFloat("Volumen General",1.0f);
		// Both volumes default to 1.0 when their key is missing.
		volumeFX = PlayerPrefs.GetFloat("Volumen FX",1.0f);
		
		//Control Type
		int controlType = PlayerPrefs.GetInt("Tipo Control",3);
		// A missing key yields 3, which is SideButtons. A stored value outside 0 to 3, such as 7,
		// matches no branch and leaves userInputChoice unchanged. PC is tested on its own, but for
		// 0 none of the later branches match either, so the result is the same.
		if(controlType ==  (int)InputTypes.PC)
		{
			userInputChoice = InputTypes.PC;
		}
		if(controlType ==  (int)InputTypes.Acelerometer)
		{
			userInputChoice = InputTypes.Acelerometer;
		}
		else if(controlType ==  (int)InputTypes.Joystick)
		{
			userInputChoice = InputTypes.Joystick;
		}
		else if(controlType ==  (int)InputTypes.SideButtons)
		{
			userInputChoice = InputTypes.SideButtons;
		}
		// The default of 2.5 differs from the field's 4.0, so with no saved key the accelerometer
		// sensitivity becomes 2.5 once ReadValues runs.
		acelerometerSensivity = PlayerPrefs.GetFloat("acelerometerSensivity",2.5f);
		wheelSensivity = PlayerPrefs.GetFloat("wheelSensivity",1.0f);
	}
}
