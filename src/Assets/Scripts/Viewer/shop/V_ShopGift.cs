/*
 * Scene references of one gift row, filled by M_ShopGift; Gray greys the row out once no purchases
 * remain.
 */
using UnityEngine;

public class V_ShopGift : MonoBehaviour
{

	public UILabel Name;
	public UILabel OriginalPrice;
	public UILabel Price;
	public UILabel Des;

    public MVCEventTrigger BuyBtn;
    public MVCEventTrigger IconBtn;

	public UISprite Icon;
	public UISprite IconBg;
	public UILabel BuyBtnLabel;

	public GrayColor Gray;

}
