/*
 * Holds the serialized references for one guild copy point screen: team, invite, order,
 * auto-select, drop and hire buttons, templates, labels and popups.
 */
using UnityEngine;
using SimpleJSON;
using System;
using Random=UnityEngine.Random;
public class V_GuildCopyPoint : MonoBehaviour {
public MVCEventTrigger ReturnBtn;
public MVCEventTrigger CreateTeamBtn;
public MVCEventTrigger ChatBtn;
public MVCEventTrigger CloseBtn;
public MVCEventTrigger InvitationBtn;
public MVCEventTrigger OrderBtn;
public MVCEventTrigger AutoSelectBtn;
public MVCEventTrigger ViewDropBtn;
public MVCEventTrigger HireBtn;
public UILabel Coin;
public UIGrid Grid;
public Transform PointItem;
public Transform InvitationItem;
public Transform HireItem;
/// <summary>
/// Unlike the other fields, a plain serialized flag rather than a reference to a scene object.
/// </summary>
public bool IsCaptain;
public GameObject AutoSelected;
public UILabel TeamNum;
public UILabel GainCoins;
public UILabel CopyName;
public Transform RewardWindow;
public UITexture BossIcon;
public Transform TipsPanel;
public UILabel ReturnBtnLabel;
public Transform FightSortPanel;
public GameObject NoTeamTips;

}
