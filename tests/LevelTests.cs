/*
 * Plays single-player levels from a fresh install and checks how taps move the player, how swipes
 * turn board planes and what finishing writes. Each test opens a level through Play.Level, drives
 * Program.Run commands, then reads PlayerPrefs, UI texts, pop-ups and positions, with CubesAtStart
 * as the baseline for moved cubes.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class LevelTests
{
	/// <summary>
	/// From start tile 3 of level 1 this walks tiles 2, 1, 4 and the goal 7 in four moves; the
	/// closing 3 s wait gives the end-of-level pop-ups time to open.
	/// </summary>
	static readonly string[] ToTheGoal = { "tap 2", "wait 1", "tap 1", "wait 1", "tap 4", "wait 1", "tap 7", "wait 3" };

	[Fact]
	public void TapsWalkToWalkableNextTilesAndCountMoves ()
	{
		Level (1);
		Assert.Equal (3, Pref ("CurrentIndex"));
		Do ("tap 2", "wait 1");
		Assert.Equal ((2, 1, "1"), (Pref ("CurrentIndex"), Pref ("Moves"), Text ("MovesTxt")));
		// One step lands the Player at (11, 1, 0), the y of 1 being the height Play.On also
		// expects on a tile.
		Assert.True (Near (new Vector3 (11f, 1f, 0f), GameObject.Find ("Player").transform.position));
		Assert.Equal ("idle", GameObject.Find ("Character").GetComponent<Animator> ().state);
		Host.TouchScreen = false;
		Do ("tap 1", "wait 1");
		Assert.Equal ((1, 2), (Pref ("CurrentIndex"), Pref ("Moves")));
	}

	[Fact]
	public void OnABoardCentredOnTheOriginAStepWalksAllTheWay ()
	{
		Level (7);
		Centre ();
		Do ("tap 3", "wait 1", "tap 2", "wait 1");
		Assert.Equal (2, Pref ("CurrentIndex"));
		Assert.True (On ("Player", "2"));
	}

	[Fact]
	public void AGoalTapRefusedWhileAPlaneTurnsCanBeMadeAgain ()
	{
		Level (1);
		// The swipe just before tap 7 gets the goal tap refused, so the player is still on 4;
		// tapping 7 again then counts as the fourth move.
		Do ("tap 2", "wait 1", "tap 1", "wait 1", "tap 4", "wait 1", "swipe 2 right", "tap 7", "wait 1.5");
		Assert.Equal (4, Pref ("CurrentIndex"));
		Do ("tap 7", "wait 3");
		Assert.Equal ((7, 4), (Pref ("CurrentIndex"), Pref ("Moves")));
		Assert.True (Popup ("RecordPopup").activeSelf);
	}

	[Theory]
	[InlineData (new[] { "tap 4" }, 3)]
	[InlineData (new[] { "tap 1" }, 3)]
	[InlineData (new[] { "tap 2", "wait 1", "tap 5" }, 2)]
	[InlineData (new[] { "tap 2", "wait 1", "tap 1", "wait 1", "tap 4", "wait 1", "tap 3" }, 4)]
	[InlineData (new[] { "tap 2", "wait 1", "swipe 9 right", "tap 1" }, 2)]
	public void RefusedTapsLeaveThePlayerWhereItIs (string[] taps, int tile)
	{
		Level (1);
		Do (taps);
		// Moves is read before the extra 1.5 s wait, so a move that only lands or counts late
		// would still fail the check.
		int moves = Pref ("Moves");
		Do ("wait 1.5");
		Assert.Equal ((tile, moves), (Pref ("CurrentIndex"), Pref ("Moves")));
		Assert.False (GameObject.Find ("5").GetComponent<CheckTeleport> ().isActive);
	}

	[Fact]
	public void SwipeTurnsTheRowPlaneWithTheFingerAndChangesWalkableTiles ()
	{
		Level (1);
		// Single throws unless exactly one cube started at (10, 0, 0), so the corner is picked by
		// its start position.
		GameObject corner = Scenes.CubesAtStart.Single (c => Near (c.Value, new Vector3 (10f, 0f, 0f))).Key;
		string before = Walkable ();
		Do ("swipe 2 right", "wait 1.5");
		Assert.Equal (8, CubesMoved ());
		Assert.True (Near (new Vector3 (12f, 0f, 0f), corner.transform.position));
		Assert.NotEqual (before, Walkable ());
		Assert.Null (GameObject.FindWithTag ("Plane"));
	}

	[Theory]
	[InlineData ("up", 2f)]
	[InlineData ("down", -2f)]
	public void UpAndDownSwipesTurnTheColumnOnePlaneAtATime (string way, float depth)
	{
		Level (1);
		GameObject top = Scenes.CubesAtStart.Single (c => Near (c.Value, new Vector3 (11f, 0f, 1f))).Key;
		Do ("swipe 5 " + way, "swipe 4 right", "wait 1.5");
		// Up expects (11, 0, 1) + (0, -1, 1) = (11, -1, 2), down (11, -1, 0); the right swipe
		// after the column swipe still leaves only 8 cubes moved.
		Vector3 turned = new Vector3 (11f, 0f, 1f) + (depth > 0 ? new Vector3 (0f, -1f, 1f) : new Vector3 (0f, -1f, -1f));
		Assert.True (Near (turned, top.transform.position));
		Assert.Equal (8, CubesMoved ());
	}

	[Fact]
	public void FinishingALevelRecordsUnlocksPostsAndStopsSwipes ()
	{
		Level (1);
		Do ("press GPG LogIn");
		string log = Log (ToTheGoal);
		Assert.True (Popup ("RecordPopup").activeSelf);
		Assert.Equal (("4", "4"), (Text ("YourRecord"), Text ("recordText")));
		Assert.Equal ((4, 4, 1, 1), (Pref ("Record1"), Pref ("BestMoves1"), Pref ("UnlockedLevel"), Pref ("RecordCounter")));
		Assert.Contains ("PlayGames: score 4 on YOUR_LEADERBOARD_ID_1", log);
		foreach (int achievement in new[] { 1, 4, 6 })
			Assert.Contains ("progress YOUR_ACHIEVEMENT_ID_" + achievement + " 100", log);
		// After the finish CubeRotation on the main camera is off, which is why the later swipe
		// moves no cube.
		Assert.False (Camera.main.GetComponent<CubeRotation> ().enabled);
		Do ("swipe 2 right", "wait 1.5");
		Assert.Equal (0, CubesMoved ());
	}

	[Theory]
	[InlineData (5, "4", 4, 1)]
	[InlineData (3, "3", 3, 0)]
	public void AStoredRecordIsBeatenOrShown (int stored, string shown, int record, int achievement5)
	{
		Level (1);
		PlayerPrefs.SetInt ("Record1", stored);
		Do (ToTheGoal);
		Assert.True (Popup ("GameOver").activeSelf);
		Assert.False (Popup ("RecordPopup").activeSelf);
		Assert.Equal ((shown, record, achievement5), (Text ("WorldRecord"), Pref ("Record1"), Pref ("Ach5")));
	}

	[Fact]
	public void AFirstFinishAboveTheWorldRecordShowsIt ()
	{
		Level (1);
		// Three trips 3→2→3 add six moves before ToTheGoal's four, giving 10; with no record
		// stored, 10 shows as the world record and Record1 stays 0.
		Do (Enumerable.Repeat (new[] { "tap 2", "wait 1", "tap 3", "wait 1" }, 3).SelectMany (t => t).Concat (ToTheGoal).ToArray ());
		Assert.Equal (10, Pref ("Moves"));
		Assert.True (Popup ("GameOver").activeSelf);
		Assert.Equal (("10", 0), (Text ("WorldRecord"), Pref ("Record1")));
	}

	[Fact]
	public void TimeAttackRecordsTheRealTime ()
	{
		Level (2, 1);
		Do ("wait 2");
		Do (ToTheGoal);
		// Time attack stores the time in seconds, writes only the Time-prefixed keys and shows it
		// as "5 s"; Record2 stays 0.
		Assert.Equal (5, Pref ("Time"));
		Assert.True (Popup ("RecordPopup").activeSelf);
		Assert.Equal ((5, 5, 1, 1), (Pref ("TimeRecord2"), Pref ("TimeBestMoves2"), Pref ("TimeUnlockedLevel"), Pref ("TimeCounter")));
		Assert.Equal ("5 s", Text ("YourRecord"));
		Assert.Equal (0, Pref ("Record2"));
	}

	[Fact]
	public void ColourModeKeepsItsOwnRecordsAndFigure ()
	{
		Level (3, 2);
		Assert.True (GameObject.Find ("Base").activeSelf);
		Do (ToTheGoal);
		Assert.Equal ("idle", GameObject.Find ("ColorCharacter").GetComponent<Animator> ().state);
		Assert.True (Popup ("RecordPopup").activeSelf);
		Assert.Equal ((4, 4, 1, 1), (Pref ("ColorRecord3"), Pref ("ColorBestMoves3"), Pref ("ColorUnlockedLevel"), Pref ("ColorCounter")));
		Assert.Equal (0, Pref ("Record3"));
	}

	[Fact]
	public void LevelTwentyFourShowsTheModeComplete ()
	{
		Level (24);
		// Level 24 takes six moves, 5, 4, 3, 2, 1 and 7, and ends the mode: SingleGameComplete
		// appears instead of RecordPopup.
		Do ("tap 5", "wait 1", "tap 4", "wait 1", "tap 3", "wait 1", "tap 2", "wait 1", "tap 1", "wait 1", "tap 7", "wait 3");
		Assert.Equal (6, Pref ("Moves"));
		Assert.True (Popup ("SingleGameComplete").activeSelf);
		Assert.False (Popup ("RecordPopup").activeSelf);
		Assert.NotNull (GameObject.Find ("ModeCompleteParticles(Clone)"));
		Assert.True (GameObject.Find ("Sleigh").GetComponent<Animator> ().enabled);
		Assert.Equal (1, Pref ("Ach15"));
	}

	[Fact]
	public void TeleportPadSpinsAndSendsThePlayerOnAndTheCloudToggles ()
	{
		Level (7);
		GameObject cloud = GameObject.Find ("Cloud").transform.GetChild (0).gameObject, pad = GameObject.Find ("Teleport");
		Quaternion turn = pad.transform.rotation;
		// Just after 1 s the cloud's child is hidden and the pad has turned; one second later the
		// child shows again.
		Do ("wait 1.05");
		Assert.False (cloud.activeSelf);
		Assert.NotEqual (turn.z, pad.transform.rotation.z);
		Do ("wait 1");
		Assert.True (cloud.activeSelf);
		Do ("tap 3", "wait 1", "tap 7", "wait 1");
		Vector3 floor = GameObject.Find ("FloorCude").transform.position, player = GameObject.Find ("Player").transform.position;
		// After tap 7 the player ends over FloorCude: same x and z, y not below it.
		Assert.Equal ((floor.x, floor.z), (player.x, player.z));
		Assert.True (player.y >= floor.y);
	}
}
