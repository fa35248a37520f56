/*
 * Holds the invite and hire buttons and the player details shown in one guild copy invitation row.
 */
using UnityEngine;
using SimpleJSON;
public class V_GuildCopyInvitationItem : MonoBehaviour {
public MVCEventTrigger InvitationBtn;
public MVCEventTrigger HireBtn;
public UILabel PlayerName;
public UILabel GuildName;
public UILabel PlayerFight;
public UILabel PlayerLevel;
public UISprite PlayerIcon;
}
