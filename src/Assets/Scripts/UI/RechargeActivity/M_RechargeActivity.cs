/*
 * Drives an activity view fed by two reply events, Php_38_21 reading rechargelist and Php_38_22
 * reading consumelist. initType stores the request code and sends an init request, and
 * receviceReward later sends a receive request with an item id. On an init request the reply opens
 * the view and fills the time range, total gold and a per-second countdown; on a receive request
 * it refreshes the purse and shows a reward window; both paths then sync the item list.
 * nowRequestType holds the last request sent, so each reply is read as the answer to that request.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class M_RechargeActivity : ModelBase {
	//view
	public V_RechargeActivity Viewer = null;
	//控制器
	public C_RechargeActivity Controler;
	
	/// <summary>
	/// Type of the last request sent; each reply handler branches on it.
	/// </summary>
	private RequestType nowRequestType;
	
	private string nowCode;

	//-----------------剩余时间-----------
	private int remaintTime;

	//------------------------以下为缓存
	//充值的item
	private List<C_RechargeActivityItem> rechargeControlList;
	
	//--------------------------------------初始化---------------------
	public void init(){
		remaintTime = 0;
		//充值的缓存
		rechargeControlList = new List<C_RechargeActivityItem>();
		EventCenter.instance().asyn_add(this,"Php_38_21");
		EventCenter.instance().asyn_add(this,"Php_38_22");
	}
	
	public void Destroy(){
		EventCenter.instance().remove(this,"Php_38_21");
		EventCenter.instance().remove(this,"Php_38_22");
		rechargeControlList.Clear();
		rechargeControlList = null;
		SceneConfig.instance().ReleaseTexture("RechargeActivity");
	}
	public void initType(string code){
		nowCode = code;
		send_server(RequestType.init);
	}
	//-----------------------发送服务器----------
	private void send_server(RequestType mType,string id = ""){
		nowRequestType = mType;
		
		JSONNode jsonData = new JSONClass();
		jsonData["code"] = nowCode;
		jsonData["data"] = new JSONClass();
		// Body is {code: nowCode, data: {type: 1 or 2}}, and id is added only when non-empty, so
		// init requests carry type alone.
		jsonData["data"]["type"].AsInt = (int)mType;

		if(id != string.Empty){
			jsonData["data"]["id"] = id;
		}
		
		_root.NetProxyInc.send_to_socket_php(jsonData,true);
	}

	//领取
	public void receviceReward(string id){
		send_server(RequestType.receive,id);
	}
	//-----------------消费----------------
	public void Php_38_21(EventData e){
		JSONNode mcData = (e.Data as JSONNode)["content"];

		if(nowRequestType == RequestType.init){
			Controler.show_view();
			//设置信息
			setUIInfo(mcData);
		}else{	//领取返回

			show_reward(mcData);
		}
		//rechargelist
		StartCoroutine(setList(mcData["rechargelist"] as JSONArray,false));
	}
	//-----------------返利----------------
	public void Php_38_22(EventData e){
		JSONNode mcData = (e.Data as JSONNode)["content"];
		
		if(nowRequestType == RequestType.init){
			Controler.show_view();
			// This path relabels title, tips, title sprite and icon, whose texture is loaded under
			// the RechargeActivity group that Destroy releases.
			Viewer.Title.text = _root.getLanguageByCode(10569);
			Viewer.Tips.text = _root.getLanguageByCode(10571);
			Viewer.TitleSprite.spriteName = "txt_011";
			SceneConfig sceneConfig = SceneConfig.instance();
			Viewer.Icon.mainTexture = sceneConfig.LoadTexture("DialogHead/242","RechargeActivity");
			//setInfo
			setUIInfo(mcData);
		}else{	//领取返回
			show_reward(mcData);
		}
		//consumelist
		StartCoroutine(setList(mcData["consumelist"] as JSONArray,true));
	}

	//------------------------设置ui信息------------------------------
	private void setUIInfo(JSONNode jsonData){
		//开始时间
		string startString = DateTimeUtil.time_to_string_e8(long.Parse(jsonData["starttime"].Value));
		string endString = DateTimeUtil.time_to_string_e8(long.Parse(jsonData["endtime"].Value));
		Viewer.ActivityTime.text = startString + " - " + endString;
		//总获得的元宝
		Viewer.NowGold.text = jsonData["totalgold"].Value;
		//剩余时间
		remaintTime = jsonData["remaintime"].AsInt;
		// The IsInvoking check keeps repeated init replies from stacking a second countdown; the
		// timer starts at once and ticks every second.
		if(!IsInvoking("countDown"))
			InvokeRepeating("countDown",0,1);
	}
	//-------------------------倒计时-------------------------
	private void countDown(){
		// Counts down to 0 inclusive: with remaintTime 2 the label shows 2, 1 and 0 on three
		// ticks, and the fourth tick finds -1 and cancels all invokes on this component.
		if(remaintTime < 0){
			CancelInvoke();
		}else{
			Viewer.LeftTime.text = StringUtil.getFormatTimeCN1(remaintTime);
			--remaintTime;
		}
	}

	//--------------------领取返回-----------------
	private void show_reward(JSONNode data){
		// Purse refresh comes before the reward window built from data["rewards"].
		_root.RefreshPurse(data["purse"]);

		//奖励物品
		JSONNode obj = data["rewards"];
		
		RewardData rewardData = new RewardData();
		rewardData.init(_root,obj);
		
		// The reward window is a copy of Viewer.RewardMC under RewardParent, registered with the
		// MVC manager as C_RewardWindow before it is built.
		Transform temp = UnityEngine.Object.Instantiate(Viewer.RewardMC) as Transform;
		temp.parent = Viewer.RewardParent;
		
		temp.localPosition = Vector3.zero;
		temp.localScale = Vector3.one;
		
		C_RewardWindow cReward = new C_RewardWindow();
		_root.MVCManagerInc.add_control("C_RewardWindow",cReward);
		cReward.Build(temp.gameObject,this.transform);
		
		cReward.Modeler.setInfo(rewardData);
	}


	//--------------------------创建
	private IEnumerator  setList(JSONArray dataList,bool isCost){
		int len = dataList.Count;
		int cacheLen = rechargeControlList.Count;
		for(int i = 0;i < len; i++){
			C_RechargeActivityItem tempControl;
			if(i < cacheLen){//赋值
				tempControl = rechargeControlList[i];			
				tempControl.Modeler.refreshInfo(dataList[i],isCost);
			}else{//创建
				Transform temp = UnityEngine.Object.Instantiate(Viewer.Item) as Transform;
				temp.parent = Viewer.ParentMc;
				temp.localScale = Vector3.one;

				tempControl = new C_RechargeActivityItem();
				tempControl.Build(temp.gameObject,this.transform);
				tempControl.Modeler.setInfo(dataList[i],isCost);
				rechargeControlList.Add(tempControl);
			}
		}
		while(len < cacheLen){
			rechargeControlList[len].Destroy();
			rechargeControlList.RemoveAt(len);
			--cacheLen;
		}

		// Waits to the end of the frame so the scroll reset runs after this frame's item changes.
		yield return new WaitForEndOfFrame();
		Viewer.ScrollView.ResetPosition();
	}
	
	/// <summary>
	/// Numeric values are sent as data.type.
	/// </summary>
	enum RequestType
	{
		init = 1,
		receive = 2
	}
}
