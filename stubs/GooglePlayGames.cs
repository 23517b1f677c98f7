// Stand-in for the Google Play Games sign-in service: signing in always succeeds, each
// leaderboard's best score and the unlocked achievements are kept in memory and printed; the
// "UI" prints what is kept. Also holds Status, the Google Play services type that
// Result.getStatus returns.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {

	public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
		public static PlayGamesPlatform Instance = new PlayGamesPlatform ();

		public readonly Dictionary<string, long> scores = new Dictionary<string, long> ();
		public readonly HashSet<string> achievements = new HashSet<string> ();

		/// <summary>
		/// Makes Play Games the Social platform.
		/// </summary>
		public static PlayGamesPlatform Activate () {
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser => this;
		public bool authenticated { get; private set; }

		public void Authenticate (Action<bool> callback) {
			authenticated = true;
			Console.WriteLine ("Play Games: signed in");
			callback (true);
		}

		public void ReportScore (long score, string board, Action<bool> callback) {
			if (!scores.TryGetValue (board, out long best) || score > best) scores[board] = score;
			Console.WriteLine ("Play Games: score " + score + " reported to " + board);
			callback (true);
		}

		public void ReportProgress (string achievementID, double progress, Action<bool> callback) {
			if (progress >= 100) achievements.Add (achievementID);
			Console.WriteLine ("Play Games: " + achievementID + " at " + progress + "%");
			callback (true);
		}

		public void ShowLeaderboardUI () =>
			Console.WriteLine ("Play Games leaderboards: " + string.Join (", ", scores.Select (s => s.Key + " " + s.Value)));

		public void ShowAchievementsUI () =>
			Console.WriteLine ("Play Games achievements: " + string.Join (", ", achievements));
	}
}

namespace Com.Google.Android.Gms.Common.Api {

	public class Status { }
}
