/*
 * Holds the serialized button, rank markers, icons and stat labels of one guild member row.
 */
using UnityEngine;
using SimpleJSON;
using System;
using Random=UnityEngine.Random;
public class V_GuildMemberItem : MonoBehaviour {
public MVCEventTrigger JunwuBtn;
public UILabel MemberName;
public GameObject[] Rank;
public UILabel Level;
public UISprite Icon;
public UISprite IconBg;
public UILabel ArenaRanking;
public UILabel PersonalContribute;
public UILabel LeftContribute;
public UILabel LeftPlayTimes;
public UILabel MemberStatus;
public UILabel OnJobStatus;
public UILabel Power;
}
