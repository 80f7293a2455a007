// The console example: it plays the engine's part. It starts the named scene (default Profile, the intro
// screen), then reads commands from standard input, one a line: tap, swipe, hold, press, wait, show, quit.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Scenes.Register adds each scene builder to Host under its name, which Host.Load then uses;
	/// with no argument the run starts on Profile.
	/// </summary>
	public static void Main (string[] args)
	{
		Scenes.Register ();
		Host.Load (args.Length > 0 ? args[0] : "Profile");
		string line;
		// ReadLine gives null at the end of input, which ends the loop like quit but without
		// calling Host.Quit.
		while ((line = Console.ReadLine ()) != null) {
			try {
				// Only ArgumentException is reported, and the loop goes on; Run and Touch throw it
				// for an unknown command, a missing object or no main camera.
				if (!Run (line))
					break;
			} catch (ArgumentException e) {
				Console.WriteLine (e.Message);
			}
		}
	}

	/// <summary>Carries out one command; false after quit.</summary>
	public static bool Run (string line)
	{
		// Empty entries are dropped, so a blank or all-space line has no words, FirstOrDefault
		// gives null and the case null does nothing.
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault ()) {
		case null:
			break;
		case "tap":
			Touch (words[1]);
			// One frame with the touch in its Began phase, then one after it ends, so scripts see
			// both the press and the release.
			Host.Frame ();
			Host.EndTouch ();
			Host.Frame ();
			break;
		case "swipe":
			Touch (words[1]);
			Host.Frame ();
			// "left" gives (-100, 0) and "down" gives (0, -100); any other word than left, right
			// or down moves up, (0, 100). 100 pixels clears the 50 that CubeRotation needs.
			int way = words[2] == "left" || words[2] == "down" ? -100 : 100;
			Host.MoveTouch (words[2] == "left" || words[2] == "right" ? new Vector2 (way, 0f) : new Vector2 (0f, way));
			Host.Frame ();
			Host.EndTouch ();
			Host.Frame ();
			break;
		case "hold":
			Touch (words[1]);
			Host.Run (Seconds (words[2]));
			Host.EndTouch ();
			Host.Frame ();
			break;
		case "press":
			Host.Press (words[1], words[2], words.Length > 3 ? words[3] : null);
			Host.Frame ();
			break;
		case "wait":
			Host.Run (Seconds (words[1]));
			break;
		case "show":
			Show ();
			break;
		case "quit":
			Host.Quit ();
			return false;
		default:
			throw new ArgumentException ("unknown command " + words[0]);
		}
		return true;
	}

	static float Seconds (string text)
	{
		// The invariant culture reads "0.5" the same whatever the machine's locale.
		return float.Parse (text, CultureInfo.InvariantCulture);
	}

	/// <summary>A touch begins on the named object, seen through the main camera.</summary>
	static void Touch (string name)
	{
		GameObject target = GameObject.Find (name) ?? throw new ArgumentException ("no active object named " + name);
		Camera eye = Camera.main ?? throw new ArgumentException ("no camera in " + Host.Scene);
		// With the stub camera for a 3-wide board at (11, 10, 1), tile 1 at (10, 0.6, 0) lands on
		// screen (440, 860).
		Vector3 point = eye.WorldToScreenPoint (target.transform.position);
		Host.BeginTouch (new Vector2 (point.x, point.y));
	}

	static void Show ()
	{
		GameObject[] objects = Host.Objects.ToArray ();
		Console.WriteLine ("scene: " + Host.Scene);
		Console.WriteLine ("prefs: " + string.Join (" ", Host.Prefs.Select (p => p.Key + "=" + p.Value)));
		// Halted time is how a game over shows here.
		if (Time.timeScale == 0f)
			Console.WriteLine ("time: halted");
		foreach (GameObject o in objects) {
			if (o.GetComponent<Text> () != null)
				Console.WriteLine ("text " + o.name + ": " + o.GetComponent<Text> ().text);
			if (o.GetComponent<TextMesh> () != null)
				Console.WriteLine ("text " + o.name + ": " + o.GetComponent<TextMesh> ().text);
		}
		Console.WriteLine ("pop-ups: " + string.Join (" ", Scenes.Popups.Where (p => p.activeInHierarchy).Select (p => p.name)));
		Console.WriteLine ("labels: " + string.Join (" | ", Host.Labels));
		// The goal tile, tagged Objective, counts as a tile too.
		GameObject[] tiles = objects.Where (o => o.tag == "Top" || o.tag == "Objective").ToArray ();
		foreach (GameObject player in objects.Where (o => o.tag == "Player")) {
			Vector3 at = player.transform.position;
			// The player's height is replaced by 0.6, the tiles' height, so only x and z decide
			// the nearest tile; a player at (12, 1, 0) on a 3-wide board is on tile 3.
			string tile = tiles.OrderBy (t => Vector3.Distance (new Vector3 (at.x, 0.6f, at.z), t.transform.position)).Select (t => t.name).FirstOrDefault ();
			// Only direct children whose Animator has played a state are listed.
			string states = string.Join (" ", objects.Where (o => o.transform.parent == player.transform && o.GetComponent<Animator> ()?.state != null).Select (o => o.name + " " + o.GetComponent<Animator> ().state));
			Console.WriteLine ("player " + player.name + " at " + at + ": tile " + tile + ", " + (states == "" ? "no animation" : states));
		}
		if (tiles.Any (t => t.GetComponent<CheckTeleport> () != null))
			Console.WriteLine ("walkable: " + string.Join (" ", tiles.Where (t => t.GetComponent<CheckTeleport> ()?.isActive == true).Select (t => t.name)));
		// A cube counts as moved once it is more than 0.1 from where it was built.
		if (Scenes.CubesAtStart.Count > 0)
			Console.WriteLine ("cubes moved: " + Scenes.CubesAtStart.Count (c => Vector3.Distance (c.Key.transform.position, c.Value) > 0.1f) + " of " + Scenes.CubesAtStart.Count);
	}
}
