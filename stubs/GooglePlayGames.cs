// Stand-in for the Google Play Games sign-in service (GooglePlayGames.PlayGamesPlatform). Nothing is
// sent anywhere: sign-in answers with SignInSucceeds, and each call logs what it was given.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		static PlayGamesPlatform instance;

		/// <summary>What a sign-in answers: signed in unless a test sets otherwise.</summary>
		public static bool SignInSucceeds = true;
		public static bool DebugLogEnabled;

		public bool authenticated { get; private set; }
		public ILocalUser localUser { get { return this; } }

		public static PlayGamesPlatform Activate ()
		{
			instance = instance ?? new PlayGamesPlatform ();
			Social.Active = instance;
			return instance;
		}

		public void Authenticate (Action<bool> callback)
		{
			authenticated = SignInSucceeds;
			Debug.Log ("PlayGames: sign-in " + (authenticated ? "succeeded" : "failed"));
			callback (authenticated);
		}

		public void SignOut ()
		{
			authenticated = false;
			Debug.Log ("PlayGames: signed out");
		}

		public void ShowLeaderboardUI (string leaderboardId)
		{
			Debug.Log ("PlayGames: leaderboard " + leaderboardId);
		}

		public void ShowAchievementsUI ()
		{
			Debug.Log ("PlayGames: achievements");
		}

		public void ReportProgress (string achievementID, double progress, Action<bool> callback)
		{
			Debug.Log ("PlayGames: progress " + achievementID + " " + progress);
			callback (authenticated);
		}

		public void ReportScore (long score, string board, Action<bool> callback)
		{
			Debug.Log ("PlayGames: score " + score + " on " + board);
			callback (authenticated);
		}
	}
}
