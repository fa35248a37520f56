/*
 * Scene references of the recharge screen. They cover the current and next VIP level with a
 * progress bar and tips, a scrollable table built from a recharge item template, a first-recharge
 * reward grid, and a month-card panel with its buy button. The class holds no logic.
 */
using UnityEngine;

public class V_Recharge : MonoBehaviour {

    public MVCEventTrigger CloseBtn;
    public MVCEventTrigger VipBtn;
    public MVCEventTrigger MonthGiftBtn;

    public UISprite CurrentVipLevel;
    public UISprite NextVipLevel;
    public UISprite NextVipLevel1;

    public UILabel ProgressLabel;
    public UIProgressBar ProgressBar;
    public UILabel RechargeTip1;
    public UILabel RechargeTip2;

    public UIScrollView ScrollView;
    public UITable Table;
    public Transform RechargeItem;

    public UIWidget RechargeBg;

    public GameObject FirstRechargeObj;
    public UILabel FirstRechargName;
    public UIScrollView FirstScrollView;
    public UIGrid Grid;
    public Transform IconItem;

    public GameObject MonthCardObj;
    public MVCEventTrigger BuyMonthCard;
}
