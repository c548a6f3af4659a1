using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the player does, with a fresh PlayerPrefs folder for each test.</summary>
public static class Game
{
	public static string f_NewPrefs()
	{
		PlayerPrefs.f_Folder = Path.Combine(Path.GetTempPath(), "letters-test-" + Guid.NewGuid().ToString("N"));
		return PlayerPrefs.f_Folder;
	}

	/// <summary>Starts the player with its output kept in Engine.ml_log, and waits for the menu.</summary>
	public static void f_Start(string prefsFolder = null)
	{
		Engine.f_Output = line => { };
		if (prefsFolder == null) f_NewPrefs(); else PlayerPrefs.f_Folder = prefsFolder;
		Host.f_Start();
		Host.f_Wait(0.1f);
	}

	public static int f_Count(string line) { return Engine.ml_log.Count(l => l == line); }

	public static GameObject f_Find(string name) { return GameObject.Find(name); }
}
