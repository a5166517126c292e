// Stand-in for Unity's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms) as backed by
// Play Games: a local player who signs in unless switched to refuse, scores and achievement
// progress kept per id, the platform screens as log lines (none while signed out).
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms {

	public interface ILocalUser {
		bool authenticated { get; }
		void Authenticate (Action<bool> callback);
	}
}

namespace UnityEngine {

	public static class Social {

		class LocalUser : ILocalUser {
			public bool signedIn;

			public bool authenticated {
				get { return signedIn; }
			}

			/// <summary>The answer comes in the next frame.</summary>
			public void Authenticate (Action<bool> callback) {
				Engine.Later (() => {
					if (!RefuseSignIn) {
						signedIn = true;
					}
					if (callback != null) {
						callback (signedIn);
					}
				});
			}
		}

		static LocalUser user = new LocalUser ();
		static Dictionary<string, long> scores = new Dictionary<string, long> ();
		static Dictionary<string, double> progress = new Dictionary<string, double> ();

		/// <summary>Host/test: when true, Authenticate leaves the player signed out and answers false.</summary>
		public static bool RefuseSignIn;

		/// <summary>Host/test: the last score reported to each board while signed in.</summary>
		public static IReadOnlyDictionary<string, long> Scores {
			get { return scores; }
		}

		/// <summary>Host/test: the last progress reported to each achievement while signed in.</summary>
		public static IReadOnlyDictionary<string, double> Progress {
			get { return progress; }
		}

		public static ILocalUser localUser {
			get { return user; }
		}

		public static void ReportScore (long score, string board, Action<bool> callback) {
			if (user.signedIn) {
				scores[board] = score;
			}
			if (callback != null) {
				callback (user.signedIn);
			}
		}

		public static void ReportProgress (string achievementID, double value, Action<bool> callback) {
			if (user.signedIn) {
				progress[achievementID] = value;
			}
			if (callback != null) {
				callback (user.signedIn);
			}
		}

		public static void ShowLeaderboardUI () {
			if (!user.signedIn) {
				return;
			}
			string text = "Leaderboards:";
			foreach (KeyValuePair<string, long> s in scores) {
				text += " " + s.Key + "=" + s.Value;
			}
			Debug.Log (text);
		}

		public static void ShowAchievementsUI () {
			if (!user.signedIn) {
				return;
			}
			string text = "Achievements:";
			foreach (KeyValuePair<string, double> p in progress) {
				text += " " + p.Key + "=" + p.Value + "%";
			}
			foreach (KeyValuePair<string, int> a in GooglePlayGames.PlayGamesPlatform.AchievementSteps) {
				text += " " + a.Key + "=" + a.Value + " steps";
			}
			Debug.Log (text);
		}

		/// <summary>PlayGamesPlatform.SignOut signs the local player out.</summary>
		internal static void SignOut () {
			user.signedIn = false;
		}

		/// <summary>Host/test: signed out, sign-in allowed, nothing kept.</summary>
		public static void ResetStandIn () {
			user.signedIn = false;
			RefuseSignIn = false;
			scores.Clear ();
			progress.Clear ();
		}
	}
}
