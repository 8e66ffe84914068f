using System.Collections;
using UnityEngine;

[AddComponentMenu("Utilities/FPSHUDNGUI")]
public class FPSHUDNGUI : MonoBehaviour
{
	private UILabel	labelNGUI;

	// Public
	public bool		updateColor	=	true; // Uncheck to keep the color constant
	public float	frequency	=	0.5f; // The update frequency of the fps
	public int		nbDecimal	=	1; // How many decimal do you want to display
	
	// Private memeber data
	private float	accum		=	0.0f;
	private int		frames		=	0;
	private Color	color		=	Color.white;
	private string	sFPS		=	string.Empty;

	// Use this for initialization
	private IEnumerator Start()
	{
		this.labelNGUI = GetComponent<UILabel>();
		
		if (!this.labelNGUI)
		{
			Debug.LogError("El Script FPSHUD no tiene asignado ningun label para mostrar los FPS, el GameObject serÃ¡ desactivado");
			this.gameObject.SetActive(false);
		}
		this.accum = 0.0f;
		// Starts at 1 so the first pass divides by 1, not by zero.
		this.frames = 1;
		while (Application.isPlaying)
		{
			float fps = this.accum / this.frames;
			this.sFPS = fps.ToString("f" + Mathf.Clamp(this.nbDecimal, 0, 10));

			if (updateColor)
				this.color = fps >= 30 ? Color.green : ((fps > 10) ? Color.yellow : Color.red);

			this.accum = 0.0f;
			this.frames = 0;
			// WaitForSeconds follows timeScale, so the real interval stretches when the game is
			// slowed.
			yield return new WaitForSeconds(this.frequency);
		}
	}

	// Update is called once per frame
	private void Update()
	{
		// Adds this frame's fps, e.g. timeScale 1 and 0.02 s adds 50; the coroutine averages and
		// resets.
		this.accum += Time.timeScale / Time.deltaTime;
		++this.frames;
		labelNGUI.text = sFPS + " FPS";
		labelNGUI.color = this.color;
	}
}
