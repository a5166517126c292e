/*
 * Links a two-player Google Play Games real-time room to the game. Menu calls sign in and open a
 * room, and the platform then calls the listener methods. Once the room connects, each side sends
 * its ship and a random number, and comparing the two numbers sets the role stored in connecting.
 * During play the Send methods pack the shared sendInfo into a 20-byte message for the one
 * opponent, and OnRealTimeMessageReceived unpacks each message and, by its code, updates fields,
 * changes GV values or raises the static events. Leaving or losing the room resets connecting and
 * GV.gameMode to 0 and destroys the Player2 object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using System.Collections.Generic;
using System.IO;
using UnityEngine.UI;

public class GPGS_Manager : MonoBehaviour, RealTimeMultiplayerListener {

	/// <summary>
	/// Set in Awake, so the last instance to wake replaces it; the room calls pass it as the
	/// listener.
	/// </summary>
	public static GPGS_Manager mp_Manager;
	/// <summary>
	/// The connected participant other than the local player, set in OnRoomConnected; every send
	/// reads its ParticipantId, so no send may run before a room has connected.
	/// </summary>
	public GooglePlayGames.BasicApi.Multiplayer.Participant idP2;
	/// <summary>
	/// One outgoing record reused by every send: each method sets only its own fields, so the rest
	/// keep values from earlier messages.
	/// </summary>
	public SI sendInfo;
	public SI sendInfoPj2;
	public int shipP2;
	public int add;
	public Vector3 posP2;
	public int idCount;
	/// <summary>
	/// Random number from 0 to 1000 used for the role handshake (message code 5).
	/// </summary>
	public int numClient;
	/// <summary>
	/// 0 when idle, -1 once the waiting room is shown, then 1 or 2 after the handshake.
	/// </summary>
	public int connecting;

	public int wLvl = 1;

	public delegate void P2Actions(int num); public static event P2Actions ChangeWeapon; public static event P2Actions ChangeAdd; public static event P2Actions Explosion;
	public delegate void P2KillShip(int action, int id); public static event P2KillShip KillShip;
	public delegate void P2Spawn(int ship, int amount, float posy); public static event P2Spawn SpawnEnemy;
	public delegate void P2Move(int ship, float posx, float posy); public static event P2Move MoveEnemy;
	public delegate void Diff(); public static event Diff DifficultyGo;

	void Awake () {
		numClient = Random.Range (0, 1001);
		posP2 = new Vector3 (0, -70, 0);
		mp_Manager = this;
		sendInfo = new SI ();
		sendInfoPj2 = new SI ();

		// Invitations that arrive while the app runs are passed to OnInvitationReceived.
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().WithInvitationDelegate( OnInvitationReceived ).Build();
		PlayGamesPlatform.InitializeInstance(config);
		PlayGamesPlatform.DebugLogEnabled = false;
		PlayGamesPlatform.Activate ();
		// Keeps the manager and its listener role alive across scene loads between Menus and Game.
		DontDestroyOnLoad (this);
	}

	void Start () {
		Social.localUser.Authenticate ((bool success) => {
		});
	}

	/// <summary>
	/// The wire layout is three Int32 (n, i, a) then two Single (x, y), 20 bytes in all,
	/// little-endian; ReadInfo must read the fields in this same order.
	/// </summary>
	void WriteInfo(Stream stream, SI info) {
		BinaryWriter writer = new BinaryWriter(stream);
		writer.Write((int)info.n);
		writer.Write(info.i);
		writer.Write(info.a);
		writer.Write(info.x);
		writer.Write(info.y);
		writer.Flush();
	}

	SI ReadInfo(Stream stream) {
		BinaryReader reader = new BinaryReader(stream);
		SI info = new SI();
		info.n = reader.ReadInt32();
		info.i = reader.ReadInt32();
		info.a = reader.ReadInt32();
		info.x = reader.ReadSingle();
		info.y = reader.ReadSingle();
		return info;
	}

	public void SendPositions() {
		sendInfo.n = 11;
		sendInfo.x = GV.playerPos.x;
		sendInfo.y = GV.playerPos.y;
		byte[] bytes;

		using (MemoryStream ms = new MemoryStream()) {
			WriteInfo(ms, sendInfo);
			bytes = ms.ToArray();
		}

		// Position updates go unreliable (false) because they are resent on every moved frame; all
		// other sends are reliable.
		PlayGamesPlatform.Instance.RealTime.SendMessage(false, idP2.ParticipantId, bytes);
	}

	public void SendEnemyPositions(int id, float posx, float posy) {
		sendInfo.n = 12;
		sendInfo.i = id;
		sendInfo.x = posx;
		sendInfo.y = posy;
		byte[] bytes;

		using (MemoryStream ms = new MemoryStream()) {
			WriteInfo(ms, sendInfo);
			bytes = ms.ToArray();
		}

		PlayGamesPlatform.Instance.RealTime.SendMessage(true, idP2.ParticipantId, bytes);
	}

	/// <summary>
	/// Sends whatever code is passed in name; the receiver raises KillShip for code 9, with a as
	/// the action and i as the id.
	/// </summary>
	public void SendShipKill(int name, int action, int id) {
		sendInfo.n = name;
		sendInfo.a = action;
		sendInfo.i = id;
		byte[] bytes;

		using (MemoryStream ms = new MemoryStream()) {
			WriteInfo(ms, sendInfo);
			bytes = ms.ToArray();
		}

		PlayGamesPlatform.Instance.RealTime.SendMessage(true, idP2.ParticipantId, bytes);
	}

	public void SendInformation(int name, int num) {
		sendInfo.n = name;
		sendInfo.i = num;
		byte[] bytes;

		using (MemoryStream ms = new MemoryStream()) {
			WriteInfo(ms, sendInfo);
			bytes = ms.ToArray();
		}

		PlayGamesPlatform.Instance.RealTime.SendMessage(true, idP2.ParticipantId, bytes);
	}

	public void SendShipSpawn(int name, int ship, int amount, float posx) {
		sendInfo.n = name;
		sendInfo.i = ship;
		sendInfo.a = amount;
		sendInfo.x = posx;
		byte[] bytes;

		using (MemoryStream ms = new MemoryStream()) {
			WriteInfo(ms, sendInfo);
			bytes = ms.ToArray();
		}
		PlayGamesPlatform.Instance.RealTime.SendMessage (true, idP2.ParticipantId, bytes);
	}

    public void OnInvitationReceived(Invitation invitation, bool shouldAutoAccept) {
		// Accepts through the inbox UI only in the Menus scene; in any other scene the invitation
		// is left pending.
		if (SceneManager.GetActiveScene().name == "Menus") {
			PlayGamesPlatform.Instance.RealTime.AcceptFromInbox (mp_Manager);
		}
    }

	public void LookInvitations() {
		PlayGamesPlatform.Instance.RealTime.GetAllInvitations((Invitation[] invites) => {
			// Any pending invitation opens the inbox UI rather than joining a particular one.
			if (invites.Length > 0) {
				PlayGamesPlatform.Instance.RealTime.AcceptFromInbox (mp_Manager);
			}
		});
	}

	public void QuickPlayGo() {
		if (Social.localUser.authenticated) {
			// One opponent at minimum and at most, variant 0, so the room holds exactly two
			// players.
			PlayGamesPlatform.Instance.RealTime.CreateQuickGame (1, 1, 0, mp_Manager);
		} else {
			Social.localUser.Authenticate ((bool success) => {
				if (success) {
					PlayGamesPlatform.Instance.RealTime.CreateQuickGame (1, 1, 0, mp_Manager);
				} else {
					// A failed sign-in signs out and asks the object tagged Menu, if there is one,
					// to show its multiplayer error.
					PlayGamesPlatform.Instance.SignOut();
					GameObject Menu = GameObject.FindGameObjectWithTag ("Menu");
					if (Menu) {
						Menu.SendMessage ("ErrorMP");
					}
				}
			});
		}
	}

	public void ShowInvitations() {
		if (Social.localUser.authenticated) {
			PlayGamesPlatform.Instance.RealTime.AcceptFromInbox (mp_Manager);
		} else {
			Social.localUser.Authenticate ((bool success) => {
				if (success) {
					PlayGamesPlatform.Instance.RealTime.AcceptFromInbox (mp_Manager);
				} else {
					PlayGamesPlatform.Instance.SignOut();
					GameObject Menu = GameObject.FindGameObjectWithTag ("Menu");
					if (Menu) {
						Menu.SendMessage ("ErrorMP");
					}
				}
			});
		}
	}

	public void InviteFirendGo() {
		if (Social.localUser.authenticated) {
			PlayGamesPlatform.Instance.RealTime.CreateWithInvitationScreen (1, 1, 0, mp_Manager);
		} else {
			Social.localUser.Authenticate ((bool success) => {
				if (success) {
					PlayGamesPlatform.Instance.RealTime.CreateWithInvitationScreen (1, 1, 0, mp_Manager);
				} else {
					PlayGamesPlatform.Instance.SignOut();
					GameObject Menu = GameObject.FindGameObjectWithTag ("Menu");
					if (Menu) {
						Menu.SendMessage ("ErrorMP");
					}
				}
			});
		}
	}

	public void OnRoomSetupProgress (float progress) {
		// Shows the waiting room only on the first progress call; setting -1 stops later calls
		// from opening it again.
		if (connecting == 0) {
			
			connecting = -1;
			// show the default waiting room.
			PlayGamesPlatform.Instance.RealTime.ShowWaitingRoomUI ();
		}
	}

	public void OnRoomConnected (bool success) {
		GameObject Menu = GameObject.FindGameObjectWithTag ("Menu");
		// "Game" has no menu: a room joined from game over's Invitations goes on the same way.
		if (Menu || SceneManager.GetActiveScene().name == "Game") {
			if (success) {
				Participant playerMp = PlayGamesPlatform.Instance.RealTime.GetSelf ();
				List<Participant> participants = PlayGamesPlatform.Instance.RealTime.GetConnectedParticipants ();

				// In a two-player room this leaves the single opponent; with more players the last
				// other participant would be kept.
				foreach (Participant p in participants) {
					if (playerMp.ParticipantId != p.ParticipantId) {
						idP2 = p;
					}
				}

				// Ship names other than Ship0 to Ship3 send no code 0, so the peer keeps its
				// previous shipP2.
				if (GV.shipName == "Ship0") {
					SendInformation (0, 0);
				}
				if (GV.shipName == "Ship1") {
					SendInformation (0, 1);
				}
				if (GV.shipName == "Ship2") {
					SendInformation (0, 2);
				}
				if (GV.shipName == "Ship3") {
					SendInformation (0, 3);
				}
				// Starts the handshake; both sides send it, so each also receives the other's
				// number.
				SendInformation (5, numClient);
			} else if (Menu) {
				Menu.SendMessage ("ErrorMP");
			}
		}
	}

	public void OnRealTimeMessageReceived (bool isReliable, string senderId, byte[] data) {

		// Needs the full 20 bytes; shorter data is dropped and any extra bytes are ignored.
		if (data == null || data.Length < sizeof(int) * 3 + sizeof(float) * 2) {
			return;
		}

		using (MemoryStream ms = new MemoryStream(data)) {
			sendInfoPj2 = ReadInfo (ms);
		}

		if (sendInfoPj2.n == 0) {
			shipP2 = sendInfoPj2.i;
		} else if (sendInfoPj2.n == 1) {
			// A message with no handler subscribed (e.g. still in the menu) is skipped.
			ChangeWeapon?.Invoke (sendInfoPj2.i);
		} else if (sendInfoPj2.n == 2) {
			ChangeAdd?.Invoke (sendInfoPj2.i);
			// Stores the value as well as raising the event, so the value survives when no handler
			// is subscribed.
			add = sendInfoPj2.i;
		} else if (sendInfoPj2.n == 3) {
			Explosion?.Invoke (sendInfoPj2.i);
		} else if (sendInfoPj2.n == 4) {
			wLvl = sendInfoPj2.i;
		} else if (sendInfoPj2.n == 5) {
			// Equal numbers would give both sides the same role, so this side rolls again and
			// resends; the peer sees the same tie and does the same.
			if (numClient == sendInfoPj2.i) {
				numClient = Random.Range (0, 1001);
				SendInformation (5, numClient);
			} else {
				// For example, local 700 against 300 gives 1 and local 300 against 700 gives 2, so
				// the two sides end with different values.
				if (numClient > sendInfoPj2.i) {
					connecting = 1;
				} else {
					connecting = 2;
				}
				GameObject Menu = GameObject.FindGameObjectWithTag ("Menu");
				if (Menu) {
					Menu.SendMessage ("PlayMP");
				} else if (SceneManager.GetActiveScene().name == "Game") {
					// As UI_Menu.PlayMP, from game over where time runs slowed.
					GV.gameMode = 2;
					Time.timeScale = 1;
					SceneManager.LoadScene ("Game");
				}
			}	
		} else if (sendInfoPj2.n == 6) {
			SpawnEnemy?.Invoke (sendInfoPj2.i, sendInfoPj2.a, sendInfoPj2.x);
		} else if (sendInfoPj2.n == 7) {
			// Places the P2shot6 transform held on SP at the last position received with code 11
			// and activates it.
			SP.P2shot6.position = mp_Manager.posP2;
			SP.P2shot6.gameObject.SetActive (true);
		} else if (sendInfoPj2.n == 8) {
			SP.P2shot5.position = mp_Manager.posP2;
			SP.P2shot5.gameObject.SetActive (true);
		} else if (sendInfoPj2.n == 9) {
			KillShip?.Invoke (sendInfoPj2.a, sendInfoPj2.i);
		} else if (sendInfoPj2.n == 11) {
			// Code 11 only stores the position; nothing here moves an object with it.
			posP2 = new Vector3 (sendInfoPj2.x, sendInfoPj2.y, 0);
		} else if (sendInfoPj2.n == 12) {
			MoveEnemy?.Invoke (sendInfoPj2.i, sendInfoPj2.x, sendInfoPj2.y);
		} else if (sendInfoPj2.n == 13) {
			GV.difficulty = sendInfoPj2.i;
			DifficultyGo?.Invoke ();
		}
    }
    // This method gets called when the player is no longer focused on the game app (focusStatus == false)
    // or if the player has given focus to the game app (focusStatus == true).
    // Let's use this method to reset the game state, so that we dont have errors.
    void OnApplicationFocus(bool focusStatus) {

		if (focusStatus == true) {
		} else {
			if (SceneManager.GetActiveScene ().name == "Game") {
				// Losing focus during Game leaves the room and clears the multiplayer state, the
				// same way the leave callbacks below do.
				PlayGamesPlatform.Instance.RealTime.LeaveRoom ();

				GameObject Player2 = GameObject.FindGameObjectWithTag ("Player2");
				if (Player2) {
					Destroy (Player2);
				}
				connecting = 0;
				GV.gameMode = 0;
			}
		}
    }

    public void OnLeftRoom() {
		connecting = 0;
		GV.gameMode = 0;

		GameObject Player2 = GameObject.FindGameObjectWithTag ("Player2");
		if (Player2) {
			Destroy (Player2);
		}
    }

    public void OnParticipantLeft(Participant participant) {
		connecting = 0;
		GV.gameMode = 0;

		GameObject Player2 = GameObject.FindGameObjectWithTag ("Player2");
		if (Player2) {
			Destroy (Player2);
		}
		PlayGamesPlatform.Instance.RealTime.LeaveRoom ();
	}

	public void OnPeersConnected (string[] participantIds) {
	}
	public void OnPeersDisconnected (string[] participantIds) {
		connecting = 0;
		GV.gameMode = 0;

		GameObject Player2 = GameObject.FindGameObjectWithTag ("Player2");
		if (Player2) {
			Destroy (Player2);
		}
		PlayGamesPlatform.Instance.RealTime.LeaveRoom ();
	}
}
