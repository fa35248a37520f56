/*
 * Shortage popup offering to buy or use a restorative item. init subscribes to the shop-list, buy
 * and use replies and requests the shop list. The shop-list reply picks the store entry for
 * item_id and either closes the control or shows the view. Buy and use send requests, and their
 * replies refresh the entry, the price, rewards and the owned count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using SimpleJSON;

public class M_NotEnoughTips:ModelBase
{
	public V_NotEnoughTips Viewer;
	public C_NotEnoughTips Controler;

	/// <summary>
	/// Set from the error code in setItemId; it is used both to find the store entry and to look up
	/// the item in the bag.
	/// </summary>
	private int item_id;
	/// <summary>
	/// The store entry for item_id, taken from the latest itemlist; it stays null until a match is
	/// found.
	/// </summary>
	private SimpleJSON.JSONNode info;
	private int ownNums;

	private string tipStr;

	public void init()
	{
		EventCenter.instance().asyn_add(this, "Php_12_1");
		EventCenter.instance().asyn_add(this, "Php_12_3");
		EventCenter.instance().asyn_add(this, "Php_13_8");
		get_shop_list ();
	}
	public void Destroy(){
		EventCenter.instance().remove(this, "Php_12_1");
		EventCenter.instance().remove(this, "Php_12_3");
		EventCenter.instance().remove(this, "Php_13_8");
	}

	public void addEventListener(){
		Viewer.BuyBtn.onClick.Add(new EventDelegate(this,"on_buy_click", new EventData(this)));
		Viewer.UseBtn.onClick.Add(new EventDelegate(this,"on_use_click", new EventData(this)));
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this,"on_close_click", new EventData(this)));
	}

	/// <summary>
	/// Must run before the 12-1 reply is handled, because setInfo matches against item_id. For any
	/// code other than 1012 or 1013, item_id and tipStr stay as they were.
	/// </summary>
	public void setItemId(int code){
		if (code == 1012) {
			//1012  积分不足
			item_id = 10032;
			tipStr = _root.getLanguageByCode(10486);
		}else if(code == 1013){
			//1013  声望不足
			item_id = 10042;
			tipStr = _root.getLanguageByCode(10662);
		}
			
	}

	private void get_shop_list(){
		SimpleJSON.JSONNode jsonNode = new SimpleJSON.JSONClass ();
		// Requests the shop list; Php_12_1 handles the reply.
		jsonNode ["code"] = "12-1";
		jsonNode ["data"] = "";
		_root.NetProxyInc.send_to_socket_php(jsonNode, true);
	}
	public void Php_12_1(EventData e)
	{
		SimpleJSON.JSONNode rnode = e.Data as SimpleJSON.JSONNode;
		SimpleJSON.JSONArray itemdatas = rnode["content"]["itemlist"] as SimpleJSON.JSONArray;
		setInfo (itemdatas);
		// No matching entry means nothing can be offered, so the control is removed without ever
		// building the view.
		if (info == null) {
			_root.MVCManagerInc.del_control("C_NotEnoughTips");
		}else{
			// The view is built here first, so setUIInfo and setOwnGoodNum have labels to write
			// to.
			Controler.showView();
			setUIInfo();
			setOwnGoodNum();
		}
	}

	/// <summary>
	/// The first entry whose item_id matches wins; if none matches, info keeps its old value, which
	/// is null before any match.
	/// </summary>
	private void setInfo(SimpleJSON.JSONArray itemdatas){
		for (int i = 0,count = itemdatas.Count; i < count; i++) {
			if(itemdatas[i]["item_id"].AsInt == item_id){
				info = itemdatas[i];
				break;
			}
		}
	}

	/// <summary>
	/// Purchase reply: it re-reads the entry, whose buynums changes the next price, applies rewards
	/// and purse, refreshes the labels and then notifies listeners of "setUserInfo".
	/// </summary>
	public void Php_12_3(EventData e){
		SceneConfig.instance ().show_systemTips (_root.getLanguageByCode (10487));
		SimpleJSON.JSONNode node = (e.Data as SimpleJSON.JSONNode)["content"];
		setInfo(node["itemlist"] as SimpleJSON.JSONArray);
		SimpleJSON.JSONNode rewardNode = node["rewards"];
		RewardData rd = new RewardData();
		rd.init(_root, rewardNode);
		_root.RefreshPurse (node ["purse"]);
		setUIInfo();
		setOwnGoodNum ();
		EventCenter.instance().send(this, "setUserInfo");
	}

	/// <summary>
	/// Use reply: it updates the bag first so that setOwnGoodNum reads the new count, then shows a
	/// tip for each resource increment above zero.
	/// </summary>
	public void Php_13_8(EventData e){
		SimpleJSON.JSONNode node = (e.Data as SimpleJSON.JSONNode) ["content"];
		_root.BagDataInc.analyseArrayDatas(node["itemlist"] as SimpleJSON.JSONArray,false);
		SimpleJSON.JSONNode rewardNode = node["rewards"];
		RewardData rd = new RewardData();
		rd.init(_root, rewardNode);

		SimpleJSON.JSONNode increase=rewardNode["resource"]["increment"];
		int endurance_f = increase["endurance"].AsInt;
		int physical_f = increase["physical"].AsInt;	
		if(0 < physical_f){
			SceneConfig.instance().show_systemTips(string.Format("{0}{1}{2}",_root.getLanguageByCode(10062),physical_f,_root.getLanguageByCode(10055)));
		}
		if(0 < endurance_f){
			SceneConfig.instance().show_systemTips(string.Format("{0}{1}{2}",_root.getLanguageByCode(10062),endurance_f,_root.getLanguageByCode(10056)));
		}
		setOwnGoodNum ();
	}
	
	public void on_buy_click(EventData e){
		SimpleJSON.JSONNode jsonNode = new SimpleJSON.JSONClass ();
		
		jsonNode ["code"] = "12-3";
		jsonNode ["data"] = new SimpleJSON.JSONClass ();
		// Buys one unit of the matched store entry; this needs info to be non-null, which holds
		// once the view is shown.
		jsonNode ["data"] ["store_id"].AsInt = info["id"].AsInt;
		jsonNode ["data"] ["count"].AsInt = 1;
		
		_root.NetProxyInc.send_to_socket_php(jsonNode, true);
	}

	public void on_use_click(EventData e){
		// ownNums comes from setOwnGoodNum, so when it is above zero the bag has at least one
		// entry and goods[0] exists.
		if (ownNums > 0) {
			SimpleJSON.JSONNode jsonNode = new SimpleJSON.JSONClass ();
			jsonNode ["code"] = "13-8";
			jsonNode ["data"] = new SimpleJSON.JSONClass ();
			List<Goods> goods = _root.BagDataInc.getGoodsByItemId (item_id);
			// Uses one unit from the first bag stack of this item.
			jsonNode ["data"]["user_item_id"] = goods[0].getBackId();
			jsonNode ["data"] ["count"].AsInt = 1;
			_root.NetProxyInc.send_to_socket_php(jsonNode, true);
		}else{
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10488));
		}
	}
	
	public void on_close_click(EventData e){
		_root.MVCManagerInc.del_control("C_NotEnoughTips");
	}

	private void setUIInfo(){
		// Price grows with purchases up to a cap: with maxratio 3 and gold 50, buynums 1 gives
		// min(3,2)*50 = 100 and buynums 5 gives min(3,6)*50 = 150. A maxratio of 1 or less keeps
		// the flat gold price.
		float maxratio = info ["maxratio"].AsFloat;
		int buynums = info ["buynums"].AsInt;
		int gold = info ["gold"].AsInt; 
		if (maxratio > 1) {
			Viewer.CostGold.text = (Mathf.Min(maxratio,buynums+1)*gold).ToString ();
		}else{
			Viewer.CostGold.text = gold.ToString ();
		}
		string s = "SELECT * FROM sg_item WHERE id = " + info ["item_id"].AsInt;
		SQLiteQuery qr = new SQLiteQuery(_root.ConnDBInc.DB, s);		
		while (qr.Step()) {
			// The name label shows the last '|'-separated segment of rewarddata after "： +"; for
			// "a|b|20" it shows "+20". If several rows come back, the last row sets the labels.
			string[] str = qr.GetString("rewarddata").Split("|"[0]);
			Viewer.Name.text = qr.GetString("name") + "： +" + str[str.Length-1];
			Viewer.Icon.spriteName = qr.GetString("icon1");
			var star=qr.GetInteger("stars");
			var color=int.Parse(qr.GetString("color"));
			Viewer.IconBg.spriteName=ColorBgUtil.getBgColor1ByIndex(color);
		}
		qr.Release ();
		Viewer.Content.text = tipStr;
	}

	/// <summary>
	/// Only the first bag stack for the item is counted; an empty list shows "0".
	/// </summary>
	private void setOwnGoodNum(){
		List<Goods> g = _root.BagDataInc.getGoodsByItemId (item_id);
		if (g.Count == 0) {
			ownNums = 0;
			Viewer.OwnNums.text = "0";
		}else{
			ownNums = g[0].getCount();
			Viewer.OwnNums.text = ownNums.ToString();
		}
	}
}
