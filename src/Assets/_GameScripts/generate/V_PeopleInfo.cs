/*
 * Holds the scene references for the player summary panel: labels, icon, experience bar and
 * buttons, which a model reads and binds.
 */
using UnityEngine;

public class V_PeopleInfo : MonoBehaviour {
    public UISprite Icon;
    public UILabel Name;
    public UILabel Level;
    public UILabel VipLevel;
    public UILabel Coin;
    public UILabel Gold;
    public UILabel Power;
    public UILabel Exp;
    public UILabel Physical;
    public UILabel Endurance;
    public UIProgressBar ExpProgress;
    public MVCEventTrigger BgClick;
    public MVCEventTrigger OnlineRewardBtn;
    public MVCEventTrigger GuildCopyInvacationBtn;
    public UILabel LeftTime;
    public GameObject OnlinerewardRed;
    public Transform InfoObj;
    public Transform CopyPoint_Captain;
    public Transform TipsPanel;
    public MVCEventTrigger VIPBtn;
}
