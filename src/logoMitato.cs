/*
 * Counts down _timeStamp, then loads scene 1 and plays the GameManager object's audio.
 */
using UnityEngine;

public class logoMitato : MonoBehaviour 
{
	public float _timeStamp;
	void Update () 
	{
		_timeStamp -= Time.deltaTime;
		if(_timeStamp <= 0f)
		{
			Application.LoadLevel(1);
			GameObject.Find("GameManager").GetComponent<AudioSource>().Play();
		}
	}
}
