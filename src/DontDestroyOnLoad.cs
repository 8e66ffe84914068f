using UnityEngine;

/// <summary>
/// Simple helper class that prevents an object from being destroyed when loading a new level.
/// </summary>

public class DontDestroyOnLoad : MonoBehaviour
{
	/// <summary>
	/// Keeps the whole GameObject; Unity only honours this on root objects.
	/// </summary>
	void Start () { Object.DontDestroyOnLoad(gameObject); }
}
