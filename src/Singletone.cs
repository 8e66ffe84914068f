/*
 * Lazily resolves one shared T, first from the scene and otherwise by creating a new GameObject
 * named after the type.
 */
using UnityEngine;

public abstract class Singletone<T> : MonoBehaviour where T : MonoBehaviour 
{
	private static T _instance;
	
    public static T instance 
	{
		get 
		{
			if (_instance == null) 
			{
				_instance = FindObjectOfType(typeof(T)) as T;
				if (_instance == null) 
				{
					_instance = new GameObject().AddComponent<T>();
					_instance.gameObject.name = _instance.GetType().Name;
				}
			}
			return _instance;
		}
	}
	
	public static bool IsDestroyed
	{
		// Unity's overloaded null check also reports true after the cached object is destroyed,
		// and this getter never creates one.
		get { return (_instance == null); }
	}
}
