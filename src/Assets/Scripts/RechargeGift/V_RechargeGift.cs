/*
 * Inspector references for the recharge gift screen: summary labels, the preview strip, the reward
 * detail popup with its buttons, and today's reward grid with its claim button.
 */
using UnityEngine;

public class V_RechargeGift : ViewBase
{
    public UILabel RechargeGold;
    public UILabel Tips;
    public UILabel StartTime;
    public UILabel RemainTime;
    public Transform PreviewItem;
    public UIScrollView PreviewScrollview;

    public GameObject rewardWindow;
    public UIGrid WindowGrid;
    public MVCEventTrigger WindowCloseBtn;
    public MVCEventTrigger WindowConfirmBtn;
    public Transform WindowItem;

    public UILabel Day;
    public UIGrid Grid;
    public MVCEventTrigger GetBtn;
    public UILabel GetText;
    public Transform RewardMC;
    public UIScrollView RewardScrollview;
}
