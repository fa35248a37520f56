/*
 * References that M_LuckyTurn drives. Buttons needs at least three entries, for bronze, silver and
 * gold. Item is cloned into Grid, and rewardMC is cloned for reward windows.
 */
using UnityEngine;

public class V_LuckyTurn : ViewBase
{

    public UILabel StartTime;//活动开始时间 
    public UILabel RemainTime;//活动剩余时间

    public MVCEventTrigger[] Buttons;
    public MVCEventTrigger FirestGetButton;
    public MVCEventTrigger TurnButton;
    public MVCEventTrigger RechargeBtn;  //充值按钮
    

    public Transform Item;
    public UIScrollView ScrollView;
    public UIGrid Grid;
    public UILabel RechargeMoney;  //需充值金额
    public UILabel LevelText; //等级
    public Transform rewardMC;
}
