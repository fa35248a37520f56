/*
 * Same trigger set as the grab victory panel, plus Self.
 */
using UnityEngine;

public class V_OccupyFightWin : MonoBehaviour {

	public MVCEventTrigger FriendTeam;
	public MVCEventTrigger Replay;
	public MVCEventTrigger Report;
	public MVCEventTrigger Comfirm;
	public GameObject Self;
}
