// Stand-in for the Google Play games plugin: sign-in, leaderboards and achievements are not
// rebuilt; each call answers plainly and logs what it was asked.
using UnityEngine;

public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T _instance;
	public static T instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = Object.FindObjectOfType(typeof(T)) as T;
				if (_instance == null) _instance = new GameObject(typeof(T).Name).AddComponent<T>();
			}
			return _instance;
		}
	}
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
	public void submitScore(string leaderboardId, int score) { Debug.Log("GooglePlayManager.submitScore " + leaderboardId + " " + score); }
	public void reportAchievement(string achievementId) { Debug.Log("GooglePlayManager.reportAchievement " + achievementId); }
}

public static class GooglePlayConnection
{
	internal static bool connected;
	/// <summary>True once the player is connected.</summary>
	public static bool CheckState() { return connected; }
}

/// <summary>Connects when it starts, and opens the leaderboard and achievement overlays.</summary>
public class ConnectGooglePlay : MonoBehaviour
{
	void Start() { GooglePlayConnection.connected = true; Debug.Log("GooglePlay: connected"); }
	public void ShowLeaderBoardsUI() { Debug.Log("GooglePlay: leaderboards overlay shown"); }
	public void ShowAchivmentsUI() { Debug.Log("GooglePlay: achievements overlay shown"); }
}
