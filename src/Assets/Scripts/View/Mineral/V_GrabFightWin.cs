/*
 * Triggers for a victory result panel plus its Self object.
 */
using UnityEngine;

public class V_GrabFightWin : MonoBehaviour {
	public MVCEventTrigger FriendTeam;
	public MVCEventTrigger Replay;
	public MVCEventTrigger Report;
	public MVCEventTrigger Comfirm;
	public GameObject Self;
}
