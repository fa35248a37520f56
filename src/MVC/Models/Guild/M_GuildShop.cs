/*
 * Runs the guild shop with two tabs over two server lists: items on tab 1 and props on tab 2. init
 * shows currency, contribution and store level from _root, then requests 36-41. That reply stores
 * both lists and the refresh countdown, starts a one-second timer and draws the current tab.
 * Switching tabs or any reply destroys all rows and builds new ones, and the grid is laid out at
 * the end of the frame. Buying sends 36-42; its reply replaces both lists and the member info,
 * opens a reward window and refreshes the header labels.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class M_GuildShop : ModelBase {
	public V_GuildShop Viewer;
	public C_GuildShop Controler;
	
	/// <summary>
	/// Starts at 1, so the first 36-41 reply shows the item list.
	/// </summary>
	private int tabType=1;
	private List<GuildShopItem> itemList;
	
	/// <summary>
	/// Filled by the 36-41 and 36-42 replies; initData picks one of them by tabType.
	/// </summary>
	private JSONArray teamstoreitemlist;
	private JSONArray teamstoreproplist;
	
	/// <summary>
	/// Seconds left until the shop refreshes; CountTimer counts it down.
	/// </summary>
	private int coolTime;
	
	public M_GuildShop() {
	
	}
	
	public void init(){
		itemList=new List<GuildShopItem>();
		
		EventCenter.instance().asyn_add(this,"Php_36_41");
		EventCenter.instance().asyn_add(this,"Php_36_42");

		Viewer.CloseBtn.onClick.Add(new EventDelegate(this,"on_close_click",new EventData(this,null)));
		// The EventData name "1" or "2" picks the tab in on_tabs_click, and any other name does
		// nothing.
		Viewer.Tab1Btn.onClick.Add(new EventDelegate(this,"on_tabs_click",new EventData(this,"1")));
		Viewer.Tab2Btn.onClick.Add(new EventDelegate(this,"on_tabs_click",new EventData(this,"2")));
		
		initBasicData();
		
		sendCode();
		
		(_root.MVCManagerInc.get_model("C_GuildMain") as M_GuildMain).refrashGuildStatus(6);
	}
	
	void on_close_click(){
		_root.MVCManagerInc.add_control("C_GuildMain",null);
		_root.MVCManagerInc.del_control("C_GuildShop");
	}
	
	void on_tabs_click( EventData e) {
		switch(e.Name){
		case "1":
			initData(1);
			break;
		case "2":
			initData(2);
			break;
		}
	}
	
	public void initBasicData(){
		Viewer.Coin.text=(string)_root.UserInfo["copper"];
		Viewer.Gold.text=(string)_root.UserInfo["gold"];
		string CurContribute=(string)_root.GuildInfo["teammemberinfo"]["worth"];

		Viewer.CurContribute.text=CurContribute;
		
		// The next-level requirement is read from the sg_levelup row levelUpIds[2] under column
		// "lv" + (level+1); level 3 reads "lv4". If the row is missing, the label keeps its old
		// text.
		int level=_root.GuildInfo["teaminfo"]["storelevel"].AsInt;
		
		JSONNode item = _root.getData("sg_levelup",M_GuildMain.levelUpIds[2]);
		if (null != item ){
			Viewer.NextNeedExp.text=(string)item["lv"+(level+1)];
		}
		
		Viewer.Level.text="lv."+level;
		
		Viewer.CureExp.text=(string)_root.GuildInfo["teaminfo"]["exp"];
		
		Viewer.Power.text=(string)_root.UserInfo["strength"];
	}
	
	void Php_36_41(EventData _v){
		int _code = (_v.Data as JSONNode)["code"].AsInt;
		if (_code ==0){
			JSONNode _content=(_v.Data as JSONNode)["content"];
			teamstoreitemlist=_content["teamstoreitemlist"].AsArray;
			teamstoreproplist=_content["teamstoreproplist"].AsArray;
			coolTime=_content["remainrefreshseconds"].AsInt;
			
			// Runs CountTimer now and then every second until it cancels itself.
			InvokeRepeating("CountTimer",0f,1f);
			
			initData(tabType);
		}
	}
	
	/// <summary>
	/// Each tick shows the timer's parent and prints the time before decrementing. At 0 it cancels
	/// all invokes on this component and hides the parent; starting from 2, it shows 2, then 1,
	/// then hides on the third tick.
	/// </summary>
	void CountTimer(){
		Viewer.CoolTime.transform.parent.gameObject.SetActive(true);
		
		if(coolTime <= 0){
			CancelInvoke();
			Viewer.CoolTime.transform.parent.gameObject.SetActive(false);
		}else{
			Viewer.CoolTime.text=StringUtil.getFormatTime(coolTime).ToString();
			coolTime--;
		}
	}
	
	/// <summary>
	/// Rows are not pooled here: all are destroyed and rebuilt on every call. tabType is set first,
	/// so any value other than 1 shows props.
	/// </summary>
	void initData(int _tab){
		destroyItem();
		tabType=_tab;
		
		JSONArray _data;
		
		if(tabType ==1){
			_data=teamstoreitemlist;
		}else{
			_data=teamstoreproplist;
		}
		int count=_data.Count;
		int index=itemList.Count;
		
		GuildShopItem item;
		
		Transform itemObj;
		Transform parent =Viewer.Grid.transform;
		for(int i=0;i<count;i++){
			itemObj=Instantiate(Viewer.ShopItem) as Transform;
			itemObj.parent=parent;
			itemObj.localScale=new Vector3(1,1,1);
			itemObj.gameObject.name=i.ToString();
			
			item=itemObj.GetComponent<GuildShopItem>();
			item.init(_root);
			itemList.Add(item);
			
			item.initData(_data[i] ,tabType);
		}
		
		initBtnMenu();
		
		// Grid layout and scroll reset run at the end of the frame rather than during this call.
		StartCoroutine("refreshScrollView");
	}
	
	IEnumerator refreshScrollView() {
		yield return new WaitForEndOfFrame();
		
		Viewer.Grid.Reposition();
        Viewer.ScrollView.ResetPosition();

	}
	
	void destroyItem(){
		for(int i=0;i<itemList.Count;i++){
			GuildShopItem item=itemList[i];
			item.destroy();
		}
		
		itemList.Clear();
	}
	
	void initBtnMenu(){
		if(tabType ==1){
			Viewer.Tab1BtnSprite.spriteName="bt_006";
			Viewer.Tab1Button.normalSprite="bt_006";
			
			Viewer.Tab2BtnSprite.spriteName="bt_007";
			Viewer.Tab2Button.normalSprite="bt_007";
		}else{
			Viewer.Tab1BtnSprite.spriteName="bt_007";
			Viewer.Tab1Button.normalSprite="bt_007";
			
			Viewer.Tab2BtnSprite.spriteName="bt_006";
			Viewer.Tab2Button.normalSprite="bt_006";
		}
	}
	
	void Php_36_42(EventData _v){
		int _code = (_v.Data as JSONNode)["code"].AsInt;
		if (_code ==0){
			JSONNode _content=(_v.Data as JSONNode)["content"];
			teamstoreitemlist=_content["teamstoreitemlist"].AsArray;
			teamstoreproplist=_content["teamstoreproplist"].AsArray;
			
			_root.RefreshPurse(_content["purse"]);
			
			initData(tabType);
			// Member info is stored before initBasicData, which reads worth from it.
			_root.GuildInfo["teammemberinfo"]=_content["teammemberinfo"];
			
			JSONNode _reward=_content["rewards"];
			RewardData _rd=new RewardData();
			_rd.init(_root,_reward);
			
				
			// The reward popup is placed under the NGUI root, not this view, and is registered as
			// C_RewardWindow before it is built.
			Transform rewardPopT=Instantiate(Viewer.RewardPop) as Transform;
			rewardPopT.parent=SceneConfig.instance().NGUIRoot;
			rewardPopT.localPosition=Vector3.zero;
			rewardPopT.localScale=Vector3.one;
				
			C_RewardWindow _c=new C_RewardWindow();
			_root.MVCManagerInc.add_control("C_RewardWindow",_c);
			_c.Build(rewardPopT.gameObject,this.transform);
			_c.Modeler.setInfo(_rd);
			
			initBasicData();

		}
	}
	
	/// <summary>
	/// The goods id is sent as teamstore_id; Php_36_42 handles the reply.
	/// </summary>
	public void sendCodeExchange(string _goodid){
		JSONNode node=new JSONClass();
		
		node["code"]="36-42";
		node["data"]=new JSONClass();
		node["data"]["teamstore_id"]=_goodid;
		
		_root.NetProxyInc.send_to_socket_php(node,true);
	}

	public void sendCode(){
		JSONNode node=new JSONClass();
		
		node["code"]="36-41";
		node["data"]=new JSONClass();
		
		_root.NetProxyInc.send_to_socket_php(node,true);
	}

	/// <summary>
	/// Removes both handlers registered in init.
	/// </summary>
	public void Destroy(){
		EventCenter.instance().remove(this,"Php_36_41");
		EventCenter.instance().remove(this,"Php_36_42");
	}
}
