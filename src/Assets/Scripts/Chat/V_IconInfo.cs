/*
 * Holds the player popup's widgets: the action buttons, a back button beside close, the player's
 * icon and stats, and a leave-message panel with two close buttons and an input.
 */
using UnityEngine;

public class V_IconInfo : MonoBehaviour 
{
    public MVCEventTrigger CloseBtn;

    public MVCEventTrigger CheckInfoBtn;
    public MVCEventTrigger AddFriendBtn;
    public MVCEventTrigger ChatBtn;
    public MVCEventTrigger AddBlackBtn;
    public MVCEventTrigger LeaverMsgBtn;

    public MVCEventTrigger BackBtn;

    public UISprite Icon;
    public UISprite IconBg;
    public UILabel Name;
    public UILabel Level;
    public UILabel Power;

    public GameObject LeaveMsgObj;
    public MVCEventTrigger LeaveMsgCloseBtn;
    public MVCEventTrigger LeaveMsgSendBtn;
    public MVCEventTrigger LeaveMsgClose1Btn;
    public UIInput LeaveMsgInput;
   
}
