using UnityEngine;

/// <summary>
/// Counts the race time from the scene's start in game time, so a pause holds it, until
/// StopTimer.
/// </summary>
public class RaceTotalTimeCounter : MonoBehaviour {
	private float totalTime = 0f;
	private bool isCounting = true;

	void Update () {
		if(isCounting) {
			totalTime += Time.deltaTime;
		}
	}

	public float GetTotalTimePlayed() {
		return totalTime;
	}

	/// <summary>
	/// Minutes and seconds as the end panel shows them, so 125.7 gives "02:05".
	/// </summary>
	public string GetFormattedTotalTimePlayed() {
		int minuts = (int)(totalTime/60);
		int seconds = ((int)totalTime)%60;
		return string.Format("{0:00}:{1:00}", minuts, seconds);
	}

	public void StopTimer() {
		isCounting = false;
	}
}
