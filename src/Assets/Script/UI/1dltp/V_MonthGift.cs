/*
 * Holds the widgets M_MonthGift wires and fills; ItemIcon and ItemCount are indexed in parallel by
 * reward slot, and Atlas needs five entries for setUIInfo.
 */
using UnityEngine;

public class V_MonthGift : ViewBase {
	public UILabel Residue;
	public UILabel TotalDay;

	public MVCEventTrigger BuyBtn;
	public MVCEventTrigger RecieveBtn;
	public UIScrollView ScrollView;

	public GameObject Item;

	public GameObject RewardMC;

	public GameObject BuyWindow;
	public MVCEventTrigger BuyConfirmBtn;
	public MVCEventTrigger BuyCancelBtn;

	public UILabel Title;
	public UILabel[] ItemCount; //物品名称及数量 个数应该与物品个数一致
	public UISprite[] ItemIcon;

	public UIAtlas[] Atlas;
}
