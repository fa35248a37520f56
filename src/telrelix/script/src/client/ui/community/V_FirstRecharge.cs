/*
 * Holds the first-recharge panel's scene references: item template, grid, buttons, reward window
 * prefab and labels.
 */
using UnityEngine;

public class V_FirstRecharge : ViewBase
{
	public Transform Item;
	public UIScrollView ScrollView;
	public UIGrid Grid;
	public MVCEventTrigger RechargerBtn;
	public MVCEventTrigger RecieveBtn;
	public Transform RewardWindow;
	public UILabel NeedGold;
	public UILabel MaxLimit;
	public GrayColor Gray;
	public UILabel RecieveLabel;
	public UILabel RechargeTimes;

}
