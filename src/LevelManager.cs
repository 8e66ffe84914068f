using UnityEngine;
using System.Collections;

/// <summary>
/// Per-race state: speed, money, gas and time mirrored from the car each frame, plus the
/// end-of-race sequence.
/// </summary>
public class LevelManager : Singletone<LevelManager>
{
	public float currentSpeed;
	public int currentMoney;
	public float currentGas = 100f;
	public int crashCount = 1;
	public bool infiniteGas;
	public float currentTime;
	
	private Move2Dv2 carController;
	private RaceTotalTimeCounter timeCounter;
	
	//SpawnPoint
	public GameObject spawnPoint;
	public GameObject endCheckpoint;
	
	//Paneles del HUD
	private GameObject panelHUD;
	private GameObject panelPause;
	private GameObject panelEndGame;
	
	private bool levelComplete = false;
	
	
	/// <summary>
	/// SetCar must run before this, because the car is moved to the spawn point here. The scene
	/// also needs "TimeCounter", "UI Root/Camera" with its three panels, and objects tagged
	/// EndPoint and SpawnPoint.
	/// </summary>
	void Start()
	{		
		timeCounter = GameObject.Find("TimeCounter").GetComponent<RaceTotalTimeCounter>();
		
		endCheckpoint = GameObject.FindGameObjectWithTag("EndPoint");		
		spawnPoint = GameObject.FindGameObjectWithTag("SpawnPoint");
		//Inicializamos el contador de tiempo y dinero a cero
		this.currentTime = 0.0f;
		this.currentMoney = 0;
		crashCount = 1;		
		
		//set to the startPoint
		carController.transform.position = GetRespawnPosition();

		Transform cameraGUI = GameObject.Find("UI Root").transform.FindChild("Camera");
		SetPanelPause(cameraGUI.FindChild("PanelPause").gameObject);
		SetPanelHUD(cameraGUI.FindChild("PanelControls").gameObject);
		SetPanelEndGame(cameraGUI.FindChild("PanelEndGame").gameObject);
		
		Debug.Log("World Selected: " + Singletone<GameManager>.instance.GetSelectedWorld() + " - Level Selected:" + Singletone<GameManager>.instance.GetSelectedLevel());
	}
	
	void Update()
	{
		this.currentSpeed = this.carController.GetCurrentSpeed();
		this.currentMoney = this.carController.money;		
		currentGas = carController.gas;
		
		this.currentTime = timeCounter.GetTotalTimePlayed();
				
		// Requiring the car to still be controllable stops EndGame from firing on every frame once
		// the gas is gone.
		if (currentGas <= 0.00f && GetCar().IsCarControlable())
		{
			EndGame(true);
		}
	}
	
	/// <summary>
	/// The end point's trigger: the car reaching it while still controllable wins the race.
	/// </summary>
	void OnTriggerEnter2D (Collider2D other)
	{
		if(other.transform.root.tag == "Car" && GetCar().IsCarControlable())
		{
			EndGame();
		}
	}
	
	public string GetCurrentTime()
	{
		return timeCounter.GetFormattedTotalTimePlayed();
	}
	
	public Move2Dv2 GetCar()
	{
		return carController;
	}
	
	public void SetCar(Move2Dv2 _car)
	{
		carController = _car;
	}
	
	public bool IsLevelComplete()
	{
		return levelComplete;
	}

	
	//-----------------------
	// MANEJO DE LA ESCENA
	//-----------------------	
	
	public void EndGame(bool lose = false)
	{					
		GetCar().DeactivateCar(lose);
		GetCar().StopCar(2f);
		StartCoroutine("StartEndGame", lose);
		
	}
	
	
	/// <summary>
	/// Race money is added to the world total, but race time replaces it. Both are saved before any
	/// delay, so a lost race still keeps its money.
	/// </summary>
	IEnumerator StartEndGame(bool lose = false)
	{
		//detener el contador de tiempo
		timeCounter.StopTimer();

		//comprobamos si se ha ganado o se ha perdido
		levelComplete = (!lose);
		
		//Guardamos los datos globales del todo piloto
		int world = Singletone<GameManager>.instance.GetSelectedWorld();
		Singletone<GameManager>.instance.currentMoney[world] += currentMoney;
		Singletone<GameManager>.instance.currentTime[world] = currentTime;
		Singletone<GameManager>.instance.SaveMoneyTime();
		
		//desactivar paneles de control
		GetPanelHUD().SetActive(false);
		GetPanelPause().SetActive(false);
		
		// The end panel appears after 3 s and the ad 0.75 s after that. Progress is recorded 0.5 s
		// after the panel appears, and only on a win.
		yield return new WaitForSeconds(3f);
		GetPanelEndGame().SetActive(true);
		
		//Mostramos la publi con un retraso de 0.75 segundos para que de tiempo a que aparezca los botones
		Invoke("ShowPubli", 0.75f);
		
		yield return new WaitForSeconds(0.5f);
		
		//asignamos las estrellas del nivel completado si no se ha perdido, y salvamos los datos
		if(!lose)
		{
			// The cast truncates the time, so 83.9 s counts as 83.
			Singletone<GameManager>.instance.LevelComplete(this.currentMoney, (int) this.currentTime);
		}
	}
		
	//Respawn Position Functions
	public Vector3 GetRespawnPosition()
	{
		return spawnPoint.transform.position;
	}
	
	//Manejo de las publicidades
	public void ShowPubli()
	{
		Singletone<PubliMngr_Neatplug>.instance.ShowInterstitialPubli();
	}
	
	//Manejo de los paneles del nivel
	public void SetPanelHUD(GameObject _panelHUD)
	{
		panelHUD = _panelHUD;
	}
	public GameObject GetPanelHUD()
	{
		return panelHUD;
	}
	
	public void SetPanelPause(GameObject _panelPause)
	{
		panelPause = _panelPause;
	}
	public GameObject GetPanelPause()
	{
		return panelPause;
	}
	
	public void SetPanelEndGame(GameObject _panelEndGame)
	{
		panelEndGame = _panelEndGame;
	}		
	public GameObject GetPanelEndGame()
	{
		return panelEndGame;
	}
}
