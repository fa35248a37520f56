/*
 * Holds the references for one guild copy point row: join and fight buttons, team and captain
 * details, icon and team count.
 */
using UnityEngine;
using SimpleJSON;
public class V_GuildCopyPointItem : MonoBehaviour {
public MVCEventTrigger JoinBtn;
public MVCEventTrigger FightBtn;
public UILabel Number;
public UILabel TeamName;
public UILabel CaptainName;
public UILabel CaptainLevel;
public UILabel GuildName;
public UILabel FightValue;
public GameObject WaitFightBtn;
public GameObject FirstLine;
public UISprite UserIcon;
public UILabel TeamsNum;

	}
