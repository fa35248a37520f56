/*
 * Inspector references read by M_GrowthProject: row and popup prefabs, grid, scroll view, buttons
 * and price labels.
 */
using UnityEngine;

public class V_GrowthProject : ViewBase {
	public Transform Item;
	public UIGrid Grid;
	public UIScrollView ScrollView ;
	public MVCEventTrigger RechargeBtn;
	public MVCEventTrigger BuyBtn;
	public Transform TipPanel ;
	public Transform RewardMC;
	public UILabel money;
	public UILabel kc;
	public UILabel txt_buyBtn;
	
	
}
