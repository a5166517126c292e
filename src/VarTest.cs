/*
 * Each frame, while GPGS_Manager.mp_Manager exists, writes its idP2 participant id (or "no id"),
 * numClient and connecting, plus GV.gameMode, into text fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class VarTest : MonoBehaviour
{
	public Text id;
	public Text ready;
	public Text numCLien;
	public Text connecting;
	public Text gamemode;

	void Update()
	{
		if (GPGS_Manager.mp_Manager) {
			if (GPGS_Manager.mp_Manager.idP2 != null) {
				id.text = GPGS_Manager.mp_Manager.idP2.ParticipantId;
			} else {
				id.text = "no id";
			}
			
			numCLien.text = GPGS_Manager.mp_Manager.numClient.ToString ();
			connecting.text = GPGS_Manager.mp_Manager.connecting.ToString ();
			gamemode.text = GV.gameMode.ToString ();
		}
	}
}
