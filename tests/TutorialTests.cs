/*
 * Walks through the Tutorial2 scene: step hints Tap1 to Tap5, a two-second hold on the obstacle
 * that pauses time and asks whether to remove it, a gem pickup, and the goal, plus steps on a
 * board moved by Play.Centre.
 */
using UnityEngine;
using Xunit;
using static Play;

public class TutorialTests
{
	static bool Hint (int number)
	{
		return Popup ("Tap" + number).activeSelf;
	}

	[Fact]
	public void HintsFollowTheStepsTheObstacleIsRemovedAndTheGoalEndsIt ()
	{
		Start ("Tutorial2");
		Do ("wait 0.1");
		Assert.True (Hint (1));
		Do ("tap 5", "wait 1.5");
		Assert.Equal ((5, "1"), (Pref ("CurrentIndex"), Text ("MovesTxt")));
		Assert.True (Hint (2));
		GameObject obstacle = GameObject.Find ("Obstacle");
		// A hold of 2.1 s opens ObsPopup and sets Time.timeScale to 0 until the player answers.
		Do ("hold Obstacle 2.1");
		Assert.True (Popup ("ObsPopup").activeSelf);
		Assert.Equal (0f, Time.timeScale);
		Do ("press Player OnYesClick");
		Assert.False (obstacle.activeInHierarchy);
		Assert.True (Hint (3));
		Assert.Equal (1f, Time.timeScale);
		GameObject gem = GameObject.Find ("Gem");
		string log = Log ("tap 1", "wait 1.5");
		Assert.Contains ("sound: gemHit", log);
		Assert.False (gem.activeInHierarchy);
		Assert.True (Hint (4));
		Do ("tap 4", "wait 1.5");
		Assert.True (Hint (5));
		Assert.False (Popup ("GameOver").activeSelf);
		Do ("tap 7", "wait 1.5");
		Assert.True (Popup ("GameOver").activeSelf);
		Assert.Equal ("4", Text ("MovesTxt"));
	}

	[Fact]
	public void AHoldShorterThanTwoSecondsStartsAgainAndNoKeepsTheObstacle ()
	{
		Start ("Tutorial2");
		// A hold before the first step opens nothing; a 1.5 s hold, or two interrupted by a hold
		// elsewhere, do not add up to the needed time either.
		Do ("hold Obstacle 2.5");
		Assert.False (Popup ("ObsPopup").activeSelf);
		Do ("tap 5", "wait 1.5", "hold Obstacle 1.5", "wait 1");
		Assert.False (Popup ("ObsPopup").activeSelf);
		Do ("hold Obstacle 1.5", "hold 2 0.1", "hold Obstacle 1.5");
		Assert.False (Popup ("ObsPopup").activeSelf);
		Do ("hold Obstacle 2.1");
		Assert.True (Popup ("ObsPopup").activeSelf);
		Do ("press Player OnNoClick");
		Assert.True (GameObject.Find ("Obstacle").activeInHierarchy);
		Assert.False (Popup ("ObsPopup").activeSelf);
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void OnABoardCentredOnTheOriginStepsWalkAllTheWayButNotAcrossTheEndOfARow ()
	{
		Start ("Tutorial2");
		Centre ();
		// Tap 1 is refused from the start tile, so CurrentIndex stays 3.
		Do ("tap 1", "wait 1.5");
		Assert.Equal (3, Pref ("CurrentIndex"));
		Do ("tap 2", "wait 1.5", "tap 4", "wait 1.5", "tap 3", "wait 1.5");
		// Tap 3 from tile 4 is refused because it would cross the end of a row.
		Assert.Equal (4, Pref ("CurrentIndex"));
		Assert.True (On ("Player", "4"));
	}
}
