/*
 * Drives the recharge panel. init asks the server for recharge data with code "11-7", and the
 * reply fills the VIP progress, the first-recharge rewards and the product list. The list's rows
 * are kept and reused across replies. Clicking a row creates an order over HTTP and passes the
 * server's order content to the payment SDK. An "11-7" error closes the panel, and Destroy removes
 * the two listeners that init adds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using System;

public class M_Recharge : ModelBase
{

	public V_Recharge Viewer;
	public C_Recharge Controler;
	public bool isMonthGiftOpen = false;
	public bool isComeFromWonActivity = false;

	private JSONArray rechargeListData;

	private List<C_RechargeItem> rechargeList;

	/// <summary>
	/// Stays true until the first "11-7" reply, so ShowView runs only once however many replies
	/// arrive.
	/// </summary>
	private bool isInit;

	public M_Recharge()
	{
	}

	public void init()
	{
		isInit = true;
		rechargeList = new List<C_RechargeItem> ();
		// The listeners are registered before get_recharge_info sends the request.
		EventCenter.instance().asyn_add(this,"Php_11_7");
		EventCenter.instance().asyn_add(this,"Php_11_7_error");
		get_recharge_info();
	}

	public void addEventListener()
	{
		Viewer.CloseBtn.onClick.Add (new EventDelegate (this, "on_close_click", new EventData(this)));
		Viewer.VipBtn.onClick.Add (new EventDelegate (this, "on_VipBtn_click", new EventData(this)));
		Viewer.MonthGiftBtn.onClick.Add(new EventDelegate(this,"on_monthGift_click",new EventData(this)));
		Viewer.BuyMonthCard.onClick.Add(new EventDelegate(this,"on_BuyMonthCard_click",new EventData(this)));
	}

	/// <summary>
	/// Pairs with init: it drops the cached rows and unsubscribes both "11-7" events.
	/// </summary>
	public void Destroy()
	{
		rechargeList.Clear ();
		rechargeList = null;
		EventCenter.instance().remove(this, "Php_11_7");
		EventCenter.instance().remove(this, "Php_11_7_error");
	}

	public void Php_11_7_error(EventData e)
	{
		_root.MVCManagerInc.del_control("C_Recharge");
	}

	private void get_recharge_info()
	{
		JSONNode send_to_php_json = new JSONClass();
		send_to_php_json["code"] = "11-7";
		send_to_php_json["data"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php(send_to_php_json, true);
	}

	public void Php_11_7(EventData e)
	{
		if(isInit) {
			isInit = false;
			Controler.ShowView();
		}
		// The reply holds content.rechargelist, an array of product rows, and
		// content.activitylist.firstrecharge.
		JSONNode infoData = (e.Data as JSONNode)["content"];
		rechargeListData = infoData["rechargelist"].AsArray;
		setVipInfo();
		setFirstRecharge(infoData["activitylist"]["firstrecharge"]);
		bool first = false;
		if(infoData["activitylist"]["firstrecharge"]["status"].AsBool){
			first = true;
		}
		// The list is built in a coroutine because its table and scroll view are reset only after
		// a frame-end wait.
		StartCoroutine(initRechargeList(first));
	}

	public void RechargeClick(int index)
	{
		// index is the row position given by setInfo; element 0 of that product row is sent as the
		// product id, with a count of 1.
		orderForm(1,(string)rechargeListData[index][0]);
	}

	public void orderForm(int num,string productId)
	{
		SceneConfig.instance().show_loading(true);
		string request_base_info_url = (string)_root.Config["MainServerURL"] + "order/create?code=" + _root.NetDataPackInc.main_order_request(num,productId	);
		StartCoroutine(postOrder(request_base_info_url));
	}

	public IEnumerator postOrder(string _url) {
		WWW www = new WWW(_url);			
		yield return www;
		// A network error, or any response code other than "0", shows tip 10547. Only code "0"
		// forwards content to the SDK. The loading indicator is hidden on both paths.
		if (string.IsNullOrEmpty (www.error)) {
			JSONNode data=JSON.Parse(www.text);
			string code=data["code"].Value;
			if(code=="0")
			{
				JSONNode orderinfo=data["content"];
				TGameSDK.buyTGameSDK(orderinfo.ToString());
			}
			else
			{
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10547));
			}
			SceneConfig.instance().hide_loading();
		} else {
			SceneConfig.instance().hide_loading();
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10547));
		}
	}

	public void on_BuyMonthCard_click(EventData e)
	{
		JSONNode requestInfo = new JSONClass();
		requestInfo["code"] = "38-7";
        JSONNode dataInfo = new JSONClass();
        dataInfo["type"] = "2";
        requestInfo["data"] = dataInfo;
        _root.NetProxyInc.send_to_socket_php(requestInfo, true);
	}

	private void hideFirstRecharge()
	{
		Viewer.FirstRechargeObj.SetActive(false);
		Viewer.RechargeTip2.gameObject.SetActive(false);
		Viewer.RechargeBg.height = 500;
	}

	private void setVipInfo()
	{
		int vipLevel = _root.UserInfo["vip"].AsInt;
		Viewer.CurrentVipLevel.spriteName = StringUtil.getVipBigSpriteNameByVipLevel(vipLevel);
		// Level 14 is treated as the top level: the label shows "MAX" and no next-level row is
		// queried.
		if(vipLevel == 14){
			Viewer.ProgressLabel.text = "MAX";
			Viewer.RechargeTip1.gameObject.SetActive(false);
			return;
		}
		// The next level's threshold is read from the sg_vip row whose id is the level plus 1. For
		// example, level 3 with 150 golds and a threshold of 300 gives a bar value of 0.5, the
		// label "150/300" and 150 still needed.
		string sql = "SELECT golds FROM sg_vip WHERE id = " + (vipLevel + 1);
		SQLiteQuery query = new SQLiteQuery(_root.ConnDBInc.DB,sql);
		if(query.Step()){
			float golds = _root.UserInfo["golds"].AsFloat;
			int vipValue = query.GetInteger ("golds");
			float vipProgress = golds/vipValue;
			Viewer.ProgressBar.value = vipProgress;
			Viewer.ProgressLabel.text = golds + "/" + vipValue;
			int nextVip = vipLevel + 1;
			// Levels from 10 up are drawn with two small sprites, so 12 shows as 1 and 2; below
			// 10, the second sprite is hidden.
			if(nextVip < 10){
				Viewer.NextVipLevel.spriteName = StringUtil.getVipSmallSpriteNameByVipLevel(nextVip);
				Viewer.NextVipLevel1.gameObject.SetActive(false);
			}else{
				Viewer.NextVipLevel.spriteName = StringUtil.getVipSmallSpriteNameByVipLevel(1);
				Viewer.NextVipLevel1.spriteName = StringUtil.getVipSmallSpriteNameByVipLevel(nextVip - 10);
				Viewer.NextVipLevel1.gameObject.SetActive(true);
			}
			string tempStr = _root.getLanguageByCode(10454);
			
			Viewer.RechargeTip1.text = tempStr.Replace("$X$",Mathf.FloorToInt(vipValue - golds).ToString());
		}
		// The query is released whether or not a row was found.
		query.Release();
	}

	private void setFirstRecharge(JSONNode info)
	{
		if(info == null){
			hideFirstRecharge();
			return;
		}
		if(info["status"].AsBool){
			string temptitle = _root.getLanguageByCode(10455);
			Viewer.FirstRechargName.text = temptitle.Replace("$X$",info["factor"].Value);
			Viewer.RechargeTip2.text = _root.getLanguageByCode(10456);
			// Each comma-separated reward becomes an icon named "icon" plus its position. The
			// exact entry "1|1|0" is drawn as a gold icon whose text carries the factor; every
			// other entry goes to setRewardInfo.
			string[] rewardinfo = info["rewarddata"].Value.Split(new char[]{','});
			int len = rewardinfo.Length;
			Transform gridTrans = Viewer.Grid.transform;
			for(int i=0;i<len;i++){
				string info2 = rewardinfo[i];
				Transform mc = UnityEngine.Object.Instantiate(Viewer.IconItem) as Transform;
				mc.name = "icon" + i;
				mc.parent = gridTrans;
				mc.localPosition = Vector3.zero;
				mc.localScale = Vector3.one;
				C_CommonIcon IconControl = new C_CommonIcon();
				IconControl.Build(mc.gameObject,this.transform);
				if(info2.Equals("1|1|0")){
					string tempInfo = _root.getLanguageByCode(10457);
					IconControl.Modeler.setUIInfo(1,"jinbi_xiao",ColorBgUtil.BgColorPic_Resource,5,tempInfo.Replace("$X$",info["factor"].Value),string.Empty);
				}else{
					IconControl.Modeler.setRewardInfo(info2);
				}
			}
			// The grid is repositioned once, after all icons are added.
			Viewer.Grid.Reposition();
		}else{
			hideFirstRecharge();
		}
	}

	private void setMonthCard(JSONNode monthcard)
	{
		if(monthcard == null)
		{
			Viewer.MonthCardObj.SetActive(false);
			return;
		}
		if(monthcard["status"].AsBool == false)
		{
			Viewer.MonthCardObj.SetActive(false);			
			return;
		}
	}

	private IEnumerator initRechargeList(bool first)
	{
		// Existing rows are reused by position, and missing ones are cloned. Rows beyond the new
		// count are destroyed from the end. For example, 5 cached rows and 3 products update rows
		// 0 to 2, then destroy rows 4 and 3.
		int len = rechargeListData.Count;
		int cacheLen = rechargeList.Count;
		Transform parentMc = Viewer.Table.transform;
		C_RechargeItem rechargeItemControl;
		for (int i = 0; i < len; i ++) 
		{			
			if(i < cacheLen){
				rechargeItemControl = rechargeList[i];
			}else{
				Transform tempMc = UnityEngine.Object.Instantiate(Viewer.RechargeItem) as Transform;
				tempMc.parent = parentMc;
				tempMc.localScale = Vector3.one;
				tempMc.localPosition = Vector3.zero;
				rechargeItemControl = new C_RechargeItem();
				rechargeItemControl.Build(tempMc.gameObject,this.transform);
				rechargeList.Add(rechargeItemControl);
			}
			rechargeItemControl.Modeler.setInfo(rechargeListData[i],i);
		}
		while(len < cacheLen){
			cacheLen --;
			rechargeList[cacheLen].Destroy();
			rechargeList.RemoveAt(cacheLen);
		}
		// The table and scroll view are reset only at the end of the frame, after every row has
		// been set.
		yield return new WaitForEndOfFrame();
		Viewer.Table.Reposition();
		Viewer.ScrollView.ResetPosition();
	}

	public void on_VipBtn_click(EventData e)
	{
		C_VIP VipControl = new C_VIP();
		_root.MVCManagerInc.add_control("C_VIP",VipControl);
	}

	public void on_close_click(EventData e)
	{
		_root.MVCManagerInc.del_control("C_Recharge");
		// Closing also sends "checkNextNode" after the controller is removed.
		EventCenter.instance().asyn_send(this, "checkNextNode", null);
	}

	private void on_monthGift_click(){
		// Both branches close the panel. Only when the flag is false is the WonderfulActivity
		// panel opened on activity "16".
		if(isMonthGiftOpen){
			on_close_click(null);
		}else{
			on_close_click(null);
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["WonderfulActivity"]);
			(_root.MVCManagerInc.get_model("C_WonderfulActivity") as M_WonderfulActivity).returnActivity("16");
			EventCenter.instance().asyn_send(this, "checkNextNode", null);
		}
	}

	public void haideMonthGiftButton(){
		Viewer.MonthGiftBtn.gameObject.SetActive(false);
	}

}
