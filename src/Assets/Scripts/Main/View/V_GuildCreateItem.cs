/*
 * Holds the button, label and guild detail fields for one row of the guild creation list.
 */
using UnityEngine;
using SimpleJSON;
public class V_GuildCreateItem : MonoBehaviour {
public MVCEventTrigger Btn;
public UILabel BtnLabel;
public UILabel Level;
public UILabel Name;
public UILabel Ranking;
public UILabel Notice;
public UILabel Members;
public UILabel Power;
public UILabel LeaderName;
public UILabel LeaderLevel;
	
}
