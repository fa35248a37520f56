/*
 * Runs the single-recharge activity screen around one 38-23 message: init subscribes and asks for
 * type 1, the list. Responses tagged 1 build a row per activity; responses tagged 2 follow a row's
 * claim, refresh the existing rows and show the rewards. Either way the scroll view is then reset
 * in a coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class M_SingleRecharge:ModelBase 
{
	
	public C_SingleRecharge Controler;
	public V_SingleRecharge Viewer;
	/// <summary>
	/// Replaced by the activity list of each 38-23 response.
	/// </summary>
	private SimpleJSON.JSONArray ActivityList;
	private List<C_SingleRechargeItem> ItemList;
	
	public M_SingleRecharge() 
	{
	}
	
	public void init() 
	{
		EventCenter.instance().asyn_add(this, "Php_38_23");
		ItemList = new List<C_SingleRechargeItem>();
		GetActivityInfo();
	}
	
	private void GetActivityInfo() 
	{
		SimpleJSON.JSONNode json = new SimpleJSON.JSONClass();
		json["code"] = "38-23";
		json["data"]["type"] = "1";//type:1 列表信息 type:2 领取奖励
		_root.NetProxyInc.send_to_socket_php(json);
	}
	
	private void Php_38_23(EventData e) 
	{
		SimpleJSON.JSONNode info = (e.Data as SimpleJSON.JSONNode)["content"];
		string TAG = (string)info["tag"];
		ActivityList = info["limitactivitylist"] as SimpleJSON.JSONArray;
		StartCoroutine(RefreshSroll(TAG, info));
	}
	
	private IEnumerator RefreshSroll(string TAG, SimpleJSON.JSONNode InfoContent) 
	{
		if(ActivityList.Count > 0 && TAG == "1") 
		{
			SimpleJSON.JSONNode ItemInfo = new SimpleJSON.JSONClass();
			for (int length =0; length < ActivityList.Count; length++) 
			{
			    ItemInfo = ActivityList[length];
				Transform tempMc = Instantiate(Viewer.RechargeItem) as Transform;
				Transform parentMc = Viewer.ItemScroll;
				tempMc.parent = parentMc;
				// Rows are 273 units apart starting at y 186: index 0 sits at 186, index 2 at
				// -360.
				tempMc.localPosition = new Vector3(0, 186 - 273 * length, 0);
				tempMc.localScale = Vector3.one;
				C_SingleRechargeItem tempControl = new C_SingleRechargeItem();
				tempControl.Build(tempMc.gameObject, transform);
				tempControl.Modeler.setItemInfo(ItemInfo, length);
				ItemList.Add(tempControl);
			} 
		}
		if(ActivityList.Count > 0 && TAG == "2")
		{
			SimpleJSON.JSONNode reward = InfoContent["rewards"];
			RewardData rd = new RewardData();
			rd.init(_root, reward);
			int ListLen = ItemList.Count;
			int ArrayLen = ActivityList.Count;
			for(int length = 0; length < ArrayLen; length ++) 
			{
				// Entries beyond the rows built from the first list are skipped.
				if(length < ListLen) 
				{
					ItemList[length].Modeler.setItemInfo(ActivityList[length], length);
				}
			}	
			Transform tempMc = Instantiate(Viewer.RewardWindow) as Transform;
			// The reward window goes under the NGUI root rather than this screen's view.
			tempMc.parent = SceneConfig.instance().NGUIRoot;
			tempMc.localPosition = Vector3.zero;
			tempMc.localScale = Vector3.one;
			C_RewardWindow rewardControl = new C_RewardWindow();
			_root.MVCManagerInc.add_control("C_RewardWindow", rewardControl);
			rewardControl.Build(tempMc.gameObject, transform);
			rewardControl.Modeler.setInfo(rd);
		}
		// Two end-of-frame waits delay ResetPosition until rows created above have been through
		// two rendered frames.
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		Viewer.ItemScollView.ResetPosition();
	}
	
	public void Destroy() 
	{
		EventCenter.instance().remove(this, "Php_38_23");
	}
}
