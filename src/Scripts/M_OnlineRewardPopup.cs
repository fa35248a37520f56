/*
 * Shows a list of rewards with a close and a confirm button. It is filled either by
 * passRewardsInfo, which reads the gift's rewarddata, or by LimitExchangeCome, which also sets
 * mark. mark decides where closing goes. init registers for the 37-2 reply, and Destroy removes
 * that listener.
 */
using UnityEngine;
using SimpleJSON;
using System;

public class M_OnlineRewardPopup : ModelBase
{
	public V_OnlineRewardPopup Viewer;
	public C_OnlineRewardPopup Controler;

	JSONNode rewardsInfo;
	/// <summary>
	/// Stays 0 unless LimitExchangeCome sets it. 0 returns Home, 2 only removes this popup, and any
	/// other value makes closing do nothing.
	/// </summary>
	int mark;

	public void init()
	{
		EventCenter.instance().asyn_add(this,"Php_37_2");
		Viewer.CloseBtn.onClick.Add (new EventDelegate (this, "on_close_click", new EventData (this, null)));
		Viewer.ConfirmBtn.onClick.Add (new EventDelegate (this, "on_close_click", new EventData (this, null)));
	}

	/// <summary>
	/// A nonzero reply code just closes the popup. Otherwise content.rewards is handed to
	/// RewardData.init.
	/// </summary>
	private void Php_37_2(EventData _v)
	{
		int Compcode =(_v.Data as JSONNode)["code"].AsInt;

		if (Compcode != 0) 
		{
			on_close_click(null);
			return;			
		}
		
		JSONNode contents =(_v.Data as JSONNode)["content"];
		
		JSONNode rewincome=contents["rewards"];

		RewardData rewardData=new RewardData();
		rewardData.init(_root,rewincome);
	}

	public void on_close_click(EventData e)
	{
		//在线领取
		if (mark == 2) {
			_root.MVCManagerInc.del_control ("C_OnlineRewardPopup");
		} 
		//从首页领取的
		else if (mark == 0) {
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["Home"]);
		}
	}	

	public void Destroy()
	{
		EventCenter.instance().remove(this, "Php_37_2");
	}

	public void rewardItemInit(string _rewarddata)
	{
		string[] rewardDatas = _rewarddata.Split (',');

		int len = rewardDatas.Length;
		
		Transform container=Viewer.Grid.transform;
		for (int i=0; i<len; i++)
			
		{
			string reward=rewardDatas[i];
			Transform item=Instantiate (Viewer.RewardMC) as Transform;
			item.name="item"+i;
			item.parent = container;
			item.localPosition=Vector3.zero;
			item.localScale=Vector3.one;
			
			C_CommonIcon c=new C_CommonIcon ();
			c.Build (item.gameObject, this.transform);
			c.Modeler.setRewardInfo(reward);
		}
		Viewer.Grid.Reposition ();
	}

	/// <summary>
	/// Leaves mark at its default 0.
	/// </summary>
	public void passRewardsInfo(JSONNode _rewardsInfo)
	{
		rewardsInfo = _rewardsInfo;

		rewardItemInit ((string)_rewardsInfo ["rewarddata"]);
	}

	//转盘抽奖和10连抽
	public void LimitExchangeCome(string _reward,int _mark)
	{
		mark = _mark;

		rewardItemInit (_reward);
	}

}
