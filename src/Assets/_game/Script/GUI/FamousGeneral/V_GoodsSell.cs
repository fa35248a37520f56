/*
 * Holds the inspector-assigned buttons, list templates, scroll grid, labels and panels of the
 * goods-selling screen for other code to reach; it has no logic.
 */
using UnityEngine;

public class V_GoodsSell : MonoBehaviour {
	public MVCEventTrigger ReturnBtn;
	public MVCEventTrigger StarSortBtn;
	public MVCEventTrigger SellBtn;
	public MVCEventTrigger SelectAllBtn;
	public MVCEventTrigger InvertSelectBtn;
	public Transform SellItem;
	public Transform SpSellItem;
	public UIGrid ScrollGrid;
	public UIScrollView Scroll;
	public UILabel SellNum;
	public UILabel SellMoney;
	public Transform SellByStar;
	public Transform HeroSellItem;
	public Transform TipsPanel;
}
