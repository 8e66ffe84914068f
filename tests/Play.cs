// Test helper: starts the game as the player does, each test with its own PlayerPrefs file, and
// runs the player's typed commands, returning what they printed.
using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	static readonly string folder = Directory.CreateTempSubdirectory("game-tests-").FullName;
	static Play() { AppDomain.CurrentDomain.ProcessExit += (s, e) => Directory.Delete(folder, true); }

	public static string NewPrefs() { return Path.Combine(folder, Guid.NewGuid() + ".txt"); }

	/// <summary>A fresh engine, scene 0 loaded from the given (or a new) PlayerPrefs file.</summary>
	public static string Start(string prefs = null)
	{
		Engine.Reset();
		PlayerPrefs.FilePath = prefs ?? NewPrefs();
		Scenes.RegisterAll();
		Engine.LoadLevelNow(0);
		return PlayerPrefs.FilePath;
	}

	/// <summary>A new PlayerPrefs file holding the given keys and int values, as a saved game.</summary>
	public static string Saved(params object[] keysAndValues)
	{
		PlayerPrefs.FilePath = NewPrefs();
		for (int i = 0; i < keysAndValues.Length; i += 2) PlayerPrefs.SetInt((string)keysAndValues[i], (int)keysAndValues[i + 1]);
		return PlayerPrefs.FilePath;
	}

	/// <summary>Starts from the saved game and goes straight to a scene, as the menus would.</summary>
	public static void StartIn(int scene, string prefs)
	{
		Start(prefs);
		Do("wait 0.1");
		Engine.LoadLevelNow(scene);
		Do("wait 0.1");
	}

	public static T Get<T>(string name) where T : class { return GameObject.Find(name).GetComponent<T>(); }

	/// <summary>Runs the commands, one a line, and returns their output with Debug's lines.</summary>
	public static string Do(params string[] commands)
	{
		return Log(() => { foreach (string c in commands) Console.Write(Commands.Run(c)); });
	}

	/// <summary>What the action printed, Debug's lines included.</summary>
	public static string Log(Action action)
	{
		TextWriter before = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { action(); }
		finally { Console.SetOut(before); }
		return output.ToString();
	}
}
