// The scenes, built in code as the Unity player would load them from the build: only the objects,
// components, names, tags, layers and inspector values that the scripts look up.
using UnityEngine;

public static partial class Scenes
{
	public static readonly string[] WorldNames = { "Desert", "North Pole", "Apocalypse", "Dark Forest" };

	public static void RegisterAll()
	{
		Engine.RegisterScene(0, Splash);
		Engine.RegisterScene(1, MainMenu);
		Engine.RegisterScene(2, SelectWorld);
		Engine.RegisterScene(3, SelectLevel);
		Engine.RegisterScene(4, Settings);
		Engine.RegisterScene(5, Shop);
		for (int i = 6; i <= 21; i++) Engine.RegisterScene(i, Race);
	}

	static GameObject Make(string name, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		return go;
	}

	static T Add<T>(string name, Transform parent = null) where T : Component { return Make(name, parent).AddComponent<T>(); }

	static UILabel Label(string name, string text, Transform parent = null, bool shown = true)
	{
		UILabel label = Add<UILabel>(name, parent);
		label.text = text;
		label.enabled = shown;
		return label;
	}

	static UISprite Sprite(string name, string spriteName, Transform parent = null)
	{
		UISprite sprite = Add<UISprite>(name, parent);
		sprite.spriteName = spriteName;
		return sprite;
	}

	/// <summary>The back button on screen, and the Android back key, both to the same scene.</summary>
	static void Back(GameManager.Scenes scene)
	{
		Add<BackButton>("BackButton").sceneToGo = scene;
		Add<AndroidBack>("AndroidBack").sceneToGo = scene;
	}

	static void Forward(string name, GameManager.Scenes scene) { Add<ForwardButton>(name).sceneToGo = scene; }

	/// <summary>A share button with its hidden "posted" panel, which a close button hides again.</summary>
	static GameObject PostPanel(string name)
	{
		GameObject panel = Make(name);
		Label("LabelPosted", "Posted!", panel.transform);
		Add<BotonClosePopup>("ButtonClose", panel.transform);
		panel.SetActive(false);
		return panel;
	}

	/// <summary>Scene 1: the main menu.</summary>
	static void MainMenu()
	{
		Forward("ButtonPlay", GameManager.Scenes.SelectWorld);
		Forward("ButtonSettings", GameManager.Scenes.Settings);
		Forward("ButtonShop", GameManager.Scenes.Shop);
		Forward("ButtonLeaderBoards", GameManager.Scenes.LeaderBoards);
		Forward("ButtonAchievements", GameManager.Scenes.Achievements);
		Forward("ButtonMoreGames", GameManager.Scenes.MoreGames);
		Add<BotonFacebook>("BotonFacebook").onPostPanel = PostPanel("FacebookPostPanel");
		Add<BotonTwitter>("BotonTwitter").onPostPanel = PostPanel("TwitterPostPanel");
		Add<AndroidBack>("AndroidBack").sceneToGo = GameManager.Scenes.Quit;
	}

	/// <summary>Scene 2: a scroll view of worlds, centred on one, with arrows and a start button.</summary>
	static void SelectWorld()
	{
		Label("LabelWorldName", "");
		Label("LabelMsgLoading", "Loading...");

		GameObject unit = Make("GridWorldUnit");
		unit.AddComponent<UITexture>();
		unit.AddComponent<GridWorldUnit>();
		Sprite("carSprite", "Car1", unit.transform);
		Sprite("LockedSprite", "Lock", unit.transform);
		Engine.MakePrefab(unit);

		GameObject view = Make("WorldScrollView");
		UIScrollView scroll = view.AddComponent<UIScrollView>();
		view.AddComponent<PopulateWorldGrid>().stagePrefab = unit;
		GameObject grid = Make("WorldGrid", view.transform);
		grid.AddComponent<UIGrid>().cellWidth = 784;
		UICenterOnChild center = grid.AddComponent<UICenterOnChild>();
		// PopulateWorldGrid shifts the grid right by half the row (4 worlds: 1568), which puts the
		// first world at the view's centre.
		grid.transform.localPosition = new Vector3(-1568, 0, 0);

		foreach (BotonDireccionWorld.Direction d in new[] { BotonDireccionWorld.Direction.Left, BotonDireccionWorld.Direction.Right })
		{
			GameObject arrow = Make("Arrow" + d);
			arrow.AddComponent<UISprite>().spriteName = "Arrow";
			BotonDireccionWorld button = arrow.AddComponent<BotonDireccionWorld>();
			button.draggablePanel = scroll;
			button.center = center;
			button.direction = d;
			button.isInitializator = d == BotonDireccionWorld.Direction.Left;
		}
		Add<BotonStartWorldSelect>("BotonStartWorldSelect").center = center;
		Back(GameManager.Scenes.MainMenu);
	}

	/// <summary>Scene 3: the four levels of the selected world.</summary>
	static void SelectLevel()
	{
		Label("LabelMsgLoading", "Loading...", null, false);
		for (int i = 1; i <= 4; i++)
			Sprite("Locked", "Lock", Add<BotonLevel>("ButtonLevel" + i).transform).gameObject.AddComponent<BoxCollider2D>();
		Back(GameManager.Scenes.SelectWorld);
	}

	/// <summary>Scene 4: the volume sliders and the reset button.</summary>
	static void Settings()
	{
		Make("MusicSlider").AddComponent<UISlider>().gameObject.AddComponent<SaveVolumeSlider>().SliderType = SaveVolumeSlider.sliderType.Music;
		Make("FXSlider").AddComponent<UISlider>().gameObject.AddComponent<SaveVolumeSlider>().SliderType = SaveVolumeSlider.sliderType.FX;
		Add<ResetButton>("ResetButton");
		Back(GameManager.Scenes.MainMenu);
	}

	/// <summary>Scene 5: the five upgrades of the selected world's car, and the race button.</summary>
	static void Shop()
	{
		Label("CoinLabel", "");
		string[] titles = { "Motor", "Power", "Suspension", "Wheels", "Four" };
		for (int i = 0; i < 5; i++)
		{
			BotonCarImprove button = Add<BotonCarImprove>("Button" + titles[i]);
			button.ImproveType = (BotonCarImprove.improveType)i;
			Transform t = button.transform;
			Label("LabelTitle", titles[i], t);
			Sprite("Sprite", titles[i], t);
			Label("LabelLevel", "", t);
			Label("LabelPrice", "", t);
			GameObject locked = Sprite("Lock", "Lock", t).gameObject;
			locked.AddComponent<BoxCollider2D>();
			locked.SetActive(false);
		}
		Add<BotonPlayRace>("BotonPlayRace");
		Label("LabelMsgLoading", "Loading...", null, false);
		Back(GameManager.Scenes.SelectLevel);
	}

	/// <summary>Scene 0: the game's settings and save, the social connection, and the logo.</summary>
	static void Splash()
	{
		GameObject gm = Make("GameManager");
		gm.AddComponent<AudioSource>();
		GameManager manager = gm.AddComponent<GameManager>();
		manager.carUpgradePrice = new[] { 100, 200, 400, 800 };
		manager.numWorlds = 4;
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
