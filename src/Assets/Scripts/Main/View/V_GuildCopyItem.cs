/*
 * Holds the serialized buttons, name, icons, team count, condition text and gray tint of one copy
 * entry.
 */
using UnityEngine;
using SimpleJSON;
public class V_GuildCopyItem : MonoBehaviour {
public MVCEventTrigger IconBtn;
public MVCEventTrigger CheckDropBtn;
public UILabel Name;
public UISprite Icon;
public UITexture BossIcon;
public UILabel TeamNum;
public UILabel ConditionDesc;
public GrayColor GrayColor;
		
}
