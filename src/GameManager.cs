using UnityEngine;

/// <summary>
/// Persistent singleton that holds progress, selection and car upgrades, and reads and writes them
/// through PlayerPrefs. Levels are 1-based and worlds are 0-based.
/// </summary>
public class GameManager : Singletone<GameManager> 
{
	//---------------------------
	// Ajustes de los Coches
	//---------------------------
	[Comment("Ajustes de los Coches", "Ajustes de las mejoras de los coches y su precio para la tienda", "Color.blue", 15)]
	public int Comentario1;
	
	[System.Serializable]
	public class carUpgrades
	{
		//upgrades to each car
		[Range(1,5)] public int motorLevel = 1;
		[Range(1,5)] public int accelLevel = 1;
		[Range(1,5)] public int suspensionLevel = 1;
		[Range(1,5)] public int wheelsLevel = 1;
		[Range(1,5)] public int fourLevel = 1;
	}
	
	//price fo each upgrades
	public int[] carUpgradePrice;
	//car upgrades
	public carUpgrades[] CarUpgrades = new carUpgrades[4];
	
	
	
	//---------------------------
	// Datos de los mundos
	//---------------------------	
	[Comment("Datos de los mundos", "Datos de los mundos usados internamente para construir el menu de seleccion de nivel", "Color.blue", 15)]
	public int Comentario2;
	
	public int numWorlds = 4;//global number of worlds		
	public int levelsPerWorld = 4;//levels per world
	
	[System.Serializable]
	public class levelData 
	{
		public Texture2D levelTexture;
		public string levelName;
	}
	
	public levelData[] LevelData;//datos de cada nivel
	
	//---------------------------
	// Datos del juego del jugador
	//---------------------------	
	[Comment("Gestion de la Partida", "Datos a utiolizar para configurar la partida y datos del usuario a guardar", "Color.blue", 15)]
	public int Comentario3;
	
	//access to save data
	private int bikesUnlocked;
	public int worldUnlocked;	
	public int levelUnlocked;
	
	
	//array for success in races
	public int[] 	raceSuccessChampionship;
	public int[]	raceSuccessChampionshipTime;
	private int[] 	raceSuccess;
	private int[]	raceSuccessTime;

	//---------------------------
	// Datos del juego en curso
	//---------------------------
	[Comment("Datos del juego en curso", "Datos del juego salvados en la ultima partida", "Color.blue", 15)]
	public int Comentario4;
	//Datos del jugador
	public string		playerName;

	//Datos de la sala de entrada
	public string		roomName;
	
	//Datos del mundo en curso
	public int 	worldSelected;
	public int 	levelSelected;

	public bool shopDirectly;

	public float[] currentTime = new float[4];
	public int[] currentMoney = new int [4];
	
	public enum Scenes 
	{	
		Quit,
		MainMenu, 
		SelectWorld,
		SelectLevel,
		Settings,
		Shop,
		LeaderBoards,
		Multiplayer,
		Lobby,
		Game,
		Achievements,
		MoreGames
	}
		
	public enum modeChoosed
	{
		QuickRace,
		Championship
	}
	public modeChoosed gameModeChoosed = modeChoosed.Championship;
	

	private const int baseLevel = 5;
	
	

	
	
	void Awake() 
	{
		//Recuperar el indice del mundo actual y el nivel por el que se va;
		LoadData();				
		
		DontDestroyOnLoad(gameObject);
		
	}
	
	void OnApplicationQuit()
	{
		System.GC.Collect();
	}
	
	
	void OnLevelWasLoaded(int level)
	{
		//asignar la musica del juego dependiendo de la escena
		AudioClip oldClip = audio.clip;
		// Scenes up to baseLevel+1 get menu music. Because the clip restarts only when it changes,
		// moving between menus keeps the music playing.
		audio.clip = level < baseLevel + 1 ? Singletone<Singleton>.instance.musicaMenu : Singletone<Singleton>.instance.musicaIngame[Singletone<GameManager>.instance.GetSelectedWorld()];
		if (oldClip != audio.clip) audio.Play();
				

		switch((Scenes)level)
		{
			case Scenes.Quit:
			case Scenes.MainMenu:
			break;
		
			case Scenes.SelectWorld:
			case Scenes.SelectLevel:			
			case Scenes.Settings:
				if (!audio.isPlaying) audio.Play();
			break;
			
			default:
				if (!audio.isPlaying) audio.Play();
			break;
		}
	}
	
	//-------------------------------
	// SELECCION DE NIVEL POR JUGADOR
	//-------------------------------
	/// <summary>
	/// Seleciona el mundo seleccionado por el jugador.
	/// </summary>
	public void SetSelectedWorld(int _worldSelected) 
	{		
		worldSelected = _worldSelected;
	}
	
	/// <summary>
	/// Devuelve el mundo seleccionado, no tiene porque ser el mundo que pertenece el nivel seleccionado!
	/// </summary>
	public int GetSelectedWorld() 
	{
		return worldSelected;
	}
	
	/// <summary>
	/// Selecciona el nivel con el que se va a jugar
	/// </summary>
	/// <param name='_levelSelected'>
	/// _level selected.
	/// </param>
	public void SetSelectedLevel(int _levelSelected) 
	{		
		levelSelected = _levelSelected;
	}
	
	/// <summary>
	/// Devuelve el numero de nivel seleccionado, no tiene porque ser del mundo seleccionado!!
	/// </summary>
	public int GetSelectedLevel()
	{
		return levelSelected;
	}
	
	/// <summary>
	/// Devuelve el numero de Mundo que tiene que estar desbloqueado para el jugador en la partida actual
	/// </summary>
	public int GetWorld()
	{
		// worldUnlocked counts unlocked worlds starting at 1, so this turns it into a 0-based
		// world index.
		return worldUnlocked-1;
	}
	
	/// <summary>
	/// Devuelve el numreo de nivel mayor desbloqueado en el mundo actualmente desbloqueado para el jugar en la partida actua
	/// </summary>
	public int GetLevel()
	{
		return levelUnlocked;
	}
	
	
	/// <summary>
	/// Usado por aquellas escenas que no gestionan el TrainsitionScript para saber numero de nivel seleccionado que se ha seleccionado
	/// </summary>
	public int GetNumSceneByLevel(int level)
	{
		// Example: world 1, level 2 with 4 levels per world gives scene 1*4+2+5 = 11.
		return worldSelected*levelsPerWorld+level+baseLevel;
	}
		
	/// <summary>
	/// Selecciona el nivel siguiente al seleccionado, si no existe devolvemos el 1, que es el que esta seleccionado.
	/// </summary>
	public int GetNextScene()
	{
		// This moves the selection forward as a side effect. A return of 1 means no playable next
		// scene.
		levelSelected++;
		if(levelSelected>levelsPerWorld)
		{
			levelSelected = 1;
			worldSelected++;
			//control para que no nos salga del mapa
			if (worldSelected>GetWorld()) return 1;//devolver al mismo menu de seleccion de nivel!
		}
		// Only the progress world has locked levels; earlier worlds are open.
		if(worldSelected==GetWorld() && levelSelected>levelUnlocked) return 1;
		return (worldSelected*levelsPerWorld+levelSelected+baseLevel);
	}
	
	//Comprobar si un nivel esta completado por el tiempo
	public bool GetIsLevelComplete(int level)
	{
		if(gameModeChoosed == modeChoosed.Championship) return raceSuccessChampionshipTime[worldSelected*levelsPerWorld + level] == 0 ? false:true;
		return raceSuccessTime[worldSelected*levelsPerWorld + level] == 0 ? false:true;		
	}
	



	/// <summary>
	/// Keeps the best score and time for the played level, submits the time, unlocks and selects
	/// the next level, then saves. The progress index is world*levelsPerWorld+level, so world 2,
	/// level 3 is index 11, and index 0 is unused.
	/// </summary>
	public void LevelComplete(int puntuation, int time)
	{
		Debug.Log("Level Completed");
		
		
		raceSuccessChampionship[worldSelected*levelsPerWorld+levelSelected] = Mathf.Max(raceSuccessChampionship[worldSelected*levelsPerWorld+levelSelected], puntuation);
		// The best time is the lowest; 0 means the level was never finished.
       	raceSuccessChampionshipTime[worldSelected*levelsPerWorld+levelSelected] = raceSuccessChampionshipTime[worldSelected*levelsPerWorld+levelSelected] == 0 ? time : Mathf.Min(raceSuccessChampionshipTime[worldSelected*levelsPerWorld+levelSelected], time);
		
		// This runs before levelSelected advances so the leaderboard matches the level actually
		// played. Multiplying by 1000 sends whole seconds as milliseconds, so 83 s becomes 83000.
		SubmitScoreGooglePlayAndroid(time*1000);
		
		//levelUnlocked desbloquea el nivel en el mundo que estamos
		// It counts the levels open in the progress world only, and replaying an earlier level
		// never lowers it.
		if (worldSelected == GetWorld()) levelUnlocked = Mathf.Max(levelUnlocked, levelSelected+1);
		// Finishing level 4 of 4 gives 5, which clamps back to 4.
		levelUnlocked = Mathf.Clamp(levelUnlocked, 1, levelsPerWorld);
		
		//avanza al nivel siguiente
		levelSelected++;
		levelSelected = Mathf.Clamp(levelSelected, 1, levelsPerWorld);

		//Comprobar si hemos desbloqueado el mundo siguiente
		if (CheckWorldUnlocked()) 
		{			
			ReportAchievement(worldSelected);
			// The world moves forward only on the first unlock. Replaying a finished world leaves
			// the selection on its last level.
			worldSelected++;
			levelSelected = 1;						
		}

		SaveData();
	}
	
	/// <summary>
	/// Returns true only when every level of the selected world has a nonzero championship time and
	/// worldUnlocked actually grows. Example: finishing world 0 sets worldUnlocked to 2, clamped to
	/// numWorlds.
	/// </summary>
	private bool CheckWorldUnlocked()
	{
		bool unlocked = true;
		bool newWorldUnlocked = false;
		//si el nivel completado no es el ultimo, el mundo sigue bloqueado.
		if (levelSelected != levelsPerWorld) return false;
		//cogemos el mundo actual
		//comprobamos si hay algun nivel sin superar
		for(int i = 0; i < levelsPerWorld && unlocked; i++)
		{
			if (raceSuccessChampionshipTime[worldSelected*levelsPerWorld + i+1] == 0) unlocked = false;
		}
		
		//si todos estan superados, desbloqueamos el mundo
		if (unlocked) 
		{
			if(worldUnlocked < Mathf.Min(worldSelected+2, numWorlds))
			{
				worldUnlocked = worldSelected+2;
				worldUnlocked = Mathf.Clamp(worldUnlocked, 1, numWorlds);
				
				//Desbloqueamos el 1 nivel en el mundo desbloqueado
				levelUnlocked = 1;
				
				newWorldUnlocked = true;
			}
		}
		return newWorldUnlocked;
	}	
				
	/// <summary>
	/// Only worlds 0..3 and levels 1..5 map to a leaderboard. Any other pair submits nothing, and
	/// nothing is sent while disconnected.
	/// </summary>
	private void SubmitScoreGooglePlayAndroid (int scoreTime)
	{	
		Debug.Log ("Submitting Score: " + scoreTime + " World: " + worldSelected + " Level: " + levelSelected);
			
		// be sure connection state is ok.
		if (GooglePlayConnection.CheckState())
		{
			switch(worldSelected)
			{
				case 0: //DESIERTO
					switch(levelSelected)
					{
						case 1: GooglePlayManager.instance.submitScore("leaderboard_desert_lvl1", scoreTime); break;
						case 2: GooglePlayManager.instance.submitScore("leaderboard_desert_lvl2", scoreTime); break;
						case 3: GooglePlayManager.instance.submitScore("leaderboard_desert_lvl3", scoreTime); break;
						case 4: GooglePlayManager.instance.submitScore("leaderboard_desert_lvl4", scoreTime); break;
						case 5: GooglePlayManager.instance.submitScore("leaderboard_desert_lvl5", scoreTime); break;
						
						default: break;
					}
					
				break;
				case 1: //POLO NORTE
					switch(levelSelected)
					{
						case 1: GooglePlayManager.instance.submitScore("leaderboard_north_pole_lvl1", scoreTime); break;
						case 2: GooglePlayManager.instance.submitScore("leaderboard_north_pole_lvl2", scoreTime); break;
						case 3: GooglePlayManager.instance.submitScore("leaderboard_north_pole_lvl3", scoreTime); break;
						case 4: GooglePlayManager.instance.submitScore("leaderboard_north_pole_lvl4", scoreTime); break;
						case 5: GooglePlayManager.instance.submitScore("leaderboard_north_pole_lvl5", scoreTime); break;
						
						default: break;
					}
				break;
				case 2: //APOCALIPSIS
					switch(levelSelected)
					{
						case 1: GooglePlayManager.instance.submitScore("leaderboard_appocalypse_lvl1", scoreTime); break;
						case 2: GooglePlayManager.instance.submitScore("leaderboard_appocalypse_lvl2", scoreTime); break;
						case 3: GooglePlayManager.instance.submitScore("leaderboard_appocalypse_lvl3", scoreTime); break;
						case 4: GooglePlayManager.instance.submitScore("leaderboard_appocalypse_lvl4", scoreTime); break;
						case 5: GooglePlayManager.instance.submitScore("leaderboard_appocalypse_lvl5", scoreTime); break;
						
						default: break;
					}
				break;
				case 3: //BOSQUE OSCURO
					switch(levelSelected)
					{
						case 1: GooglePlayManager.instance.submitScore("leaderboard_dark_forest_lvl1", scoreTime); break;
						case 2: GooglePlayManager.instance.submitScore("leaderboard_dark_forest_lvl2", scoreTime); break;
						case 3: GooglePlayManager.instance.submitScore("leaderboard_dark_forest_lvl3", scoreTime); break;
						case 4: GooglePlayManager.instance.submitScore("leaderboard_dark_forest_lvl4", scoreTime); break;
						case 5: GooglePlayManager.instance.submitScore("leaderboard_dark_forest_lvl5", scoreTime); break;
						
						default: break;
					}
				break;				
			
				default: break;
			}
		}
	}
	
	private void SubmitScoreGooglePlayIOS (int scoreTime)
	{	
	}

	private void ReportAchievement(int world)
	{	
		Debug.Log("Reportando logro de desbloqueo a GooglePlay. World: " + (world+1));
		
		switch(world)
		{
			// Logros de completar el mundo
			case 0: GooglePlayManager.instance.reportAchievement("achievement_desert_completed"); break;
			case 1: GooglePlayManager.instance.reportAchievement("achievement_north_pole_completed"); break;
			case 2: GooglePlayManager.instance.reportAchievement("achievement_appocalypse_completed"); break;
			case 3: GooglePlayManager.instance.reportAchievement("achievement_dark_forest_completed"); break;
		
			default: break;
		}
	}		

	
	//---------------------------
	// CARGAR Y SALVAR LOS DATOS DEL JUEGO
	//---------------------------	
	public void LoadData()
	{		
		//guarda el nivel del coche de cada mundo
		for(int index = 0; index < 4; index++)
		{
			currentMoney[index] = PlayerPrefs.GetInt ("currentMoney" + index, 0);
			currentTime[index] = PlayerPrefs.GetFloat ("currentTime" + index, 0);
			CarUpgrades[index].motorLevel = PlayerPrefs.GetInt ("motorLevel" + index, 1);
			CarUpgrades[index].accelLevel = PlayerPrefs.GetInt ("accelLevel" + index, 1);
			CarUpgrades[index].suspensionLevel = PlayerPrefs.GetInt ("suspensionLevel" + index, 1);
			CarUpgrades[index].wheelsLevel = PlayerPrefs.GetInt ("wheelsLevel" + index, 1);
			CarUpgrades[index].fourLevel = PlayerPrefs.GetInt ("fourLevel" + index, 1);
		}

		//Modo de Juego en curso
		int gameModeChooseNum = PlayerPrefs.GetInt("gameModeChoosed", 1);
		if(gameModeChooseNum == 0) gameModeChoosed = modeChoosed.QuickRace;
		if(gameModeChooseNum == 1) gameModeChoosed = modeChoosed.Championship;		

		//Datos del jugador
		worldUnlocked = PlayerPrefs.GetInt ("worldUnlocked", 1);
		//bikes unlocked()
		bikesUnlocked = PlayerPrefs.GetInt("bikesUnlocked", 1);
		//levelUnlocked()
		levelUnlocked = PlayerPrefs.GetInt ("levelUnlocked", 1);

		
		//Datos del mundo seleccionado en la ultima partida
		worldSelected = PlayerPrefs.GetInt ("worldSelected", 0);
		levelSelected = PlayerPrefs.GetInt ("levelSelected", 1);
		Debug.Log("Load levelSelected: " + levelSelected);
		
		//array for success in races
		this.raceSuccess   	               = new int[numWorlds*levelsPerWorld+1];
		this.raceSuccessChampionship       = new int[numWorlds*levelsPerWorld+1];
		this.raceSuccessTime               = new int[numWorlds*levelsPerWorld+1];
		this.raceSuccessChampionshipTime   = new int[numWorlds*levelsPerWorld+1];
		
		//load vector
		for (int i = 1; i <= levelsPerWorld * numWorlds; i++) 
		{
			raceSuccess[i] = PlayerPrefs.GetInt("race_"+i);
     		raceSuccessChampionship[i] = PlayerPrefs.GetInt("raceChampionship_"+i);
        	raceSuccessTime[i] = PlayerPrefs.GetInt("raceTime_"+i);
        	raceSuccessChampionshipTime[i] = PlayerPrefs.GetInt("raceChampionshipTime_"+i);
		}
		
		
		//Reseteo del juego por problemas de GameCenter o PlayerPrefs o .....
		if(worldUnlocked == 0  ||  levelUnlocked == 0)
		{
			ResetSaveData();
		}
	
	}
		
	/// <summary>
	/// Saves only the selected world, so worldSelected must be 0..3 to match the four money and
	/// time slots.
	/// </summary>
	public void SaveMoneyTime()
	{
		int world = GetSelectedWorld();
		PlayerPrefs.SetInt("currentMoney" + world, currentMoney[world]);
		PlayerPrefs.SetFloat("currentTime" + world, currentTime[world]);
	}
	public void SaveSelectedLevel()
	{
		PlayerPrefs.SetInt ("worldSelected", worldSelected);				
		PlayerPrefs.SetInt ("levelSelected", levelSelected);
		Debug.Log("Save levelSelected: " + levelSelected);
	}
	/// <summary>
	/// Upgrades, money and time are written only for the selected world. The other worlds keep
	/// whatever was stored earlier.
	/// </summary>
	public void SaveData()
	{
		//salvar mundo desbloqueado en este momento
		SaveMoneyTime();
		
		//guarda el nivel de los coches en cada mundo
		int world = GetSelectedWorld();
		PlayerPrefs.SetInt ("motorLevel" + world, CarUpgrades[world].motorLevel);
		PlayerPrefs.SetInt ("accelLevel" + world, CarUpgrades[world].accelLevel);
		PlayerPrefs.SetInt ("suspensionLevel" + world, CarUpgrades[world].suspensionLevel);
		PlayerPrefs.SetInt ("wheelsLevel" + world, CarUpgrades[world].wheelsLevel);
		PlayerPrefs.SetInt ("fourLevel" + world, CarUpgrades[world].fourLevel);
		
		//Datos del modo de juego seleccionado
		if(gameModeChoosed == modeChoosed.QuickRace) PlayerPrefs.SetInt("gameModeChoosed",0);
		if(gameModeChoosed == modeChoosed.Championship) PlayerPrefs.SetInt("gameModeChoosed",1);	
		
		//Datos del jugador
		PlayerPrefs.SetInt ("worldUnlocked", worldUnlocked);
		PlayerPrefs.SetInt ("bikesUnlocked", bikesUnlocked);
		PlayerPrefs.SetInt ("levelUnlocked", levelUnlocked);

		//Datos del nivel seleccionado
		SaveSelectedLevel();

		//Salvamos los datos de nivel completado en PlayerPrefs
		for (int i = 1; i <= levelsPerWorld * numWorlds; i++)
		{
			PlayerPrefs.SetInt("race_"+i, raceSuccess[i]);
			PlayerPrefs.SetInt("raceChampionship_"+i, raceSuccessChampionship[i]);
			PlayerPrefs.SetInt("raceTime_"+i, raceSuccessTime[i]);
			PlayerPrefs.SetInt("raceChampionshipTime_"+i, raceSuccessChampionshipTime[i]);
		}
	}	
		
	public void ResetSaveData()
	{
		//Reset los mejores tiempos de todos las carreras
		for(int index = 0; index < 4; index++)
		{
			currentTime[index] = 0;
			currentMoney[index] = 0;
			CarUpgrades[index].motorLevel = 1;
			CarUpgrades[index].accelLevel = 1;
			CarUpgrades[index].suspensionLevel = 1;
			CarUpgrades[index].wheelsLevel = 1;
			CarUpgrades[index].fourLevel = 1;
			// SaveData writes only the selected world, so every world's keys are reset here.
			PlayerPrefs.SetInt("currentMoney" + index, 0);
			PlayerPrefs.SetFloat("currentTime" + index, 0);
			PlayerPrefs.SetInt("motorLevel" + index, 1);
			PlayerPrefs.SetInt("accelLevel" + index, 1);
			PlayerPrefs.SetInt("suspensionLevel" + index, 1);
			PlayerPrefs.SetInt("wheelsLevel" + index, 1);
			PlayerPrefs.SetInt("fourLevel" + index, 1);
		}
		//Modo de Juego en curso
		gameModeChoosed = modeChoosed.Championship;
		
		//Datos del jugador
		worldUnlocked = 1;
		bikesUnlocked = 1;
		levelUnlocked = 1;

		
		//Datos del mundo seleccionado en la ultima partida
		worldSelected = 0;
		levelSelected = 1;

		
		//Salvamos los datos en PlayerPrefs		
		for (int i = 1; i <= levelsPerWorld * numWorlds; i++)
		{
			PlayerPrefs.SetInt("race_"+i, 0);
			PlayerPrefs.SetInt("raceTournament_"+i, 0);
			PlayerPrefs.SetInt("raceTime_"+i, 0);
			PlayerPrefs.SetInt("raceTournamentTime_"+i, 0);
			PlayerPrefs.SetInt("raceStars_"+i, 0);
			PlayerPrefs.SetInt("raceChampionshipStars_"+i, 0);
			
			
			raceSuccess[i] = 0;
			raceSuccessChampionship[i] = 0;
			raceSuccessTime[i] = 0;
			raceSuccessChampionshipTime[i] = 0;

		}
		
		// Writes the zeroed arrays and defaults over every key that LoadData reads.
		SaveData();
		
	}

	//---------------------------
	// FUNCIONES AUXILIARES 
	//---------------------------		
	
	public string GetRoomName ()
	{
		return roomName;
	}
	
	public void SetRoomName (string name)
	{
		roomName = name;
	}
}
