/*
 * Holds the serialized buttons, tips panel, grid and item template for copy invitations.
 */
using UnityEngine;
using SimpleJSON;
public class V_GuildCopyInvitation : MonoBehaviour {
public MVCEventTrigger ReturnBtn;
public MVCEventTrigger ConfirmBtn;
public MVCEventTrigger RefreshBtn;
public Transform TipsPanel;
public UIGrid Grid;
public Transform InvitationItem;
		
}
