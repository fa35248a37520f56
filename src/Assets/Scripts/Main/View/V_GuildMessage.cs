/*
 * Holds the serialized buttons, input field, labels, item template and grid for guild messages.
 */
using UnityEngine;
using SimpleJSON;
public class V_GuildMessage : MonoBehaviour {
public MVCEventTrigger CloseBtn;
public MVCEventTrigger MessageBtn;
public UIInput Input;
public UILabel LeftTimes;
public UILabel Keepdays;
public Transform ItemObj;
public UIGrid Grid;
}
