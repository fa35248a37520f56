/*
 * Shows one single-recharge activity row and claims its reward. setItemInfo fills the labels and
 * icon, sets the button from the row's status and candraw flags, and refreshes reward icons; a
 * claim sends 38-23 type 2 with the row's index, whose response reaches M_SingleRecharge through
 * its subscription.
 */
using UnityEngine;
using System.Collections.Generic;

public class M_SingleRechargeItem:ModelBase 
{
	
	public C_SingleRechargeItem Controler;
	public V_SingleRechargeItem Viewer;
	/// <summary>
	/// Holds the row's position in the activity list as text, set from the Index argument, not an
	/// id from the data.
	/// </summary>
	private string ActvitityId = string.Empty;
	private bool CanDraw = false;
	private List<C_CommonIcon> iconList;
	
	public M_SingleRechargeItem() 
	{
	}
	
	public void init() 
	{
		Viewer.RewardBtn.onClick.Add(new EventDelegate(this, "on_GerReward_Click", new EventData(this, null)));
		iconList = new List<C_CommonIcon>();
	}
	
	public void on_GerReward_Click(EventData e)
	{
		SimpleJSON.JSONNode json = new SimpleJSON.JSONClass();
		json["code"] = "38-23";
		json["data"]["type"] = "2";
		json["data"]["index"] = ActvitityId + string.Empty;
		_root.NetProxyInc.send_to_socket_php(json);
	}
	
	public void setItemInfo(SimpleJSON.JSONNode ItemInfo, int Index) 
	{
		Viewer.ActivityTitle.text =(string) ItemInfo["name"];
		// The description reads as name(current/target), for example name(2/5) when current is 2
		// and target 5.
		Viewer.ActivityDes.text = (string) ItemInfo["name"] + "(" + (string) ItemInfo["current"] + "/" + (string) ItemInfo["target"] + ")";
		// starttime and endtime are parsed as long; a non-numeric value makes long.Parse throw.
		Viewer.ActivityTime.text = DateTimeUtil.time_to_string_e8_short(long.Parse((string) ItemInfo["starttime"])) + "~" + DateTimeUtil.time_to_string_e8_short(long.Parse((string) ItemInfo["endtime"]));
		Viewer.IconSprite.spriteName = (string) ItemInfo["icoin"];
		Viewer.IconSprite.gameObject.SetActive(true);
		ActvitityId = Index + string.Empty;
		CanDraw = ItemInfo["candraw"].AsBool;
		setButtonStatus(ItemInfo["status"].AsBool, CanDraw);
		setRewardData((string)ItemInfo["rewarddata"]);
		
	}
	
	public void setButtonStatus(bool Status, bool Draw) 
	{
		// Status and candraw both true enable the button; both false grey it and show the finish
		// tip; false with true greys it with a different text; true with false matches no branch
		// and leaves the button unchanged.
		if(Status && Draw) 
		{
			Viewer.RewardBtnColor.ResetColor();
			Viewer.RewardBtnCollider.enabled = true;
			Viewer.RewardBtnTips.text = _root.getLanguageByCode(10480);
			Viewer.FinishTip.gameObject.SetActive(false);
		}
		else if(!Status && !Draw)
		{
			Viewer.RewardBtnColor.ChangeGrey();
			Viewer.RewardBtnCollider.enabled = false;
			Viewer.RewardBtnTips.text = _root.getLanguageByCode(10202);
			Viewer.FinishTip.gameObject.SetActive(true);
		}
		else if(!Status && Draw) 
		{
			Viewer.RewardBtnColor.ChangeGrey();
			Viewer.RewardBtnCollider.enabled = false;
			Viewer.RewardBtnTips.text = _root.getLanguageByCode(11026);
			Viewer.FinishTip.gameObject.SetActive(false);
		}
	}
	
	public void setRewardData(string RewardData) 
	{
		string[] rewards = RewardData.Split(",".ToCharArray());
		C_CommonIcon _commonIconControl;
		Transform _commonIconObj;
		Transform parent = Viewer.IconGrid.transform;
		int iconLen = rewards.Length;
		// Existing icons are reused in order and only missing ones are created: with 3 icons and 5
		// rewards, icons 0-2 are updated and 2 new ones added.
		int iconLen2 = iconList.Count;
		for(int j = 0; j < iconLen; j ++) 
		{
			if(j < iconLen2)
			{
				_commonIconControl = iconList[j];
			} 
			else 
			{
				_commonIconObj = Instantiate(Viewer.CommonIconTrsf) as Transform;
				_commonIconObj.parent = parent;
				_commonIconObj.localPosition = Vector3.zero;
				_commonIconObj.localScale = new Vector3(0.8f, 0.8f, 0f);
				_commonIconControl = new C_CommonIcon();
				_commonIconControl.Build(_commonIconObj.gameObject, transform);
				iconList.Add(_commonIconControl);
			}
			_commonIconControl.Modeler.setRewardInfo(rewards[j]);
		}
		Viewer.IconGrid.Reposition();
		Viewer.ScrollView.ResetPosition();
	}
	
	public void Destroy() 
	{
	}
	
}
