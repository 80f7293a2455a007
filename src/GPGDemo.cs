/*
 * Wraps Google Play Games sign-in, leaderboards and achievements. Start activates
 * PlayGamesPlatform and signs in automatically only when the network is reachable and the saved
 * LoginSuccess flag is positive; LogIn writes the outcome back to that flag. The leaderboard and
 * achievement buttons check the flag and show the NotSignedIn popup when it is below 1.
 * SignOkClick fades that popup out and hides it a second later. OnShowLeaderBoard and PostScore
 * pick a leaderboard from the saved Levels value, and UnlockAchievement maps a number to an
 * achievement id.
 */
using UnityEngine;
using System.Collections;
using GooglePlayGames;

public class GPGDemo : MonoBehaviour {

	private string leaderboard;

	public GameObject NotSignedIn;

	// Use this for initialization
	void Start()
	{
		PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.Activate();
		
		// A player who never signed in successfully, or whose last attempt failed, is not prompted
		// at startup; only the LogIn method can set the flag to 1.
		if (Application.internetReachability != NetworkReachability.NotReachable && PlayerPrefs.GetInt ("LoginSuccess") > 0) {
			LogIn();
		}
	}

	public void LogIn()
	{
		// The callback runs after the sign-in attempt completes, so the saved flag reflects the
		// latest attempt rather than the state at call time.
		Social.localUser.Authenticate(success => {
			if (success) {
				Debug.Log("Login Sucess"); 
				PlayerPrefs.SetInt ("LoginSuccess", 1);
			}
			else { 
				Debug.Log("Login failed");
				PlayerPrefs.SetInt ("LoginSuccess", 0);
			}
			
		});
	}

	public void OnShowLeaderBoard(){
		// This gate reads the saved flag, not Social.localUser.authenticated, so a stale flag of 1
		// skips the popup.
		if (PlayerPrefs.GetInt ("LoginSuccess") < 1) {
						NotSignedIn.SetActive (true);
						NotSignedIn.transform.GetChild (0).GetComponent<Animator> ().Play ("FadeIn");
				} else {
			// Levels values 1 to 24 select a leaderboard id. Any other value leaves leaderboard as
			// it was from an earlier call, or null on the first call.
			switch (PlayerPrefs.GetInt ("Levels")) {
			case 1:
				leaderboard = "YOUR_LEADERBOARD_ID_1";
				break;
			case 2:
				leaderboard = "YOUR_LEADERBOARD_ID_2";
				break;
			case 3:
				leaderboard = "YOUR_LEADERBOARD_ID_3";
				break;
			case 4:
				leaderboard = "YOUR_LEADERBOARD_ID_4";
				break;
			case 5:
				leaderboard = "YOUR_LEADERBOARD_ID_5";
				break;
			case 6:
				leaderboard = "YOUR_LEADERBOARD_ID_6";
				break;
			case 7:
				leaderboard = "YOUR_LEADERBOARD_ID_7";
				break;
			case 8:
				leaderboard = "YOUR_LEADERBOARD_ID_8";
				break;
			case 9:
				leaderboard = "YOUR_LEADERBOARD_ID_9";
				break;
			case 10:
				leaderboard = "YOUR_LEADERBOARD_ID_10";
				break;
			case 11:
				leaderboard = "YOUR_LEADERBOARD_ID_11";
				break;
			case 12:
				leaderboard = "YOUR_LEADERBOARD_ID_12";
				break;
			case 13:
				leaderboard = "YOUR_LEADERBOARD_ID_13";
				break;
			case 14:
				leaderboard = "YOUR_LEADERBOARD_ID_14";
				break;
			case 15:
				leaderboard = "YOUR_LEADERBOARD_ID_15";
				break;
			case 16:
				leaderboard = "YOUR_LEADERBOARD_ID_16";
				break;
			case 17:
				leaderboard = "YOUR_LEADERBOARD_ID_17";
				break;
			case 18:
				leaderboard = "YOUR_LEADERBOARD_ID_18";
				break;
			case 19:
				leaderboard = "YOUR_LEADERBOARD_ID_19";
				break;
			case 20:
				leaderboard = "YOUR_LEADERBOARD_ID_20";
				break;
			case 21:
				leaderboard = "YOUR_LEADERBOARD_ID_21";
				break;
			case 22:
				leaderboard = "YOUR_LEADERBOARD_ID_22";
				break;
			case 23:
				leaderboard = "YOUR_LEADERBOARD_ID_23";
				break;
			case 24:
				leaderboard = "YOUR_LEADERBOARD_ID_24";
				break;
			}
			((PlayGamesPlatform)Social.Active).ShowLeaderboardUI (leaderboard);
		}
	
	}

	public void OnShowAchievement(){
		if (PlayerPrefs.GetInt ("LoginSuccess") < 1) {
						NotSignedIn.SetActive (true);
						NotSignedIn.transform.GetChild (0).GetComponent<Animator> ().Play ("FadeIn");
				} else {
						((PlayGamesPlatform)Social.Active).ShowAchievementsUI ();
				}
	}

	public void SignOkClick(){
		// The popup is deactivated only after DisappearPop's one second wait, so the FadeOut
		// animation can play before the object disappears.
		NotSignedIn.transform.GetChild (0).GetComponent<Animator> ().Play ("FadeOut");

		StartCoroutine (DisappearPop ());
	}

	IEnumerator DisappearPop(){
		yield return new WaitForSeconds (1);
		NotSignedIn.SetActive (false);
	}

	/// <summary>
	/// Values 1 to 16 select an id; any other value reports progress against an empty string.
	/// </summary>
	public void UnlockAchievement(int achieve){

		string achievement = string.Empty;
		switch (achieve) {
		case 1:
			achievement = "YOUR_ACHIEVEMENT_ID_1";
			break;
		case 2:
			achievement = "YOUR_ACHIEVEMENT_ID_2";
			break;
		case 3:
			achievement = "YOUR_ACHIEVEMENT_ID_3";
			break;
		case 4:
			achievement = "YOUR_ACHIEVEMENT_ID_4";
			break;
		case 5:
			achievement = "YOUR_ACHIEVEMENT_ID_5";
			break;
		case 6:
			achievement = "YOUR_ACHIEVEMENT_ID_6";
			break;
		case 7:
			achievement = "YOUR_ACHIEVEMENT_ID_7";
			break;
		case 8:
			achievement = "YOUR_ACHIEVEMENT_ID_8";
			break;
		case 9:
			achievement = "YOUR_ACHIEVEMENT_ID_9";
			break;
		case 10:
			achievement = "YOUR_ACHIEVEMENT_ID_10";
			break;
		case 11:
			achievement = "YOUR_ACHIEVEMENT_ID_11";
			break;
		case 12:
			achievement = "YOUR_ACHIEVEMENT_ID_12";
			break;
		case 13:
			achievement = "YOUR_ACHIEVEMENT_ID_13";
			break;
		case 14:
			achievement = "YOUR_ACHIEVEMENT_ID_14";
			break;
		case 15:
			achievement = "YOUR_ACHIEVEMENT_ID_15";
			break;
		case 16:
			achievement = "YOUR_ACHIEVEMENT_ID_16";
			break;
		}
		// A progress of 100.0 in the Social API marks the achievement as fully unlocked; the
		// result callback ignores success or failure.
		Social.ReportProgress (achievement, 100.0, (bool success) => {
		});
	}

	public void PostScore(int score){

		// Same Levels-to-leaderboard mapping as OnShowLeaderBoard; an unmatched value keeps the
		// previous leaderboard.
		switch (PlayerPrefs.GetInt ("Levels")) {
		case 1:
			leaderboard = "YOUR_LEADERBOARD_ID_1";
			break;
		case 2:
			leaderboard = "YOUR_LEADERBOARD_ID_2";
			break;
		case 3:
			leaderboard = "YOUR_LEADERBOARD_ID_3";
			break;
		case 4:
			leaderboard = "YOUR_LEADERBOARD_ID_4";
			break;
		case 5:
			leaderboard = "YOUR_LEADERBOARD_ID_5";
			break;
		case 6:
			leaderboard = "YOUR_LEADERBOARD_ID_6";
			break;
		case 7:
			leaderboard = "YOUR_LEADERBOARD_ID_7";
			break;
		case 8:
			leaderboard = "YOUR_LEADERBOARD_ID_8";
			break;
		case 9:
			leaderboard = "YOUR_LEADERBOARD_ID_9";
			break;
		case 10:
			leaderboard = "YOUR_LEADERBOARD_ID_10";
			break;
		case 11:
			leaderboard = "YOUR_LEADERBOARD_ID_11";
			break;
		case 12:
			leaderboard = "YOUR_LEADERBOARD_ID_12";
			break;
		case 13:
			leaderboard = "YOUR_LEADERBOARD_ID_13";
			break;
		case 14:
			leaderboard = "YOUR_LEADERBOARD_ID_14";
			break;
		case 15:
			leaderboard = "YOUR_LEADERBOARD_ID_15";
			break;
		case 16:
			leaderboard = "YOUR_LEADERBOARD_ID_16";
			break;
		case 17:
			leaderboard = "YOUR_LEADERBOARD_ID_17";
			break;
		case 18:
			leaderboard = "YOUR_LEADERBOARD_ID_18";
			break;
		case 19:
			leaderboard = "YOUR_LEADERBOARD_ID_19";
			break;
		case 20:
			leaderboard = "YOUR_LEADERBOARD_ID_20";
			break;
		case 21:
			leaderboard = "YOUR_LEADERBOARD_ID_21";
			break;
		case 22:
			leaderboard = "YOUR_LEADERBOARD_ID_22";
			break;
		case 23:
			leaderboard = "YOUR_LEADERBOARD_ID_23";
			break;
		case 24:
			leaderboard = "YOUR_LEADERBOARD_ID_24";
			break;
		}

		// Here the check is the live authenticated state rather than the saved flag, so when
		// signed out the score is silently not sent.
		if(Social.localUser.authenticated)
		{ 
			Social.ReportScore(score, leaderboard , success =>
			                   {
				if(success)
				{
					Debug.Log("Update Score Success");
				}else{
					Debug.Log("Update Score Fail");}
				});
		}

		
	}
	
	public void OnLogOut()
	{
		((PlayGamesPlatform)Social.Active).SignOut ();
	}
}
