/*
 * Reads driving input every frame from one of four schemes: keyboard, accelerometer, on-screen
 * wheel or side buttons. Start picks the scheme from the shared Singleton settings, or forces
 * keyboard when testing, and shows only that scheme's UI object. Update then writes steering,
 * throttle, brake and fire values, which other code reads through the getters.
 */
using UnityEngine;

public class NGUI_SelectInput : MonoBehaviour
{
	//---------------------------
	// PROPIEDADES DE LOS BOTONES
	//---------------------------
	[Comment("Opciones del Generales", "Propiedades del control tactil", "Color.magenta", 5)]
	public int Comment0;
	
	
	/// <summary>
	/// Start casts an integer setting to this enum, so the order counts: 0 PC, 1 Acelerometer, 2
	/// Joystick, 3 SideButtons.
	/// </summary>
	public enum InputTypes { PC, Acelerometer, Joystick, SideButtons };
	public InputTypes UserInput;
	
	[Comment("Opciones del Acelerometro", "Propiedades de los botones usando el acelerometro", "Color.magenta", 5)]
	public int Comment1;
	
	public GameObject Acel_Object;
	public NGUI_Button FireButton;
	public NGUI_Button BrakeButton;
	
	
	[Comment("Opciones del Volante", "Propiedades de los botones usando el volante", "Color.magenta", 5)]
	public int Comment2;
	
	public GameObject Joystick_Object;
	public NGUI_Button FireButton1;
	public NGUI_Button BrakeButton1;
	
	[Comment("Opciones de los botones laterales", "Propiedades de los botones usando los botones laterales", "Color.magenta", 5)]
	public int Comment3;
	
	public GameObject SideButtons_Object;
	public NGUI_Button FireButton2;
	public NGUI_Button BrakeButton2;
	
	private float horizontalAxis;
	private float horizontalAxisAux;
	private float verticalAxis;
	private float brake;
	private float fire;
	
	[HideInInspector]
	public float keyboardDeadZone = 0.1f;
	/// <summary>
	/// Compared after the tilt is scaled by accelSensitivity, so it is measured in the scaled
	/// units, not raw tilt.
	/// </summary>
	public float accelDeadZone = 0.001f;
	public float accelSensitivity = 4f;
	public float joystickSensitivity = 2f;
	public float joystickResponse = 3f;
	[Label("Button Ratio", "Velocidad de actualizacion del valor del boton al pulsarlo. Se usa porque internamente se hace una interpolacion en vez de asignar valores 1/-1 directamente al pulsar el boton.", "Color.blue", true)]
	public float buttonRatio = 4f;
	
	
	public float GetHorizontal() { return horizontalAxis; }
	public float GetVertical() { return verticalAxis; }
	public float GetBrake() { return brake; }
	public float GetFire() { return fire; }


	void Start ()
	{
		// With no Singleton instance, the UserInput and sensitivities set in the inspector are
		// kept.
		if(Singletone<Singleton>.instance != null) {
			if(Singletone<Singleton>.instance.isTesting) {
				UserInput = InputTypes.PC;
			} else {
				UserInput = (InputTypes) Singletone<Singleton>.instance.userInputChoice;
				accelSensitivity = Singletone<Singleton>.instance.acelerometerSensivity;
				joystickSensitivity = Singletone<Singleton>.instance.wheelSensivity;
			}
		}
		
		// Each case enables only its own control object; PC hides all three, because the keyboard
		// needs no on-screen controls.
		switch (UserInput) 
		{
			case InputTypes.PC:
				Acel_Object.SetActive(false);
				SideButtons_Object.SetActive(false);				
				Joystick_Object.SetActive(false);
				break;
				
			case InputTypes.Acelerometer:
				Acel_Object.SetActive(true);
				SideButtons_Object.SetActive(false);				
				Joystick_Object.SetActive(false);
				break;			

			case InputTypes.Joystick:
				Acel_Object.SetActive(false);
				SideButtons_Object.SetActive(false);				
				Joystick_Object.SetActive(true);
				break;
			
			case InputTypes.SideButtons:
				Acel_Object.SetActive(false);
				SideButtons_Object.SetActive(true);				
				Joystick_Object.SetActive(false);
				break;			

		}	
	}


	void Update ()
	{
		switch (UserInput) 
		{

			case InputTypes.PC:
				// Throttle is always full unless brake is held, which drops it to zero in every
				// scheme.
				verticalAxis = 1f;
				horizontalAxis = Input.GetAxis ("Horizontal") ;
				brake = Input.GetButton ("Jump") ? 1 : 0;
				fire = Input.GetButton ("Fire1") ? 1 : 0;

				if (brake == 1)
					verticalAxis = 0f;
				break;

			case InputTypes.Acelerometer:
				verticalAxis = 1f;
				// The normalized tilt is multiplied before clamping. With sensitivity 4, an x of
				// 0.25 already gives 1.0, and anything beyond that is clamped to 1.
				Vector3 accelN = Input.acceleration.normalized * accelSensitivity;
				horizontalAxis = (accelN.x > accelDeadZone || accelN.x < -accelDeadZone) ? accelN.x : 0 ; 
				horizontalAxis = Mathf.Clamp(horizontalAxis, -1f, 1f);
				fire = FireButton.isBeingPressed ? 1 : 0;	
				brake = BrakeButton.isBeingPressed ? 1 : 0;					
				if (brake == 1)
					verticalAxis = 0f;
				break;
				
			case InputTypes.Joystick:
				verticalAxis = 1f;
				// Eases toward horizontalAxisAux by a fraction of the remaining gap each frame. At
				// response 3 and 0.02 s per frame, that fraction is 0.06.
				horizontalAxis = Mathf.Lerp(horizontalAxis, horizontalAxisAux, joystickResponse * Time.deltaTime);
				fire = FireButton1.isBeingPressed ? 1 : 0;
				brake = BrakeButton1.isBeingPressed ? 1 : 0;
				if (brake == 1)
					verticalAxis = 0f;
				break;				
			
			case InputTypes.SideButtons:
				verticalAxis = 1f;
				brake = BrakeButton2.isBeingPressed ? 1 : 0;
				if (brake == 1)
					verticalAxis = 0f;
				
				horizontalAxis = Mathf.Lerp(horizontalAxis, horizontalAxisAux, buttonRatio * Time.deltaTime);
				// Lerp only approaches its target and never reaches it. So once the value is
				// within 0.1 of full, for example 0.92, it snaps to ±1, but only while the target
				// is nonzero.
				if (horizontalAxisAux != 0 && 1 - Mathf.Abs(horizontalAxis) < 0.1f)
					horizontalAxis = (horizontalAxis < 0) ? -1 : 1;
				
				fire = FireButton2.isBeingPressed ? 1 : 0;
				break;			
		}		
	}
}
