// The tests play the game through the example's scenes and commands, as a person at the console would.
using System;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

static class Play
{
	static Play ()
	{
		Scenes.Register ();
	}

	/// <summary>A fresh install: no saved settings, time running, sign-in answering yes.</summary>
	public static void Start (string scene, int seed = 1)
	{
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1f;
		UnityEngine.Random.InitState (seed);
		PlayGamesPlatform.SignInSucceeds = true;
		Host.TouchScreen = true;
		Host.Load (scene);
	}

	/// <summary>From the menu: the mode (0 normal, 1 time attack, 2 colour, 3 hotseat), then the level.</summary>
	public static void Level (int level, int mode = 0)
	{
		Start ("Menu");
		Do ("press MenuManager OnModeClick " + mode, "press MenuManager OnLevelClick " + level, "wait 0.1");
	}

	public static void Do (params string[] commands)
	{
		foreach (string command in commands)
			Program.Run (command);
	}

	/// <summary>What the commands printed.</summary>
	public static string Log (params string[] commands)
	{
		TextWriter console = Console.Out;
		var log = new StringWriter ();
		Console.SetOut (log);
		try {
			Do (commands);
		} finally {
			Console.SetOut (console);
		}
		return log.ToString ();
	}

	/// <summary>Moves the scene so that the middle of its board, N = CurrentLevel + 2 wide, stands on the origin.</summary>
	public static void Centre ()
	{
		float middle = (Pref ("CurrentLevel") + 1) / 2f;
		foreach (GameObject o in Host.Objects.Where (o => o.transform.parent == null))
			o.transform.position = o.transform.position - new Vector3 (10f + middle, 0f, middle);
	}

	/// <summary>Whether the named piece stands on the named tile.</summary>
	public static bool On (string piece, string tile)
	{
		Vector3 at = GameObject.Find (tile).transform.position;
		return Near (new Vector3 (at.x, 1f, at.z), GameObject.Find (piece).transform.position);
	}

	public static int Pref (string key)
	{
		return PlayerPrefs.GetInt (key);
	}

	public static string Text (string name)
	{
		return GameObject.Find (name).GetComponent<Text> ().text;
	}

	/// <summary>A pop-up of the scene, active or not.</summary>
	public static GameObject Popup (string name)
	{
		return Scenes.Popups.Single (p => p.name == name);
	}

	public static string Walkable ()
	{
		return string.Join (" ", Host.Objects.Where (o => o.GetComponent<CheckTeleport> ()?.isActive == true).Select (o => o.name));
	}

	public static bool Near (Vector3 a, Vector3 b)
	{
		return Vector3.Distance (a, b) < 0.01f;
	}

	public static int CubesMoved ()
	{
		return Scenes.CubesAtStart.Count (c => Vector3.Distance (c.Key.transform.position, c.Value) > 0.1f);
	}
}
