// Test helper: starts the game as the player does, each test with its own PlayerPrefs file, and
// runs the player's typed commands, returning what they printed.
using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	public static string NewPrefs() { return Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt"); }

	/// <summary>A fresh engine, scene 0 loaded from the given (or a new) PlayerPrefs file.</summary>
	public static string Start(string prefs = null)
	{
		Engine.Reset();
		PlayerPrefs.FilePath = prefs ?? NewPrefs();
		Scenes.RegisterAll();
		Engine.LoadLevelNow(0);
		return PlayerPrefs.FilePath;
	}

	/// <summary>Runs the commands, one a line, and returns their output with Debug's lines.</summary>
	public static string Do(params string[] commands)
	{
		TextWriter before = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { foreach (string c in commands) output.Write(Commands.Run(c)); }
		finally { Console.SetOut(before); }
		return output.ToString();
	}
}
