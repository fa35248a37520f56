/*
 * Scene references of one prop row, filled by M_ShopProp, with its buy button.
 */
using UnityEngine;

public class V_ShopProp : MonoBehaviour
{

	public UISprite Icon;
	public UISprite IconBg;
	public UILabel Name;
	public UILabel Des;
	public UILabel Price;
    public UILabel MaxNumTip;

    public MVCEventTrigger BuyBtn;
}
