// Stand-in for the Google Play Games plugin's social platform and its local user: each call goes to the
// client that PlayGamesClientFactory picks for this runtime.
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
		IPlayGamesClient client;

		// Makes Play Games the active social platform, one for the run.
		public static void Activate () {
			if (!(Social.Active is PlayGamesPlatform)) {
				Social.Active = new PlayGamesPlatform { client = PlayGamesClientFactory.GetPlatformPlayGamesClient () };
			}
		}

		public ILocalUser localUser { get { return this; } }
		public bool authenticated { get { return client.IsAuthenticated (); } }

		public void Authenticate (Action<bool> callback) {
			client.Authenticate (callback);
		}

		public void ReportProgress (string achievementID, double progress, Action<bool> callback) {
			client.ReportProgress (achievementID, progress, callback);
		}

		public void ReportScore (long score, string board, Action<bool> callback) {
			client.SubmitScore (board, score, callback);
		}

		public void ShowAchievementsUI () {
			client.ShowAchievementsUI ();
		}

		public void ShowLeaderboardUI (string lbId) {
			client.ShowLeaderboardUI (lbId);
		}
	}
}
