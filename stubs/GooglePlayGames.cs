// Stand-in for the Google Play Games plugin (GooglePlayGames, GooglePlayGames.BasicApi,
// GooglePlayGames.BasicApi.Multiplayer): platform set-up, sign-out, incremental achievements kept
// per id, and a real-time room with one opponent that the host or a test plays.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames {

	public class PlayGamesPlatform {

		static PlayGamesPlatform instance;
		static PlayGamesClientConfiguration configuration;
		static Dictionary<string, int> achievementSteps = new Dictionary<string, int> ();

		public static bool DebugLogEnabled;

		/// <summary>Host/test: the steps added to each incremental achievement while signed in.</summary>
		public static IReadOnlyDictionary<string, int> AchievementSteps {
			get { return achievementSteps; }
		}

		public static PlayGamesPlatform Instance {
			get {
				if (instance == null) {
					instance = new PlayGamesPlatform ();
				}
				return instance;
			}
		}

		public static void InitializeInstance (PlayGamesClientConfiguration config) {
			configuration = config;
		}

		public static PlayGamesPlatform Activate () {
			return Instance;
		}

		internal static InvitationReceivedDelegate InvitationDelegate {
			get { return configuration == null ? null : configuration.invitationDelegate; }
		}

		readonly RealTimeMultiplayerClient realTime = new RealTimeMultiplayerClient ();

		public RealTimeMultiplayerClient RealTime {
			get { return realTime; }
		}

		public void SignOut () {
			UnityEngine.Social.SignOut ();
		}

		public void IncrementAchievement (string achievementID, int steps, Action<bool> callback) {
			bool signedIn = UnityEngine.Social.localUser.authenticated;
			if (signedIn) {
				int kept;
				achievementSteps.TryGetValue (achievementID, out kept);
				achievementSteps[achievementID] = kept + steps;
			}
			if (callback != null) {
				callback (signedIn);
			}
		}

		/// <summary>Host/test: no configuration, no room, no invitation, nothing kept.</summary>
		public static void ResetStandIn () {
			instance = null;
			configuration = null;
			DebugLogEnabled = false;
			achievementSteps.Clear ();
		}
	}
}

namespace GooglePlayGames.BasicApi {

	public delegate void InvitationReceivedDelegate (Invitation invitation, bool shouldAutoAccept);

	public class PlayGamesClientConfiguration {

		internal InvitationReceivedDelegate invitationDelegate;

		public class Builder {

			readonly PlayGamesClientConfiguration config = new PlayGamesClientConfiguration ();

			public Builder WithInvitationDelegate (InvitationReceivedDelegate invitationDelegate) {
				config.invitationDelegate = invitationDelegate;
				return this;
			}

			public PlayGamesClientConfiguration Build () {
				return config;
			}
		}
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer {

	public class Participant {

		readonly string participantId;

		internal Participant (string participantId) {
			this.participantId = participantId;
		}

		public string ParticipantId {
			get { return participantId; }
		}
	}

	public class Invitation {
	}

	public interface RealTimeMultiplayerListener {
		void OnRoomSetupProgress (float percent);
		void OnRoomConnected (bool success);
		void OnLeftRoom ();
		void OnParticipantLeft (Participant participant);
		void OnPeersConnected (string[] participantIds);
		void OnPeersDisconnected (string[] participantIds);
		void OnRealTimeMessageReceived (bool isReliable, string senderId, byte[] data);
	}

	/// <summary>
	/// The room: at most one, holding the local player and, once connected, the opponent. Set-up
	/// is reported in the next frame; the other callbacks are made inside the call that causes them.
	/// </summary>
	public class RealTimeMultiplayerClient {

		readonly Participant self = new Participant ("p_self");
		readonly Participant opponent = new Participant ("p_opponent");
		readonly List<Invitation> invitations = new List<Invitation> ();
		readonly List<byte[]> sent = new List<byte[]> ();
		RealTimeMultiplayerListener room;
		bool connected;

		/// <summary>Host/test: whether an opponent is there to fill a new room (default true).</summary>
		public bool OpponentAvailable = true;

		/// <summary>Host/test: the bytes handed to the opponent, in the order sent.</summary>
		public IReadOnlyList<byte[]> Sent {
			get { return sent; }
		}

		/// <summary>Host/test: true while the opponent is connected in the room.</summary>
		public bool InRoom {
			get { return room != null && connected; }
		}

		public void CreateQuickGame (uint minOpponents, uint maxOpponents, uint variant, RealTimeMultiplayerListener listener) {
			Open (listener, OpponentAvailable);
		}

		public void CreateWithInvitationScreen (uint minOpponents, uint maxOpponents, uint variant, RealTimeMultiplayerListener listener) {
			Open (listener, OpponentAvailable);
		}

		/// <summary>Accepts the oldest pending invitation; without one, the opponent comes if available.</summary>
		public void AcceptFromInbox (RealTimeMultiplayerListener listener) {
			bool invited = invitations.Count > 0;
			if (invited) {
				invitations.RemoveAt (0);
			}
			Open (listener, invited || OpponentAvailable);
		}

		public void GetAllInvitations (Action<Invitation[]> callback) {
			callback (invitations.ToArray ());
		}

		public void ShowWaitingRoomUI () {
			UnityEngine.Debug.Log ("Play Games: waiting room");
		}

		public Participant GetSelf () {
			return room == null ? null : self;
		}

		public List<Participant> GetConnectedParticipants () {
			List<Participant> participants = new List<Participant> ();
			if (room != null) {
				participants.Add (self);
				if (connected) {
					participants.Add (opponent);
				}
			}
			return participants;
		}

		public void SendMessage (bool reliable, string participantId, byte[] data) {
			if (InRoom && participantId == opponent.ParticipantId) {
				sent.Add ((byte[])data.Clone ());
			}
		}

		public void LeaveRoom () {
			RealTimeMultiplayerListener left = room;
			room = null;
			connected = false;
			if (left != null) {
				left.OnLeftRoom ();
			}
		}

		/// <summary>The room's set-up is reported from the next frame on.</summary>
		void Open (RealTimeMultiplayerListener listener, bool opponentThere) {
			UnityEngine.Engine.Later (() => Setup (listener, opponentThere));
		}

		void Setup (RealTimeMultiplayerListener listener, bool opponentThere) {
			room = listener;
			connected = false;
			listener.OnRoomSetupProgress (50f);
			if (room != listener) {
				return;
			}
			if (opponentThere) {
				connected = true;
			} else {
				room = null;
			}
			listener.OnRoomConnected (opponentThere);
		}

		/// <summary>Host/test: the opponent sends bytes to the local player (ignored outside a room).</summary>
		public void OpponentSends (byte[] data, bool reliable = true) {
			if (InRoom) {
				room.OnRealTimeMessageReceived (reliable, opponent.ParticipantId, data);
			}
		}

		/// <summary>Host/test: the opponent invites the local player: pending, and the invitation delegate is told.</summary>
		public void OpponentInvites () {
			Invitation invitation = new Invitation ();
			invitations.Add (invitation);
			InvitationReceivedDelegate received = GooglePlayGames.PlayGamesPlatform.InvitationDelegate;
			if (received != null) {
				received (invitation, false);
			}
		}

		/// <summary>Host/test: the opponent leaves the room: OnParticipantLeft, then OnPeersDisconnected.</summary>
		public void OpponentLeaves () {
			RealTimeMultiplayerListener listener = room;
			if (listener != null && connected) {
				connected = false;
				listener.OnParticipantLeft (opponent);
				listener.OnPeersDisconnected (new string[] { opponent.ParticipantId });
			}
		}
	}
}
