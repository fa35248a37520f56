/*
 * Holds the NGUI references that the weekend shop model fills. These include three grid and scroll
 * view pairs (upcoming, buy and preview), the Item1 cell prefab and the Item2 buy-row prefab, the
 * open, not-open, preview and reward panels, the countdown and count labels, and the buttons the
 * model binds by name.
 */
using UnityEngine;

public class V_WeekenShop : ViewBase
{
    public UIScrollView ScrollView1;
    public UIScrollView ScrollView2;
    public UIScrollView PreviewScrollView;

    public UIGrid Grid1;
    public UIGrid Grid2;
    public UIGrid PreviewGrid;

    public Transform Item1;
    public Transform Item2;

    public GameObject HasOpenPanel;
    public GameObject NotOpenPanel;
    public GameObject PreviewPanel;
    public GameObject RewardPanel;

    public UILabel CoolTime1;
    public UILabel CoolTime2;
    public UILabel ChangeTimes;
    public UILabel RefreshTimes;
    public UILabel JadesoulCount;

    public UILabel RewardName;
    public UILabel RewardCount;
    public UISprite RewardIcon;
    public UILabel RewardIntro;

    public MVCEventTrigger PreviewBtn;
    public MVCEventTrigger PreviewPanelCloseBtn;
    public MVCEventTrigger RefreshBtn;
    public MVCEventTrigger RewardCloseBtn;
    public MVCEventTrigger RewardConfirmBtn;

    public V_WeekenShop()
    {
    }
}
