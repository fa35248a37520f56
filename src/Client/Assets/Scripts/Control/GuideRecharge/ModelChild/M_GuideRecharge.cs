/*
 * Fills the VIP recharge prompt from the player's VIP level and the local sg_vip and sg_item
 * tables. It shows the current and next level, the gold still needed and the next level's gift
 * icons. Closing deletes this controller; recharge swaps it for the recharge screen when that
 * module is on.
 */
using UnityEngine;
using SimpleJSON;

public class M_GuideRecharge : ModelBase {
	public V_GuideRecharge Viewer;
	public C_GuideRecharge Controler;
	
	public void init()
	{
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this,"on_close_click", new EventData(this, null)));
		Viewer.RechargeBtn.onClick.Add(new EventDelegate(this, "on_RechargeBtn_click", new EventData(this, null)));
		setVipInfo();
	}
	
	public void Destroy ()
	{

	}
	
	public void on_close_click(EventData e)
	{
		_root.MVCManagerInc.del_control ("C_GuideRecharge");
	}
	
	public void on_RechargeBtn_click(EventData e)
	{
		bool rechargeOpen = _root.Modules["recharge"].AsBool;
		if(!rechargeOpen)
		{
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
			return;
		}
		
		_root.MVCManagerInc.del_control("C_GuideRecharge");
		C_Recharge rechargeCtrl = new C_Recharge();
		_root.MVCManagerInc.add_control("C_Recharge", rechargeCtrl);
	}
	
	private void setVipInfo()
	{
		int vipLevel = _root.UserInfo["vip"].AsInt;
		setVipLevel(Viewer.CurrentVipLevel, vipLevel);
		// The reward level is one above the current level, capped at 14: VIP 13 gives 14, and VIP
		// 14 stays at 14 and also hides the gold tip below.
		int rewardVipLevel = vipLevel + 1;
		if(rewardVipLevel > 14)
			rewardVipLevel = 14;
		setGift(rewardVipLevel);
		if(vipLevel>0)
		{
			string text = "VIP $X$ Ngày thứ ";
			Viewer.TitleTips.text = text.Replace("$X$",rewardVipLevel+"");
		}
		
		if(vipLevel == 14)
		{
			Viewer.VipTips.gameObject.SetActive(false);
			return;
		}
		
		string sql = "SELECT golds FROM sg_vip WHERE id = " + (vipLevel + 1);
		SQLiteQuery sldr = new SQLiteQuery (_root.ConnDBInc.DB, sql);
		if(sldr.Step())
		{
			int currentGold = _root.UserInfo["golds"].AsInt;
			int targetGold = sldr.GetInteger("golds");
			setVipLevel(Viewer.NextVipLevel, rewardVipLevel);
			string text = _root.getLanguageByCode(10454);
			// Shows target minus current gold: 1000 needed with 400 held shows 600.
			Viewer.VipTips.text = text.Replace("$X$",(targetGold - currentGold)+"");
		}
		sldr.Release();
	}
	
	private void setVipLevel(UISprite[] vipSprite, int level)
	{
		// Levels under 10 use one sprite and hide the second. From 10 up, the sprites show 1 and
		// then level minus 10, so 12 shows 1 and 2. The array needs two entries either way.
		if(level < 10)
		{
			vipSprite[0].spriteName = StringUtil.getVipSmallSpriteNameByVipLevel(level);
			vipSprite[1].gameObject.SetActive(false);
		}
		else
		{
			vipSprite[0].spriteName = StringUtil.getVipSmallSpriteNameByVipLevel(1);
			vipSprite[1].spriteName = StringUtil.getVipSmallSpriteNameByVipLevel(level - 10);
			vipSprite[1].gameObject.SetActive(true);
		}
	}
	
	private void setGift(int viplevel)
	{
		string sql = "SELECT G FROM sg_vip WHERE id = " + viplevel;
		SQLiteQuery sldr = new SQLiteQuery (_root.ConnDBInc.DB, sql);
		string g = string.Empty;
		if(sldr.Step ())
		{
			g = sldr.GetString ("G");
		}
		sldr.Release ();
		
		// Only the first |-separated part of G is the gift id; a missing row or a non-numeric part
		// leaves the id at 0.
		string[] gArr = g.Split (new char[]{'|'});
		string giftId = gArr[0];
		int giftIdValue;
		int.TryParse(giftId, out giftIdValue);
		
		sql = "SELECT rewarddata FROM sg_item WHERE id = " + giftIdValue;
		sldr = new SQLiteQuery (_root.ConnDBInc.DB, sql);
		while(sldr.Step())
		{
			string giftIcons = sldr.GetString("rewarddata");
			// Each comma-separated entry becomes one gift icon in the grid.
			string[] iconsArr = giftIcons.Split(new char[]{','});
			int iconLen = iconsArr.Length;
			Transform parent = Viewer.Grid.transform;
			for(int j = 0; j < iconLen; j++)
			{
				string iconName = iconsArr[j];
				Transform giftItem = Object.Instantiate(Viewer.GiftItem) as Transform;
				giftItem.parent = parent;
				giftItem.localPosition = Vector3.zero;
				giftItem.localScale = Vector3.one;
				C_CommonIcon iconCtrl = new C_CommonIcon();
				iconCtrl.Build(giftItem.gameObject, base.transform);
				iconCtrl.Modeler.setRewardInfo(iconName);
			}
			Viewer.Grid.Reposition();
		}
		sldr.Release();
	}
}
