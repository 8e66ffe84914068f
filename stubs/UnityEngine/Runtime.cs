// Stand-in for Unity's runtime services: Time, Input, Application, PlayerPrefs (kept in a file),
// Debug (to standard output), Screen, Handheld and Resources.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float fixedDeltaTime { get { return Engine.FrameStep; } }
		public static float timeScale = 1f;
		public static int frameCount { get; private set; }
		internal static void BeginFrame(float step) { deltaTime = step * timeScale; time += deltaTime; frameCount++; }
		internal static void Reset() { time = 0; deltaTime = 0; timeScale = 1f; frameCount = 0; }
	}

	public enum KeyCode { None, Escape, Space, R }

	/// <summary>Input as the host sets it: keys, buttons, axes and the accelerometer.</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		static readonly HashSet<string> buttons = new HashSet<string>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 acceleration { get; set; }

		public static bool GetKey(KeyCode key) { return held.Contains(key) || down.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetButton(string name) { return buttons.Contains(name); }
		public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0f; }

		public static void PressKey(KeyCode key) { down.Add(key); }
		public static void SetKey(KeyCode key, bool isHeld) { if (isHeld) held.Add(key); else held.Remove(key); }
		public static void SetButton(string name, bool isHeld) { if (isHeld) buttons.Add(name); else buttons.Remove(name); }
		public static void SetAxis(string name, float value) { axes[name] = value; }
		internal static void EndFrame() { down.Clear(); }
		internal static void Reset() { held.Clear(); down.Clear(); buttons.Clear(); axes.Clear(); acceleration = Vector3.zero; }
	}

	public static class Application
	{
		public static bool isPlaying = true;
		public static int loadedLevel { get; internal set; }
		public static int targetFrameRate;
		public static string dataPath { get { return AppContext.BaseDirectory; } }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(int index) { Engine.RequestLoad(index); }
		public static void Quit()
		{
			Debug.Log("Application.Quit");
			foreach (GameObject go in Engine.SceneObjects())
				foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) Engine.Call(mb, "OnApplicationQuit");
			Engine.QuitRequested = true;
		}
		/// <summary>
		/// Only writes the address to the log, unlike Unity, which opens it in the system browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
	}

	/// <summary>Kept in a text file whose path is a setting (FilePath), written on every change.</summary>
	public static class PlayerPrefs
	{
		static string path;
		static Dictionary<string, object> values = new Dictionary<string, object>();

		public static string FilePath
		{
			get { return path; }
			set { path = value; Load(); }
		}

		static void Load()
		{
			values = new Dictionary<string, object>();
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				values[p[1]] = p[0] == "i" ? int.Parse(p[2], CultureInfo.InvariantCulture)
					: p[0] == "f" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
			}
		}

		static void Save()
		{
			if (path == null) return;
			File.WriteAllLines(path, values.Select(kv => (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + kv.Key + "\t"
				+ Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
		}

		static T Get<T>(string key, T defaultValue) { return values.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }
		static void Set(string key, object value) { values[key] = value; Save(); }

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static void DeleteAll() { values.Clear(); Save(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 here, while Unity reports the real screen or window size.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	/// <summary>
	/// Only logs a line, unlike Unity, which vibrates the device.
	/// </summary>
	public static class Handheld { public static void Vibrate() { Debug.Log("Handheld.Vibrate"); } }

	/// <summary>Loads from the Resources folder beside the program; missing art is a blank placeholder.</summary>
	public static class Resources
	{
		public static Object Load(string path, Type type)
		{
			string dir = Path.Combine(Application.dataPath, "Resources");
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, path + ".*").FirstOrDefault() : null;
			if (file == null) return null;
			if (type == typeof(Material))
			{
				string shader = File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l.StartsWith("shader:")).Select(l => l.Substring(7).Trim()).FirstOrDefault();
				return new Material(Shader.Find(shader ?? "Diffuse")) { name = path };
			}
			// Every type but Material gives null here, while Unity's Resources.Load returns assets
			// of any type.
			return null;
		}
	}
}
