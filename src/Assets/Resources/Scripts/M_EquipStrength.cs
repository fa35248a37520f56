/*
 * Drives the equipment strengthen screen: setInfo fills the V_EquipStrength view from a Goods
 * item, a strengthen click sends request 13-4, and Php_13_4 handles the reply. On success the bag,
 * hero list and purse are updated, the item is reloaded, and a hammer animation runs, followed
 * after Viewer.TimeInvoke seconds by a success popup with the levels gained and a fresh setInfo.
 * init must run before use, and Destroy removes the listener.
 */
using UnityEngine;
using SimpleJSON;

public class M_EquipStrength : ModelBase
{
	
	public V_EquipStrength Viewer;
	public C_EquipStrength Controler;
	
	private string parentName;
	private string backId;
	/// <summary>
	/// 1 when opened from the equipment bag; any other value returns to the squad view on close.
	/// </summary>
	private int markTag = 0;
	
	private Goods goodinfo;
	/// <summary>
	/// Strengthen level recorded when a request is sent, later subtracted from the new level to get
	/// the levels gained.
	/// </summary>
	private int latestLevel;
	
	private bool animationBoo = false;
	
	
	public void init()
	{
		EventCenter.instance().asyn_add(this, "Php_13_4");
		
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "CloseBtn")));
		Viewer.StrengthBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "StrengthBtn")));
		Viewer.AutoStrengthBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "AutoStrengthBtn")));
	}
	
	
	private void on_click(EventData e)
	{
		if(animationBoo == true)
		{
			return;
		}
		switch(e.Name)
		{
		case "CloseBtn":
			if(markTag == 1)
			{
				_root.MVCManagerInc.add_control("C_EquipBag", null);
			}
			else
			{
				_root.MVCManagerInc.add_control("C_Squad", null);
				_root.MVCManagerInc.hide_control("C_PeopleInfo");	
			}
			_root.MVCManagerInc.del_control("C_EquipStrength");
			break;
		case "StrengthBtn":
			strength(0);
			break;
		case "AutoStrengthBtn":
			strength(1);
			break;
		}
	}
	
	
	public void setInfo(Goods good,  int _markTag)
	{
		markTag = _markTag;
		
		backId = good.getBackId();
		goodinfo = good;
		int count = good.getStars();
		Viewer.Name.text = ColorBgUtil.getNameColorBgIndex(good.getColor()) +good.getName();
		Viewer.Name2.text = good.getName();
		Viewer.Icon.spriteName = goodinfo.getSmallIcon();
		Viewer.Quality.text = good.getQuality().ToString();
		Viewer.IconBg.spriteName = ColorBgUtil.getBgColor1ByIndex(good.getColor());
		
		// Example: 3 stars with 5 star objects shows the first three and hides the other two.
		for(int i = 0,len = Viewer.Stars.Length; i < len; i++)
		{
			if(i < count)
			{
				Viewer.Stars[i].SetActive(true);
			}
			else
			{
				Viewer.Stars[i].SetActive(false);
			}
		}
		
		Viewer.StarGrid.Reposition();
		
		
		SimpleJSON.JSONNode node = _root.getData("sg_levelup", goodinfo.getStrength_fee_id());
		
		// Cost is ten times the table value for the next level: at level 4 the key is lv5, and a
		// value of 30 shows 300.
		Viewer.StrengthCost.text = string.Format("{0}", (10 * node["lv"+(goodinfo.getStrengthlevel()+1).ToString()].AsInt));
		
		Viewer.CurStrengthLv.text = "Lv."+good.getStrengthlevel().ToString();
		
		// Shows current level over twice the player level, e.g. 7/40 for a level 20 player.
		Viewer.StrengthLv.text = good.getStrengthlevel()+"/"+(_root.UserInfo["level"].AsInt * 2);
		
		Viewer.Bouns.text = good.getBouns();
		
		if(0 < good.getSuit_id())
		{
			Viewer.SuitEffect.SetActive(true);
		}
		else
		{
			Viewer.SuitEffect.SetActive(false);
		}
	}
	
	
	/**
	 * 强化装备
	 */
	public void Php_13_4(EventData _v)
	{
		int code = (_v.Data as JSONNode)["code"].AsInt;
		
		if(code == 0)
		{
			JSONNode dataobj = (_v.Data as JSONNode)["content"];
			
			_root.BagDataInc.analyseArrayDatas(dataobj["itemlist"] as JSONArray, false);
			_root.heroService.updateHeroList(dataobj);
			_root.RefreshPurse(dataobj["purse"]);
			
			// Reloads the item by id so goodinfo carries the new strengthen level before the
			// animation reads it.
			goodinfo = _root.BagDataInc.getGoodsById(goodinfo.getId());

			StrengthSuccessAnimation();
		}
		// Sent for every reply, success or not.
		EventCenter.instance().asyn_send(this, "checkNextNode", null);
	}
	
	
	private void strength(int auto)
	{
		latestLevel = goodinfo.getStrengthlevel();
		JSONNode tempData = new JSONClass();
		tempData["code"] = "13-4";
		tempData["data"] = new JSONClass();
		
		tempData["data"]["user_item_id"] = backId;
		// auto is sent as text, 0 for a single strengthen and 1 for auto.
		tempData["data"]["auto"] = string.Empty + auto;
		_root.NetProxyInc.send_to_socket_php(tempData, true);
	}


	private void StrengthSuccessAnimation()
	{
		// Set here and cleared in SuccessAnimation, so on_click ignores clicks while the two
		// animations play.
		animationBoo = true;
		
		Transform loadingTransForm = GameObject.Instantiate(Viewer.ChuiziAnimator) as Transform;
		loadingTransForm.parent = Viewer.EquipIconObj;
		loadingTransForm.localPosition = Vector3.zero;
		loadingTransForm.localScale = Vector3.one;
		
		this.Invoke("SuccessAnimation", Viewer.TimeInvoke);
	}
	
	private void SuccessAnimation()
	{
		Transform loadingTransForm = GameObject.Instantiate(Viewer.SuccessAnimator) as Transform;
		loadingTransForm.parent = Viewer.SuccessPanleObj;
		loadingTransForm.localPosition = Vector3.zero;
		loadingTransForm.localScale = Vector3.one;
		
		int curStrengthLv = goodinfo.getStrengthlevel();
		
		EquipStrengthSuccess equipStrengthSuccess = loadingTransForm.GetComponent<EquipStrengthSuccess>();
		// Gain is the new level minus the level at send time; e.g. 4 to 7 gives 3 and true, while
		// a single level gives false.
		equipStrengthSuccess.init(curStrengthLv - latestLevel, (curStrengthLv - latestLevel) > 1);
		latestLevel = curStrengthLv;
		
		animationBoo = false;
		
		setInfo(goodinfo, markTag);
	}
	
	
	public void Destroy()
	{
		EventCenter.instance().remove(this, "Php_13_4");
		
		cleanControls();
	}
	
	
	
	private void cleanControls()
	{
		
	}
	
}
