/*
 * Holds one shop row's widgets; M_MysticalShopItem sets its cost, currency sprite, name and
 * exchange button state.
 */
using UnityEngine;

public class V_MysticalShopItem : ViewBase {

	public Transform Item;
	public UILabel Name;
	public MVCEventTrigger ExchangeBtn;
	public UILabel ExchangeCount;
	public GrayColor GrayColor;
	public UILabel NeedCost;
	public UISprite CostType;
	public UILabel CostTypeText;
    public UIAtlas[] Atlas;
    public UIAtlas HeroBgAtlas;
}
