/*
 * Holds the title, input fields and close, confirm and cancel buttons of a guild input dialog.
 */
using UnityEngine;
using SimpleJSON;
public class V_GuildInput : MonoBehaviour {
public MVCEventTrigger CloseBtn;
public MVCEventTrigger ConfirmBtn;
public MVCEventTrigger CancelBtn;
/// <summary>
/// An array, so one dialog can show several input fields.
/// </summary>
public UIInput[] Input;
public UILabel Title;
		
}
