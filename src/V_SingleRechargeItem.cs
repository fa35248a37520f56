/*
 * Inspector references read by M_SingleRechargeItem; RewardBtnColor and RewardBtnCollider are
 * switched together to grey out and disable the claim button, and CommonIconTrsf is cloned into
 * IconGrid.
 */
using UnityEngine;

public class V_SingleRechargeItem : ViewBase 
{
	
	public UILabel ActivityTitle;
	public UILabel ActivityDes;
	public UILabel ActivityTime;
	public MVCEventTrigger RewardBtn;
	public GrayColor RewardBtnColor;
	public BoxCollider RewardBtnCollider;
	public UILabel RewardBtnTips;
	public Transform RewardIconParent;
	public UISprite IconFrame;
	public UISprite IconSprite;
	public Transform FinishTip;
	public Transform CommonIconTrsf;
	public UIGrid IconGrid;
	public UIScrollView ScrollView;

	public V_SingleRechargeItem() 
	{
	}

}
