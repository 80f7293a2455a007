/*
 * Checks hotseat play (mode 3) from a fresh install: each test opens a level through Play.Level,
 * drives taps, swipes and waits through Program.Run, then compares HotseatManager.turn,
 * PlayerPrefs counters and scene texts.
 */
using UnityEngine;
using Xunit;
using static Play;

public class HotseatTests
{
	[Fact]
	public void TurnsPassAfterThreeMovesAndASwipeAndWhiteWins ()
	{
		Level (1, 3);
		Do ("wait 2");
		Assert.True (GameObject.Find ("HUD").activeSelf);
		Do ("swipe 5 up", "wait 1.2", "tap 4", "wait 1", "tap 7", "wait 1", "tap 4");
		var manager = GameObject.Find ("Manager").GetComponent<HotseatManager> ();
		// Read straight after the third tap, before any wait: the turn is still 0 here and reads 1
		// only after the next second has passed.
		Assert.Equal (0, manager.turn);
		Do ("wait 1");
		Assert.Equal ((1, 4, 3), (manager.turn, Pref ("ACurrentIndex"), Pref ("Moves")));
		Do ("tap 6", "wait 1", "tap 9", "wait 1", "tap 8", "wait 1");
		Assert.Equal ((4, 8), (Pref ("ACurrentIndex"), Pref ("PCurrentIndex")));
		Assert.True (Popup ("GameOver").activeSelf);
		Assert.Equal ("WHITE WINS", Text ("WinnerText"));
		Assert.Equal (1, Pref ("Ach7"));
	}

	[Fact]
	public void WithoutASwipeTheTurnStaysAndAFourthTapDoesNothing ()
	{
		Level (1, 3);
		Do ("tap 4", "wait 1", "tap 7", "wait 1", "tap 4", "wait 1", "tap 7", "wait 1");
		var manager = GameObject.Find ("Manager").GetComponent<HotseatManager> ();
		// Without the swipe the fourth tap changes nothing: ACurrentIndex stays at 4 from the
		// third tap, while Moves and turn stay 0.
		Assert.Equal ((0, 4, 0), (manager.turn, Pref ("ACurrentIndex"), Pref ("Moves")));
		Assert.False (manager.Pieces[1].enabled);
	}

	[Fact]
	public void WithAMouseRedStepsDownButNotAcrossTheEndOfARow ()
	{
		Level (1, 3);
		// Switches input to the mouse for this test only; Play.Start sets it back to true for the
		// next one.
		Host.TouchScreen = false;
		Do ("tap 4", "wait 1", "tap 7", "wait 1", "tap 6", "wait 1");
		Assert.Equal ((7, 1), (Pref ("ACurrentIndex"), Pref ("Moves")));
	}

	[Fact]
	public void OnABoardCentredOnTheOriginRedWalksAllTheWayOntoWhitesTile ()
	{
		Level (7, 3);
		Centre ();
		Do ("tap 2", "wait 1", "tap 3", "wait 1");
		Assert.True (On ("RED", "3"));
		Do ("tap 4", "wait 1");
		Assert.Equal (4, Pref ("ACurrentIndex"));
		Assert.True (On ("RED", "4"));
	}

	[Fact]
	public void RedReachingTheGoalWins ()
	{
		Level (1, 3);
		string log = Log ("tap 4", "wait 1", "tap 7", "wait 1", "tap 8", "wait 1");
		Assert.Equal ("RED WINS", Text ("WinnerText"));
		Assert.DoesNotContain ("ACHIEVEMENT_ID_7", log);
	}
}
