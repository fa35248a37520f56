/*
 * Holds the mystical shop window widgets that M_MysticalShop fills; Item, RewardMC and TipPanel
 * are prefabs it instantiates for rows, rewards and confirmations.
 */
using UnityEngine;

public class V_MysticalShop : ViewBase {
    public Transform Item;
    public UIGrid Grid;
    public UIScrollView ScrollView;
    public UILabel jadesoulCount;
    public UILabel coolTime;
    public UILabel refreshInfo;
    public MVCEventTrigger RefreshBtn;
    public GameObject[] RefreshTips;
    public MVCEventTrigger RefineBtn;
    public GameObject CoolTimeTips;
    public GameObject MaxFreeTips;
    public Transform RewardMC;
    public Transform TipPanel;
}
