/*
 * Exercises the intro and menu scenes from a fresh install: cube animations, pop-up fades, mode
 * and level choice, sign-in, analytics and the frame-time label. Each test starts a scene with
 * Play.Start or Play.Level, presses MenuManager, GPG and Player methods through Program.Run, and
 * checks Host state, PlayerPrefs and logged output.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class MenuTests
{
	[Fact]
	public void IntroTurnsThePlanesAndNextOpensTheMenu ()
	{
		Start ("Profile");
		Do ("wait 5");
		Assert.Equal (8, CubesMoved ());
		Do ("press Profile_cube OnNextClick");
		Assert.Equal ("Menu", Host.Scene);
		// FromMenu must be stored as 0, not merely absent, because Host.Prefs is searched for the
		// key itself.
		Assert.Contains (Host.Prefs, p => p.Key == "FromMenu" && p.Value == 0);
	}

	[Fact]
	public void MenuCubeTurnsAndEachPopupOpensAndClosesTellingTheMenu ()
	{
		Start ("Menu");
		Do ("wait 5");
		Assert.Equal (24, CubesMoved ());
		// Each tuple names the MenuManager method that opens a pop-up, the one that closes it, and
		// the pop-up's object name.
		foreach (var (open, close, name) in new[] { ("palettes", "Palatersoff", "Palettes"), ("localMultip", "localMultipoff", "LocalMultip"), ("OnlineMultip", "OnlineMultipOff", "OnlineMultip"), ("ColorGameMode", "ColorGameModeoff", "ColorGameMode") }) {
			Do ("press MenuManager OnModeClick 0", "press MenuManager " + open);
			Assert.True (Popup (name).activeSelf);
			Assert.Equal ("FadeIn", Popup (name).transform.GetChild (0).GetComponent<Animator> ().state);
			Do ("press MenuManager " + close);
			Assert.Equal ("FadeOut", Popup (name).transform.GetChild (0).GetComponent<Animator> ().state);
			// MainPanel stays hidden while the pop-up fades out and returns only once 0.25 s have
			// passed.
			Assert.False (Popup ("MainPanel").activeSelf);
			Do ("wait 0.25");
			Assert.False (Popup (name).activeSelf);
			Assert.True (Popup ("MainPanel").activeSelf);
		}
	}

	[Fact]
	public void ModesShowTheirRecordsAndALevelPlayedShowsItsBest ()
	{
		Start ("Menu");
		Do ("press MenuManager OnModeClick 1");
		// Time attack shows its records in seconds and colour mode as move counts; with nothing
		// played the player's best is 0.
		Assert.Equal (("150 s", "0 s"), (Text ("WorldRecord1"), Text ("YourBest1")));
		Do ("press MenuManager OnModeClick 2");
		Assert.Equal (("10", "0"), (Text ("WorldRecord1"), Text ("YourBest1")));
		Do ("press MenuManager OnModeClick 0", "press MenuManager OnLevelClick 1", "wait 0.1");
		// Finishing level 1 in four moves and ending the demo returns to the Menu scene on
		// LevelPanel, where level 1's best now reads 4.
		Do ("tap 2", "wait 1", "tap 1", "wait 1", "tap 4", "wait 1", "tap 7", "wait 3.5", "press Player OnDemoEnd", "wait 0.1");
		Assert.Equal ("Menu", Host.Scene);
		Assert.True (Popup ("LevelPanel").activeSelf);
		Assert.Equal (("4", "4"), (Text ("WorldRecord1"), Text ("YourBest1")));
		Assert.Equal ("14", Text ("WorldRecord4"));
	}

	[Theory]
	[InlineData (0, 13, "Level13", 3)]
	[InlineData (1, 24, "Level24", 4)]
	[InlineData (3, 8, "Hotseat", 2)]
	public void ChoosingALevelLoadsItsSceneOnItsGrid (int mode, int level, string scene, int grid)
	{
		Level (level, mode);
		Assert.Equal ((scene, grid, level), (Host.Scene, Pref ("CurrentLevel"), Pref ("Levels")));
		Assert.Equal ((mode == 1 ? 1 : 0, mode == 3 ? 1 : 0), (Pref ("TimeAttack"), Pref ("isHotseat")));
	}

	[Fact]
	public void AutoLevelsStartFromTheirFirstAndTutorialAndSoundAreChosen ()
	{
		Start ("Menu");
		Do ("press MenuManager OnSoundClick");
		Assert.Equal (1, Pref ("Sound"));
		Do ("press MenuManager OnAutoClick", "wait 0.1");
		Assert.Equal (("Level1_1", 1, 1), (Host.Scene, Pref ("AutoLevels"), Pref ("CurrentLevel")));
		Start ("Menu");
		Do ("press MenuManager OnTutorialClick", "wait 0.1");
		Assert.Equal ("Tutorial2", Host.Scene);
	}

	[Fact]
	public void SignInLeaderboardAchievementsAndSignOut ()
	{
		Start ("Menu");
		GooglePlayGames.PlayGamesPlatform.SignInSucceeds = false;
		Do ("press GPG LogIn");
		Assert.Equal (0, Pref ("LoginSuccess"));
		// With sign-in failing, showing the leaderboard logs nothing and NotSignedIn opens;
		// SignOkClick closes it between 0.9 and 1.1 s later.
		Assert.DoesNotContain ("PlayGames: leaderboard", Log ("press GPG OnShowLeaderBoard", "press GPG OnShowAchievement"));
		Assert.True (Popup ("NotSignedIn").activeSelf);
		Do ("press GPG SignOkClick", "wait 0.9");
		Assert.True (Popup ("NotSignedIn").activeSelf);
		Do ("wait 0.2");
		Assert.False (Popup ("NotSignedIn").activeSelf);
		GooglePlayGames.PlayGamesPlatform.SignInSucceeds = true;
		// The level chosen here decides which leaderboard is shown, 9 in this case.
		Do ("press GPG LogIn", "press MenuManager OnLevelClick 9", "wait 0.1");
		Assert.Equal (1, Pref ("LoginSuccess"));
		string log = Log ("press GPG OnShowLeaderBoard", "press GPG OnShowAchievement", "press GPG OnLogOut");
		Assert.Equal ("PlayGames: leaderboard YOUR_LEADERBOARD_ID_9\nPlayGames: achievements\nPlayGames: signed out\n", log);
		Assert.False (Social.localUser.authenticated);
	}

	[Fact]
	public void AnalyticsSessionLogsAfterTwoSecondsAndEndsOnQuit ()
	{
		Start ("Menu");
		// The session starts within 1.9 s, while the opening event and page view are logged only
		// once 2 s have passed.
		string opened = Log ("wait 1.9"), events = Log ("wait 0.2");
		Assert.Contains ("Flurry: session started with YOUR_FLURRY_API_KEY", opened);
		Assert.DoesNotContain ("Flurry: event", opened);
		Assert.Equal ("Flurry: event Application is opened\nFlurry: page view\n", events);
		Assert.Equal ("Flurry: session ended\n", Log ("quit"));
	}

	[Fact]
	public void FrameTimeIsDrawn ()
	{
		Start ("Menu");
		Do ("wait 2");
		// 16.7 ms is one frame at 60 fps, 1000 / 60 rounded to a tenth.
		Assert.Equal (new[] { "16.7 ms (60 fps)" }, Host.Labels);
	}
}
