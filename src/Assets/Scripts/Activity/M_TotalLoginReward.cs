/*
 * Runs the cumulative-login reward panel over request 38-14. init subscribes and asks for the list
 * with type 1; a row's claim calls receviceReward, which sends type 2 with the row id. Every reply
 * refreshes the activity time, the login days, the countdown and the rows. A reply that carries
 * rewards also refreshes the purse and opens a reward window.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

//累计登录奖励(精彩活动 13): 38-14 type 1 取列表, type 2 领取
public class M_TotalLoginReward : ModelBase {
	public V_TotalLoginReward Viewer;
	public C_TotalLoginReward Controler;

	/// <summary>
	/// Seconds remaining. It is overwritten by each reply and counted down once per second by
	/// countDown.
	/// </summary>
	private int remaintTime;
	/// <summary>
	/// Rows are kept across replies so that a refresh updates them in place instead of rebuilding
	/// them.
	/// </summary>
	private List<C_TotalLoginRewardItem> itemList = new List<C_TotalLoginRewardItem>();

	public void init(){
		EventCenter.instance().asyn_add(this,"Php_38_14");
		send_server(1, string.Empty);
	}

	public void Destroy(){
		EventCenter.instance().remove(this,"Php_38_14");
	}

	/// <summary>
	/// The id is added only when it is non-empty, so the type 1 list request sends just the type.
	/// </summary>
	private void send_server(int type, string id){
		JSONNode jsonData = new JSONClass();
		jsonData["code"] = "38-14";
		jsonData["data"] = new JSONClass();
		jsonData["data"]["type"].AsInt = type;
		if(id != string.Empty){
			jsonData["data"]["id"] = id;
		}
		_root.NetProxyInc.send_to_socket_php(jsonData,true);
	}

	//领取某天的奖励
	public void receviceReward(string id){
		send_server(2, id);
	}

	public void Php_38_14(EventData e){
		JSONNode mcData = (e.Data as JSONNode)["content"];
		// Only replies that contain rewards open the reward window.
		if(mcData["rewards"] != null){
			show_reward(mcData);
		}
		Viewer.ActivityTime.text = DateTimeUtil.time_to_string_e8(mcData["starttime"].AsDouble) + " - " + DateTimeUtil.time_to_string_e8(mcData["endtime"].AsDouble);
		Viewer.LoginDays.text = mcData["logindays"].Value;
		remaintTime = mcData["remaintime"].AsInt;
		// Checking IsInvoking stops each reply from starting another repeating timer. The running
		// one simply picks up the new remaintTime.
		if(!IsInvoking("countDown"))
			InvokeRepeating("countDown",0,1);
		setList(mcData["loginlist"] as JSONArray);
	}

	/// <summary>
	/// Shows the value first, then decrements it. Starting at 1, it shows 1, then 0, then stops
	/// once the value reaches -1. CancelInvoke() with no argument cancels every invoke on this
	/// component.
	/// </summary>
	private void countDown(){
		if(remaintTime < 0){
			CancelInvoke();
		}else{
			Viewer.LeftTime.text = StringUtil.getFormatTimeCN1(remaintTime);
			--remaintTime;
		}
	}

	private void show_reward(JSONNode data){
		_root.RefreshPurse(data["purse"]);
		RewardData rewardData = new RewardData();
		rewardData.init(_root,data["rewards"]);

		// The reward window is cloned under RewardParent and registered as control
		// "C_RewardWindow" before Build attaches it.
		Transform temp = Object.Instantiate(Viewer.RewardMC) as Transform;
		temp.parent = Viewer.RewardParent;
		temp.localPosition = Vector3.zero;
		temp.localScale = Vector3.one;

		C_RewardWindow cReward = new C_RewardWindow();
		_root.MVCManagerInc.add_control("C_RewardWindow",cReward);
		cReward.Build(temp.gameObject,transform);
		cReward.Modeler.setInfo(rewardData);
	}

	//已有的项只刷新状态
	private void setList(JSONArray dataList){
		// Rows are matched by index. Existing rows only refresh; new rows are placed 150 units
		// apart, so row 2 sits at y = -300. Rows past the new count are left as they are.
		for(int i = 0; i < dataList.Count; i++){
			if(i < itemList.Count){
				itemList[i].Modeler.refreshInfo(dataList[i]);
			}else{
				Transform temp = Object.Instantiate(Viewer.Item) as Transform;
				temp.parent = Viewer.ParentMc;
				temp.localPosition = new Vector3(0, -150 * i, 0);
				temp.localScale = Vector3.one;

				C_TotalLoginRewardItem control = new C_TotalLoginRewardItem();
				control.Build(temp.gameObject,transform);
				control.Modeler.setInfo(dataList[i]);
				itemList.Add(control);
			}
		}
		Viewer.ScrollView.ResetPosition();
	}
}
