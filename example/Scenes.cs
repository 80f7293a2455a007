// The example's scenes, built in code in place of the engine's scene files: the smallest that lets each
// job run. A board N wide is an N x N x N block of cubes (tag "Cube") whose outer faces carry the walkable
// layer 15 or not, fixed "Top" sensors named 1 to N*N above its top layer (tiles numbered row by row from
// x 10, rows along x) on layer 8, the one that taps look for (lm 256), and 2N planes named 1 to 2N (rows,
// then columns) that turn a slice of cubes.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>The pop-ups and panels of the scene, which show lists while active.</summary>
	public static readonly List<GameObject> Popups = new List<GameObject> ();
	/// <summary>Where each cube of the board stood when the scene was built.</summary>
	public static readonly Dictionary<GameObject, Vector3> CubesAtStart = new Dictionary<GameObject, Vector3> ();

	public static void Register ()
	{
		Host.AddScene ("Profile", Profile);
		Host.AddScene ("Menu", Menu);
		for (int i = 1; i <= 24; i++)
			Host.AddScene ("Level" + i, Level);
		foreach (string name in new[] { "Level1_1", "Level1_2", "Level1_3", "Level2_1", "Level2_2", "Level2_3", "Level3_1", "Level3_2" })
			Host.AddScene (name, Auto);
		Host.AddScene ("Hotseat", Hotseat);
		Host.AddScene ("Tutorial2", Tutorial);
	}

	/// <summary>The intro screen: the level-1 board, whose planes Profile_cube turns.</summary>
	static void Profile ()
	{
		Clear ();
		var cube = Make ("Profile_cube", Vector3.zero).AddComponent<Profile_cube> ();
		cube.mytime = 3f;
		cube.TouchPlane = Board (3, 0, false, Turning<CubeAnim>);
	}

	static void Menu ()
	{
		Clear ();
		GameObject manager = Make ("MenuManager", Vector3.zero);
		var inputs = manager.AddComponent<MenuInputs> ();
		var popups = manager.AddComponent<DemoMenuManager> ();
		popups._palettes = Popup ("Palettes");
		popups._localMultip = Popup ("LocalMultip");
		popups._OnlineMultip = Popup ("OnlineMultip");
		popups._ColorgameMode = Popup ("ColorGameMode");
		inputs.MainPanel = Make ("MainPanel", Vector3.zero);
		Popups.Add (inputs.MainPanel);
		inputs.LevelPanel = Popup ("LevelPanel");
		var levels = inputs.LevelPanel.AddComponent<LevelSelection> ();
		levels.WorldRecordTxt = new Text[24];
		levels.YourBestTxt = new Text[24];
		for (int i = 0; i < 24; i++) {
			levels.WorldRecordTxt[i] = Label ("WorldRecord" + (i + 1), "", inputs.LevelPanel);
			levels.YourBestTxt[i] = Label ("YourBest" + (i + 1), "", inputs.LevelPanel);
		}
		var cube = Make ("MenuCube", Vector3.zero).AddComponent<MenuCubeRotation> ();
		cube.mytime = 3f;
		cube.TouchPlane = Board (5, 0, false, Turning<CubeAnim>);
		Gpg ();
		Make ("Flurry", Vector3.zero).AddComponent<FlurryManager> ();
		Make ("FPS", Vector3.zero).AddComponent<FPSCounter> ();
	}

	/// <summary>Level1 to Level24: the grid of "CurrentLevel", swipes turn the planes, the goal is tile 7.</summary>
	static void Level ()
	{
		Clear ();
		int n = PlayerPrefs.GetInt ("CurrentLevel") + 2;
		GameObject[] planes = Board (n, 7, true, Turning<BoxCubeAnim>);
		Eye (n).gameObject.AddComponent<CubeRotation> ().TouchPlane = planes;
		Player (n);
		GameObject pad = Make ("Teleport", Tile (n, 7, 2f));
		Box (pad, 0.6f, 0.2f, 0.6f, true);
		pad.AddComponent<Teleport> ();
		Make ("FloorCude", new Vector3 (8f, 3f, 0f)).tag = "FloorCude";
		GameObject cloud = Make ("Cloud", new Vector3 (8f, 1f, n));
		Box (Make ("CloudColl", cloud.transform.position, cloud.transform), 1f, 1f, 1f);
		cloud.AddComponent<CloudScript> ().cloudColl = cloud.transform.GetChild (0).gameObject;
	}

	/// <summary>
	/// Level1_1 to Level3_2: GameManager turns the planes and drops gems; an obstacle stands on tile 1. The
	/// camera's CubeRotation, which AutoPlayerMovement switches off at the goal, is off: no swipes here.
	/// </summary>
	static void Auto ()
	{
		Clear ();
		int level = PlayerPrefs.GetInt ("CurrentLevel"), n = level + 2;
		GameObject[] planes = Board (n, 7, true, Turning<CubeAnim>);
		Eye (n).gameObject.AddComponent<CubeRotation> ().enabled = false;
		AutoPlayerMovement player = Player (n);
		for (int t = 1; t <= n * n; t++)
			Make ("Marker" + t, Tile (n, t, -1f)).tag = t.ToString ();
		GameObject gem = Host.Prefab ("Gem");
		gem.tag = "Gem";
		GameObject body = Make ("GemBody", Vector3.zero, gem.transform);
		Box (body, 0.5f, 0.5f, 0.5f, true);
		var collision = body.AddComponent<GemCollision> ();
		collision.gemHit = Clip ("gemHit");
		collision.GemsTxt = Make ("GemText", Vector3.zero, gem.transform).AddComponent<TextMesh> ();
		var manager = Make ("Manager", Vector3.zero).AddComponent<GameManager> ();
		manager.TouchPlane = planes;
		using (var data = new StreamReader (typeof (GameManager).Assembly.GetManifestResourceStream ("LevelData" + level + ".xml")))
			manager.LevelData = new TextAsset (data.ReadToEnd ());
		manager.Gem = gem;
		manager.GemsTxt = Label ("GemsTxt");
		manager.Leveltxt = player.Leveltxt;
		manager.arc = manager.gameObject.AddComponent<AudioSource> ();
		manager.ButtonClick = Clip ("ButtonClick");
		manager.pm = player;
		manager.GameOver = player.GameOver;
		GameObject obstacle = Make ("Obstacle", Tile (n, 1, 1f));
		Box (obstacle, 0.5f, 0.5f, 0.5f, true);
		obstacle.AddComponent<ObstacleTap> ();
		obstacle.AddComponent<CheckObstacle> ();
	}

	/// <summary>RED starts on tile 1, WHITE on tile N, the goal is the middle of the last row.</summary>
	static void Hotseat ()
	{
		Clear ();
		int n = PlayerPrefs.GetInt ("CurrentLevel") + 2;
		GameObject[] planes = Board (n, n * n - n / 2, true, Turning<BoxCubeAnim>);
		Eye (n).gameObject.AddComponent<CubeRotation> ().TouchPlane = planes;
		var manager = Make ("Manager", Vector3.zero).AddComponent<HotseatManager> ();
		manager.StartIndex = new[] { 1, n };
		var material = new Material ();
		GameObject hud = Make ("HUD", Vector3.zero);
		Text moves = Label ("MovesTxt", "3", hud), level = Label ("Leveltxt", "", hud), moves1 = Label ("Moves1", "3", hud), moves2 = Label ("Moves2", "3", hud);
		hud.SetActive (false);
		GameObject gameOver = Popup ("GameOver"), incorrect = Popup ("IncorrectMove");
		Text winner = Label ("WinnerText", "", gameOver);
		GPGDemo gpg = Gpg ();
		var sounds = manager.gameObject.AddComponent<AudioSource> ();
		manager.Pieces = new HotseatPlayerMovement[2];
		for (int i = 0; i < 2; i++) {
			GameObject piece = Character (i == 0 ? "RED" : "WHITE", Tile (n, manager.StartIndex[i], 1f), 1);
			var movement = manager.Pieces[i] = piece.AddComponent<HotseatPlayerMovement> ();
			movement.hm = movement.lmgr = manager;
			movement.PlayerMat = material;
			movement.HUD = hud;
			movement.MovesTxt = moves;
			movement.Leveltxt = level;
			movement.Moves1 = moves1;
			movement.Moves2 = moves2;
			movement.WinnerText = winner;
			movement.GameOver = gameOver;
			movement.IncorrectMove = incorrect;
			movement.gpg = gpg;
			movement.arc = sounds;
			movement.lm = 256;
			movement.tapAnim = Host.Prefab ("TapAnim");
			movement.ButtonClick = Clip ("ButtonClick");
			movement.popUpSound = Clip ("popUpSound");
		}
	}

	/// <summary>The 3-wide board: the player on tile 3, the goal on tile 7, a gem on tile 1, an obstacle on tile 6.</summary>
	static void Tutorial ()
	{
		Clear ();
		const int n = 3;
		for (int t = 1; t <= n * n; t++) {
			GameObject top = Make (t.ToString (), Tile (n, t, 0.6f));
			Box (top, 0.9f, 0.2f, 0.9f);
			top.tag = t == 7 ? "Objective" : "Top";
			top.layer = 8;
		}
		Eye (n);
		GameObject manager = Make ("Manager", Vector3.zero);
		var sounds = manager.AddComponent<AudioSource> ();
		var hints = manager.AddComponent<Tutorial2Manager> ();
		hints.Taps = new GameObject[5];
		for (int i = 0; i < 5; i++)
			hints.Taps[i] = Popup ("Tap" + (i + 1));
		var movement = Character ("Player", Tile (n, 3, 1f), 1).AddComponent<Tutorial2PlayerMovement> ();
		movement.tmgr = hints;
		// Taps reach the tiles, and stop at the obstacle on layer 15.
		movement.lm = 256 | 1 << 15;
		movement.tapAnim = Host.Prefab ("TapAnim");
		movement.MovesTxt = Label ("MovesTxt", "0");
		movement.arc = sounds;
		movement.ButtonClick = Clip ("ButtonClick");
		movement.GameOver = Popup ("GameOver");
		movement.ObsPopup = Popup ("ObsPopup");
		GameObject obstacle = Make ("Obstacle", Tile (n, 6, 1f));
		obstacle.layer = 15;
		Box (obstacle, 0.5f, 0.5f, 0.5f);
		GameObject gem = Make ("Gem", Tile (n, 1, 1f));
		Box (Make ("GemBody", gem.transform.position, gem.transform), 0.5f, 0.5f, 0.5f, true);
		gem.transform.GetChild (0).gameObject.AddComponent<TutorialGemCollision> ().gemHit = Clip ("gemHit");
	}

	/// <summary>The player of a level, with everything AutoPlayerMovement names, on tile N, and its level's manager.</summary>
	static AutoPlayerMovement Player (int n)
	{
		var player = Character ("Player", Tile (n, n, 1f), 2).AddComponent<AutoPlayerMovement> ();
		player.lm = 256;
		player.tapAnim = Host.Prefab ("TapAnim");
		player.ModeCompleteParticles = Host.Prefab ("ModeCompleteParticles");
		player.popUpSound = Clip ("popUpSound");
		player.clapSound = Clip ("clapSound");
		player.ButtonClick = Clip ("ButtonClick");
		player.arc = Make ("Sounds", Vector3.zero).AddComponent<AudioSource> ();
		player.GameOver = Popup ("GameOver");
		player.TimerGameComplete = Popup ("TimerGameComplete");
		player.ChromeGameComplete = Popup ("ChromeGameComplete");
		player.SingleGameComplete = Popup ("SingleGameComplete");
		player.EndPopup = Popup ("EndPopup");
		player.IncorrectMove = Popup ("IncorrectMove");
		player.RecordPopup = Popup ("RecordPopup");
		player.Base = Make ("Base", Tile (n, n, 0.8f));
		player.MovesTxt = Label ("MovesTxt", "0");
		player.Leveltxt = Label ("Leveltxt");
		player.YourRecord = Label ("YourRecord");
		player.WorldRecord = Label ("WorldRecord");
		player.recordText = Label ("recordText");
		player.gpg = Gpg ();
		player.Sleigh = Make ("Sleigh", new Vector3 (8f, 2f, 0f));
		player.Sleigh.AddComponent<Animator> ().enabled = false;
		GameObject manager = Make ("LevelManager", Vector3.zero);
		int group = (PlayerPrefs.GetInt ("Levels") - 1) / 6;
		Level1Manager levels = group == 0 ? manager.AddComponent<Level1Manager> () : group == 1 ? manager.AddComponent<Level2Manager> () : group == 2 ? (Level1Manager)manager.AddComponent<Level3Manager> () : manager.AddComponent<Level4Manager> ();
		levels.Player = player;
		player.lmgr1 = levels;
		player.lmgr2 = levels as Level2Manager;
		player.lmgr3 = levels as Level3Manager;
		player.lmgr4 = levels as Level4Manager;
		return player;
	}

	/// <summary>A piece tagged "Player" with its footstep sound and animated figures (the colour-mode one first).</summary>
	static GameObject Character (string name, Vector3 position, int figures)
	{
		GameObject o = Make (name, position);
		o.tag = "Player";
		Box (o, 0.5f, 0.5f, 0.5f);
		o.AddComponent<AudioSource> ().enabled = false;
		for (int i = 0; i < figures; i++)
			Make (i == figures - 1 ? "Character" : "ColorCharacter", position, o.transform).AddComponent<Animator> ();
		return o;
	}

	static GameObject[] Board (int n, int goal, bool tiles, Action<GameObject, Transform> turning)
	{
		Transform cubes = Make ("Cubes", Vector3.zero).transform;
		var normals = new[] { Vector3.up, new Vector3 (0f, -1f, 0f), new Vector3 (-1f, 0f, 0f), new Vector3 (1f, 0f, 0f), new Vector3 (0f, 0f, -1f), new Vector3 (0f, 0f, 1f) };
		for (int layer = 0; layer < n; layer++)
			for (int row = 0; row < n; row++)
				for (int column = 0; column < n; column++) {
					GameObject cube = Make ("Cube", new Vector3 (10 + column, -layer, row), cubes);
					cube.tag = "Cube";
					Box (cube, 0.9f, 0.9f, 0.9f);
					CubesAtStart[cube] = cube.transform.position;
					bool[] outer = { layer == 0, layer == n - 1, column == 0, column == n - 1, row == 0, row == n - 1 };
					for (int side = 0; side < 6; side++)
						if (outer[side]) {
							Vector3 normal = normals[side];
							GameObject face = Make ("Face", cube.transform.position + normal * 0.5f, cube.transform);
							// Top faces are walkable but for the second column below the first row; the others in a checker.
							bool walkable = side == 0 ? column != 1 || row == 0 : (row + column + layer + side) % 2 == 0;
							face.layer = walkable ? 15 : 0;
							Box (face, normal.x != 0f ? 0.02f : 0.9f, normal.y != 0f ? 0.02f : 0.9f, normal.z != 0f ? 0.02f : 0.9f, true);
						}
				}
		for (int t = 1; tiles && t <= n * n; t++) {
			GameObject top = Make (t.ToString (), Tile (n, t, 0.6f));
			Box (top, 0.9f, 0.2f, 0.9f);
			top.tag = t == goal ? "Objective" : "Top";
			top.layer = 8;
			if (t != goal)
				top.AddComponent<CheckTeleport> ();
		}
		var planes = new GameObject[2 * n];
		float middle = (n - 1) / 2f;
		for (int k = 0; k < 2 * n; k++) {
			GameObject plane = planes[k] = Make ((k + 1).ToString (), k < n ? new Vector3 (10 + middle, -middle, k) : new Vector3 (10 + k - n, -middle, middle));
			if (k >= n)
				plane.transform.rotation = Quaternion.Euler (0f, 270f, 0f);
			Box (plane, n - 0.2f, n - 0.2f, 0.5f, true);
			turning (plane, cubes);
			plane.SetActive (false);
		}
		return planes;
	}

	static void Turning<T> (GameObject plane, Transform cubes) where T : Behaviour, new()
	{
		T turner = plane.AddComponent<T> ();
		typeof (T).GetField ("ParentObj").SetValue (turner, cubes);
		turner.enabled = false;
	}

	static Camera Eye (int n)
	{
		GameObject eye = Make ("Main Camera", new Vector3 (10 + (n - 1) / 2f, 10f, (n - 1) / 2f));
		eye.tag = "MainCamera";
		eye.AddComponent<AudioSource> ();
		return eye.AddComponent<Camera> ();
	}

	static GPGDemo Gpg ()
	{
		var gpg = Make ("GPG", Vector3.zero).AddComponent<GPGDemo> ();
		gpg.NotSignedIn = Popup ("NotSignedIn");
		return gpg;
	}

	static Vector3 Tile (int n, int tile, float height)
	{
		return new Vector3 (10 + (tile - 1) % n, height, (tile - 1) / n);
	}

	static void Clear ()
	{
		Popups.Clear ();
		CubesAtStart.Clear ();
	}

	static GameObject Make (string name, Vector3 position, Transform parent = null)
	{
		var o = new GameObject (name);
		o.transform.parent = parent;
		o.transform.position = position;
		return o;
	}

	static BoxCollider Box (GameObject o, float x, float y, float z, bool trigger = false)
	{
		var box = o.AddComponent<BoxCollider> ();
		box.size = new Vector3 (x, y, z);
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>An inactive pop-up whose first child plays its FadeIn and FadeOut.</summary>
	static GameObject Popup (string name)
	{
		GameObject popup = Make (name, Vector3.zero);
		Make ("Animation", Vector3.zero, popup.transform).AddComponent<Animator> ();
		popup.SetActive (false);
		Popups.Add (popup);
		return popup;
	}

	static Text Label (string name, string text = "", GameObject parent = null)
	{
		var label = Make (name, Vector3.zero, parent == null ? null : parent.transform).AddComponent<Text> ();
		label.text = text;
		return label;
	}

	static AudioClip Clip (string name)
	{
		return new AudioClip { name = name };
	}
}
