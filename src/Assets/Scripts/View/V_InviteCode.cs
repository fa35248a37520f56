/*
 * Holds the invite-code screen's input field and confirm trigger; it has no logic.
 */
using UnityEngine;

public class V_InviteCode : MonoBehaviour {

    public UIInput InputCode;
    
    public MVCEventTrigger ConfirmBtn;
}
