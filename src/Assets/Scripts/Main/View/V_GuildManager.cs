/*
 * Holds the serialized close button and menu buttons of the guild manager.
 */
using UnityEngine;
using SimpleJSON;

public class V_GuildManager : MonoBehaviour {
public MVCEventTrigger CloseBtn;
public MVCEventTrigger[] BtnMenu;

}
