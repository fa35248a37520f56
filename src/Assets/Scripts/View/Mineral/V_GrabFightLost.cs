/*
 * Triggers for a defeat result panel, one per follow-up action plus a confirm, and the Self
 * object.
 */
using UnityEngine;

public class V_GrabFightLost : MonoBehaviour {

	public MVCEventTrigger WeaponStrengthen;
	public MVCEventTrigger RoleStrengthen;
	public MVCEventTrigger GetNewRole;
	public MVCEventTrigger RaisePet;
	public MVCEventTrigger FriendTeam;
	public MVCEventTrigger FightReport;
	public MVCEventTrigger FightReplay;
	public MVCEventTrigger Comfirm;
	public GameObject Self;

}
