/*
 * Inspector references for the VIP recharge prompt; each VIP sprite array needs two entries.
 */
using UnityEngine;

public class V_GuideRecharge : MonoBehaviour {
	
	public MVCEventTrigger CloseBtn;
	public MVCEventTrigger RechargeBtn;
	public UISprite[] CurrentVipLevel;
	public UISprite[] NextVipLevel;
	public UILabel VipTips;
	public UILabel TitleTips;
	public Transform GiftItem;
	public UIGrid Grid;
}
