// The scenes, built in code as the Unity player would load them from the build: only the objects,
// components, names, tags, layers and inspector values that the scripts look up.
using UnityEngine;

public static partial class Scenes
{
	public static readonly string[] WorldNames = { "Desert", "North Pole", "Apocalypse", "Dark Forest" };

	public static void RegisterAll()
	{
		Engine.RegisterScene(0, Splash);
		for (int i = 1; i <= 21; i++) Engine.RegisterScene(i, () => { });
	}

	static GameObject Make(string name, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		return go;
	}

	/// <summary>Scene 0: the game's settings and save, the social connection, and the logo.</summary>
	static void Splash()
	{
		GameObject gm = Make("GameManager");
		gm.AddComponent<AudioSource>();
		GameManager manager = gm.AddComponent<GameManager>();
		manager.carUpgradePrice = new[] { 100, 200, 400, 800 };
		manager.numWorlds = 4;
		manager.levelsPerWorld = 4;
		manager.LevelData = new GameManager.levelData[4];
		for (int i = 0; i < 4; i++)
			manager.LevelData[i] = new GameManager.levelData { levelName = WorldNames[i], levelTexture = new Texture2D(1, 1) { name = "World" + (i + 1) } };

		Singleton settings = Make("Singleton").AddComponent<Singleton>();
		settings.musicaMenu = new AudioClip { name = "MenuMusic" };
		for (int i = 0; i < 4; i++) settings.musicaIngame[i] = new AudioClip { name = "RaceMusic" + (i + 1) };

		GameObject play = Make("ConnectGooglePlay");
		play.AddComponent<ConnectGooglePlay>();
		play.AddComponent<DontDestroyOnLoad>();

		Make("Logo").AddComponent<logoMitato>()._timeStamp = 3f;
	}
}
