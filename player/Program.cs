// The start: plays the Unity player's part. Registers the scenes, loads scene 0, then reads one
// command a line from standard input and runs frames of 0.02 s of game time.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		PlayerPrefs.FilePath = Environment.GetEnvironmentVariable("GAME_PREFS") ?? "playerprefs.txt";
		Scenes.RegisterAll();
		Engine.LoadLevelNow(0);
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0) continue;
			try { Console.Write(Commands.Run(line)); }
			catch (Exception e) when (e is CommandException || e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				Console.WriteLine("bad command: " + line + " (" + e.Message + ")");
			}
		}
	}
}

public class CommandException : Exception { public CommandException(string message) : base(message) { } }

/// <summary>The typed commands: time, touches as NGUI sends them, keys, buttons, axes, tilt, sliders, show and quit.</summary>
public static class Commands
{
	public static string Run(string line)
	{
		string[] p = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		Action events = null;
		switch (p[0])
		{
			case "wait": Engine.Run(Number(p[1])); return "";
			case "press": { GameObject go = Touched(p[1]); events = () => { Press(go, true); Press(go, false); }; break; }
			case "hold": { GameObject go = Touched(p[1]); events = () => Press(go, true); break; }
			case "release": { GameObject go = Touched(p[1]); events = () => Press(go, false); break; }
			case "drag": { GameObject go = Touched(p[1]); float dx = Number(p[2]); events = () => Drag(go, dx); break; }
			case "key": Input.PressKey(Key(p[1])); break;
			case "keyhold": Input.SetKey(Key(p[1]), true); return "";
			case "keyrelease": Input.SetKey(Key(p[1]), false); return "";
			case "axis": Input.SetAxis(p[1], Number(p[2])); return "";
			case "button": Input.SetButton(p[1], p[2] == "1"); return "";
			case "tilt": Input.acceleration = new Vector3(Number(p[1]), Number(p[2]), Number(p[3])); return "";
			case "slide":
				UISlider slider = Find(p[1]).GetComponent<UISlider>();
				if (slider == null) throw new CommandException(p[1] + " has no slider");
				float value = Number(p[2]);
				events = () => slider.value = value;
				break;
			case "show": return Show();
			case "quit": Application.Quit(); return "";
			default: throw new CommandException("unknown command");
		}
		Engine.Frame(events);
		return "";
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
	static KeyCode Key(string s) { return (KeyCode)Enum.Parse(typeof(KeyCode), s, true); }

	static GameObject Find(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) throw new CommandException("no active object named " + name);
		return go;
	}

	/// <summary>As NGUI's camera: the frontmost active object with a collider over NAME, so an active child with a
	/// collider (a lock) covers its button.</summary>
	static GameObject Touched(string name) { return Frontmost(Find(name)); }

	static GameObject Frontmost(GameObject go)
	{
		foreach (Transform child in go.transform)
		{
			Collider2D collider = child.GetComponent<Collider2D>();
			if (child.gameObject.activeInHierarchy && collider != null && collider.enabled) return Frontmost(child.gameObject);
		}
		return go;
	}

	/// <summary>NGUI's OnPress, sent to the touched object, which need not take it.</summary>
	public static void Press(GameObject go, bool down)
	{
		UICamera.currentTouchID = 0;
		go.SendMessage("OnPress", down, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>NGUI's drag on a scroll view's item: OnDrag, the view moves, and it recentres on release.</summary>
	public static void Drag(GameObject go, float dx)
	{
		Press(go, true);
		go.SendMessage("OnDrag", new Vector2(dx, 0), SendMessageOptions.DontRequireReceiver);
		UIScrollView view = null;
		for (Transform t = go.transform; t != null && view == null; t = t.parent) view = t.GetComponent<UIScrollView>();
		if (view != null)
		{
			view.MoveRelative(new Vector3(dx, 0, 0));
			UICenterOnChild center = view.GetComponentInChildren<UICenterOnChild>();
			if (center != null) center.Recenter();
		}
		Press(go, false);
	}

	static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

	static string Format(float value) { return value.ToString("0.00", CultureInfo.InvariantCulture); }

	/// <summary>The loaded level; each active object with a label, a sprite (its angle when turned), a slider, a
	/// script that takes a touch or a sound playing; the main camera's position.</summary>
	public static string Show()
	{
		string s = "level " + Application.loadedLevel + "\n";
		foreach (GameObject go in Engine.SceneObjects().Where(g => g.activeInHierarchy))
		{
			string name = PathOf(go.transform);
			foreach (UILabel label in go.GetComponents<UILabel>())
				s += "  " + name + ": label \"" + label.text + "\"" + (label.enabled ? "" : " (hidden)") + "\n";
			float angle = go.transform.localEulerAngles.z;
			foreach (UISprite sprite in go.GetComponents<UISprite>())
				s += "  " + name + ": sprite \"" + sprite.spriteName + "\" " + (sprite.enabled ? "shown" : "hidden") + (sprite.color == Color.black ? " black" : "")
					+ (angle != 0 ? " turned " + Format(angle) : "") + "\n";
			foreach (UIProgressBar bar in go.GetComponents<UIProgressBar>())
				s += "  " + name + ": " + (bar is UISlider ? "slider " : "bar ") + Format(bar.value) + "\n";
			if (go.GetComponents<MonoBehaviour>().Any(mb => mb.GetType().GetMethod("OnPress", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null))
				s += "  " + name + ": takes a touch\n";
			foreach (AudioSource audio in go.GetComponents<AudioSource>().Where(a => a.isPlaying))
				s += "  " + name + ": sound \"" + audio.clip.name + "\" volume " + Format(audio.volume) + "\n";
		}
		if (Camera.main != null) s += "  camera at " + Camera.main.transform.position + "\n";
		return s;
	}
}
