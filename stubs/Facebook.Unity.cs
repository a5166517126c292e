// Stand-in for the Facebook SDK for Unity (Facebook.Unity): Init answers at once, a local user
// logs in unless switched to refuse, and a shared link is kept and answered as shared.
using System;
using System.Collections.Generic;

namespace Facebook.Unity {

	public delegate void InitDelegate ();

	public delegate void HideUnityDelegate (bool isUnityShown);

	public delegate void FacebookDelegate<T> (T result) where T : IResult;

	public interface IResult {
		string Error { get; }
		bool Cancelled { get; }
	}

	public interface ILoginResult : IResult {
	}

	public interface IShareResult : IResult {
		string PostId { get; }
	}

	public class AccessToken {

		public static AccessToken CurrentAccessToken { get; internal set; }

		public string UserId { get; internal set; }
		public IEnumerable<string> Permissions { get; internal set; }
	}

	/// <summary>Host/test: one link given to ShareLink.</summary>
	public class SharedLink {

		public string ContentDescription { get; internal set; }
	}

	public static class FB {

		class Result : ILoginResult, IShareResult {
			public string Error { get; set; }
			public bool Cancelled { get; set; }
			public string PostId { get; set; }
		}

		const string DefaultPostId = "local_post_1";
		static readonly List<SharedLink> shares = new List<SharedLink> ();

		/// <summary>Host/test: when true, login leaves the user logged out and answers cancelled.</summary>
		public static bool RefuseLogIn;

		/// <summary>Host/test: the post id a share answers with; null or empty for a share with no post id.</summary>
		public static string SharePostId = DefaultPostId;

		/// <summary>Host/test: the links shared, in order.</summary>
		public static IReadOnlyList<SharedLink> SharedLinks {
			get { return shares; }
		}

		public static bool IsInitialized { get; private set; }

		public static bool IsLoggedIn {
			get { return AccessToken.CurrentAccessToken != null; }
		}

		public static void Init (InitDelegate onInitComplete, HideUnityDelegate onHideUnity) {
			IsInitialized = true;
			if (onInitComplete != null) {
				onInitComplete ();
			}
		}

		public static void ActivateApp () {
			UnityEngine.Debug.Log ("Facebook: app activated");
		}

		public static void LogInWithReadPermissions (IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback) {
			Result result = new Result ();
			if (RefuseLogIn) {
				result.Cancelled = true;
			} else {
				AccessToken token = new AccessToken ();
				token.UserId = "local_user";
				token.Permissions = new List<string> (permissions);
				AccessToken.CurrentAccessToken = token;
			}
			if (callback != null) {
				callback (result);
			}
		}

		public static void ShareLink (Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback) {
			SharedLink share = new SharedLink ();
			share.ContentDescription = contentDescription;
			shares.Add (share);
			UnityEngine.Debug.Log ("Facebook: shared " + contentURL + " \"" + contentTitle + "\" \"" + contentDescription + "\"");
			Result result = new Result ();
			result.PostId = SharePostId;
			if (callback != null) {
				callback (result);
			}
		}

		/// <summary>Host/test: not initialised, logged out, login allowed, default post id, no share kept.</summary>
		public static void ResetStandIn () {
			IsInitialized = false;
			AccessToken.CurrentAccessToken = null;
			RefuseLogIn = false;
			SharePostId = DefaultPostId;
			shares.Clear ();
		}
	}
}
