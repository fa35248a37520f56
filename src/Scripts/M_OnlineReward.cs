/*
 * Runs the online-gift panel. passRewardInfo stores the gift JSON and the remaining count, then
 * setInfo draws the reward icons and sets the button state. A once-per-second repeat counts `time`
 * down until it reaches 0. Claiming sends request 37-2, closes this panel and opens
 * C_OnlineRewardPopup with the same gift data. The popup then handles the server reply.
 */
using UnityEngine;
using SimpleJSON;
using System;

public class M_OnlineReward : ModelBase
{
	public V_OnlineReward Viewer;
	public C_OnlineReward Controler;

	private string status;
	private JSONNode rewardList;
	/// <summary>
	/// Counts down by one per RemainTimeCount call, which repeats every second; 0 means the gift
	/// can be claimed.
	/// </summary>
	private int time;

	public void init()
	{
		Viewer.CloseBtn.onClick.Add (new EventDelegate (this, "on_close_click", new EventData (this, null)));
		Viewer.ReceieveReward.onClick.Add (new EventDelegate (this, "on_ReceieveReward_click", new EventData (this, null)));
	}

	public void Destroy()
	{
	}

	public void on_close_click(EventData e)
	{
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["Home"]);
	}

	/// <summary>
	/// Sends the gift's id from rewardList, so passRewardInfo must have run first.
	/// </summary>
	public void receieveRewardPost()
	{
		JSONNode Json = new JSONClass ();
		Json ["code"] = "37-2";
		Json ["data"] = new JSONClass ();
		Json ["data"]["onlinegift_id"] = rewardList["id"];
		_root.NetProxyInc.send_to_socket_php (Json, true);
	}

	/// <summary>
	/// This panel is removed and the popup is built at once, without waiting for a reply. The
	/// popup's mark stays 0, so closing it returns to Home.
	/// </summary>
	public void on_ReceieveReward_click(EventData e)
	{
		receieveRewardPost ();
		_root.MVCManagerInc.del_control("C_OnlineReward");

		C_OnlineRewardPopup popupControler = new C_OnlineRewardPopup();
		_root.MVCManagerInc.add_control("C_OnlineRewardPopup", popupControler);
		popupControler.Modeler.passRewardsInfo(rewardList);
	}

	/// <summary>
	/// The status branch sets the buttons first. dealWithTime then sets them again whenever time is
	/// 0 or more, so only a negative time keeps the status-based state.
	/// </summary>
	public void setInfo()
	{
		rewardItemInit((string)rewardList["rewarddata"]);
		status = (string)rewardList["status"];

		if (status == "inprogress") 
		{
			Viewer.BtnEnable.active = false;
			Viewer.BtnDisable.active = true;
		} 
		else if (status == "finished") 
		{
			Viewer.BtnEnable.active = false;
			Viewer.BtnDisable.active = true;
		} 
		//领取按钮
		else 
		{
			Viewer.BtnEnable.active=true;
			Viewer.BtnDisable.active=false;
		}

		dealWithTime ();

		// Example: with time 3 the label shows 3 first. The repeat starts with no delay, so it
		// drops to 2 at once, then reaches 0 two seconds later, where dealWithTime cancels the
		// repeat.
		if (time >=  1) {
			InvokeRepeating ("RemainTimeCount",  0,  1);
		}


	}
	
	/// <summary>
	/// Makes one icon per comma-separated entry, named item0, item1 and so on, then lets the grid
	/// lay them out. An empty string still splits into one empty entry, so it yields one icon.
	/// </summary>
	public void rewardItemInit(string _rewarddata)
	{
		string[] rewardDatas=_rewarddata.Split(',');
		int len = rewardDatas.Length;
		
		Transform container=Viewer.List.transform;
		for(int i=0;i<len;i++)
			
		{
			string reward=rewardDatas[i];
			Transform item=Instantiate (Viewer.Item) as Transform;
			item.name="item"+i;
			item.parent = container;
			item.localPosition=Vector3.zero;
			item.localScale=Vector3.one;
			
			C_CommonIcon c=new C_CommonIcon ();
			c.Build (item.gameObject, this.transform);
			c.Modeler.setRewardInfo(reward);
		}
		Viewer.List.Reposition ();
	}

	void RemainTimeCount()
	{
		time--;
		dealWithTime ();
	}

	public void passRewardInfo(JSONNode getJsonInfo,int remainTime)
	{
		rewardList = getJsonInfo;
		time = remainTime;

		setInfo ();
	}

	/// <summary>
	/// A negative time matches neither branch, so the buttons and any running repeat are left
	/// unchanged.
	/// </summary>
	private void dealWithTime()
	{
		Viewer.RemainTime.text =StringUtil.getFormatTime (time);;
		
		if (time > 0) {
			Viewer.BtnEnable.active = false;
			Viewer.BtnDisable.active = true;
		} else if (time == 0) {
			Viewer.BtnEnable.active = true;
			Viewer.BtnDisable.active = false;
			CancelInvoke ("RemainTimeCount");

		}
	}
}
