/*
 * Holds the chat screen's scene-assigned widgets: the tab arrays, the send bar with message and
 * name inputs, the message scroll view with ChatItemLeft and ChatItemRight, and a feedback section
 * with its own type buttons, tabs, input, list and success dialog.
 */
using UnityEngine;

public class V_Chat : MonoBehaviour 
{
    public MVCEventTrigger CloseBtn;

    public MVCEventTrigger[] TabBtns;
    public UISprite[] TabSprites;
    public UILabel[] TabLabels;
    public GameObject[] TabObjs;

    public GameObject  SendObj;
    public MVCEventTrigger SendBtn;
    public UIInput  SendMsg;
    public UIInput SendName;
    public MVCEventTrigger  ChangeIcon;
    
    public UIScrollView Scrollview;
    public Transform ChatItemLeft;
    public Transform ChatItemRight;


    //====意见反馈
    public UISprite[] FeedType;
    public MVCEventTrigger[] FeedTypeBtn;

    public Transform FeedTab;
    public UIInput InputContent;

    public MVCEventTrigger[] FeedTabBtn;
    public MVCEventTrigger FeedSend;
    public MVCEventTrigger FeedCloseBtn;
    public GameObject[] FeedTabObjs;
    public UILabel[] FeedTabLabel;
    public Transform FeedItem;
    public UIScrollView FeedScrollview;

    public GameObject FeedSuccessObj;
    public MVCEventTrigger FeedSuccessClose;
    public MVCEventTrigger FeedSuccessConfirm;
}
