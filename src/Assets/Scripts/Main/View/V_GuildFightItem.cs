/*
 * Holds the references for one guild fight row: a name, icon and win and lose transforms for each
 * side, plus a round label and fight info button.
 */
using UnityEngine;
using SimpleJSON;
using System;
using Random=UnityEngine.Random;
public class V_GuildFightItem : MonoBehaviour {
	public UILabel LeftName;
	public UILabel RightName;
	public Transform WinLeftMc;
	public Transform LoseLeftMc;
	public Transform WinRightMc;
	public Transform LoseRightMc;
	public UISprite LeftIconMc;
	public UISprite RightIconMc;
	public UILabel RoundNum;
	public Transform FightInfoMc;
	public MVCEventTrigger FightInfoBtn;
	
}
