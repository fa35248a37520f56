/*
 * Holds the serialized references for the guild main screen: navigation, module and upgrade
 * buttons, level labels in an array, guild info labels, and the menu and upgrade popups.
 */
using UnityEngine;
using SimpleJSON;
public class V_GuildMain : MonoBehaviour {
public MVCEventTrigger AnnouncementBtn;
public MVCEventTrigger MessageBtn;
public MVCEventTrigger OtherGuildsBtn;
public MVCEventTrigger GangFightBtn;
public MVCEventTrigger[] ModuleBtns;
public MVCEventTrigger[] UpgradeBtns;
public UILabel[] Levels;
public UILabel Announcement;
public UILabel GuildName;
public UILabel PersonalContribution;
public UILabel GuildNum;
public UILabel GuildExp;
public Transform GuildBtnMenu;
public Transform UpgradePop;
public UILabel ArmyFightTips;
		
}
