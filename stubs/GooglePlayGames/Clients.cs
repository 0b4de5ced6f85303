// Stand-in for the Google Play Games plugin's clients: IPlayGamesClient; DummyClient, the editor's, which
// refuses sign-in and reports nothing; AndroidClient, the device's Play Games services, which signs in and
// keeps each leaderboard's best score and each achievement's progress for the run.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GooglePlayGames.BasicApi {
	public interface IPlayGamesClient {
		void Authenticate (Action<bool> callback);
		bool IsAuthenticated ();
		void SubmitScore (string lbId, long score, Action<bool> callback);
		void ReportProgress (string achId, double progress, Action<bool> callback);
		void ShowAchievementsUI ();
		void ShowLeaderboardUI (string lbId);
	}

	public class DummyClient : IPlayGamesClient {
		public void Authenticate (Action<bool> callback) {
			Debug.Log ("Play Games: no sign-in in the editor");
			callback (false);
		}

		public bool IsAuthenticated () {
			return false;
		}

		public void SubmitScore (string lbId, long score, Action<bool> callback) {
			callback (false);
		}

		public void ReportProgress (string achId, double progress, Action<bool> callback) {
			callback (false);
		}

		public void ShowAchievementsUI () {
		}

		public void ShowLeaderboardUI (string lbId) {
		}
	}
}

namespace GooglePlayGames.Android {
	using GooglePlayGames.BasicApi;

	public class AndroidClient : IPlayGamesClient {
		bool signedIn;
		Dictionary<string, long> bestScores = new Dictionary<string, long> ();
		Dictionary<string, double> achievements = new Dictionary<string, double> ();

		/// <summary>
		/// Sign-in always succeeds here, with no account prompt, whereas the real plugin's sign-in
		/// can fail or be cancelled and then reports false.
		/// </summary>
		public void Authenticate (Action<bool> callback) {
			signedIn = true;
			Debug.Log ("Play Games: signed in");
			callback (true);
		}

		public bool IsAuthenticated () {
			return signedIn;
		}

		public void SubmitScore (string lbId, long score, Action<bool> callback) {
			if (signedIn) {
				long best;
				bestScores [lbId] = bestScores.TryGetValue (lbId, out best) ? Math.Max (best, score) : score;
				Debug.Log ("Play Games: score " + score + " reported to " + lbId);
			}
			callback (signedIn);
		}

		public void ReportProgress (string achId, double progress, Action<bool> callback) {
			if (signedIn) {
				achievements [achId] = progress;
				Debug.Log ("Play Games: achievement " + achId + " at " + progress);
			}
			callback (signedIn);
		}

		/// <summary>
		/// Prints the stored progress instead of opening the Play Games achievements screen as the
		/// real plugin does.
		/// </summary>
		public void ShowAchievementsUI () {
			Debug.Log ("Play Games: achievements shown");
			foreach (KeyValuePair<string, double> achievement in achievements) {
				Debug.Log ("  " + achievement.Key + " " + achievement.Value);
			}
		}

		public void ShowLeaderboardUI (string lbId) {
			long best;
			Debug.Log ("Play Games: leaderboard " + lbId + " shown, best " + (bestScores.TryGetValue (lbId, out best) ? best.ToString () : "none"));
		}
	}
}
