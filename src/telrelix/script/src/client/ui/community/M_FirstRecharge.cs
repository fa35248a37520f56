/*
 * Drives the first-recharge reward panel. init registers for the "Php_38_18" response, binds both
 * buttons, requests status with code 38-18 and loads the header texture. The status query and the
 * claim (data type "2") share the same code and handler. The response's tag tells them apart: tag
 * "2" means a claim result, and anything else is a status update. Destroy must run to drop the
 * event registration and release the texture.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;
public class M_FirstRecharge : ModelBase
{
	public C_FirstRecharge Controler;
	public V_FirstRecharge Viewer;
	/// <summary>
	/// When set, the next status response updates the buttons but skips rebuilding the item list,
	/// and the flag is then cleared.
	/// </summary>
	private bool isRefresh;
	/// <summary>
	/// Server count plus one; for example times=2 gives "x3", and this value is also substituted
	/// into the gold item name.
	/// </summary>
	private int goldTimes;

	public void init()
	{
		EventCenter.instance().asyn_add(this,"Php_38_18");
		Viewer.RechargerBtn.onClick.Add(new EventDelegate(this,"open_recharge"));
		Viewer.RecieveBtn.onClick.Add(new EventDelegate(this,"receive_on_click"));
		sendMessage();
		SceneConfig.instance().LoadTexture("DialogHead/282","FirstRecharge");
	}
	public void Destroy()
	{
		EventCenter.instance().remove(this,"Php_38_18");
		SceneConfig.instance().ReleaseTexture("FirstRecharge");
	}
	private void sendMessage()
	{
		JSONNode data = new JSONClass();
		data["code"] = "38-18";
		data["data"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php(data,true);

	}
	private void refreshRequest()
	{
		isRefresh = true;
		sendMessage();
	}
	private void Php_38_18(EventData e)
	{
		JSONNode data = new JSONClass();
		data = (e.Data as JSONNode);
		JSONArray JSONArr = new JSONArray();
		JSONArr = (data["content"]["firstrechargelist"] as JSONArray);
		string i_maxlimit = data["content"]["maxlimit"];
		string i_tag = data["content"]["tag"];
		goldTimes = data["content"]["times"].AsInt+1;
		Viewer.RechargeTimes.text = "x" + goldTimes;
		// Claim result: the purse is refreshed, a reward window is shown, the button is locked and
		// the red-dot flag is cleared.
		if(i_tag == "2")
		{
			RewardData _rewardData = new RewardData();
			JSONNode rewardJsonObj = data["content"]["rewards"];
			JSONNode purseJsonObj = data["content"]["purse"];
			_root.RefreshPurse(purseJsonObj);
			_rewardData.init(_root,rewardJsonObj);
			Transform obj = UnityEngine.Object.Instantiate(Viewer.RewardWindow) as Transform;
			obj.parent = Viewer.transform;
			obj.localPosition = Vector3.zero;
			obj.localScale = Vector3.one;

			C_RewardWindow Controler = new C_RewardWindow();
			_root.MVCManagerInc.add_control("C_RewardWindow",Controler);
			Controler.Build(obj.gameObject, base.transform);
			Controler.Modeler.setInfo(_rewardData);
			setButtonGray();
			_root.RedModeulesInfo["firstrecharge"].Value = "0";
			return;
		}
		else
		{
			Viewer.MaxLimit.text = "("+ _root.getLanguageByCode(10541) + " " + i_maxlimit + " " +  _root.getLanguageByCode(10015) +")";
			bool candraw = data["content"]["candraw"].AsBool;
			bool status = data["content"]["status"].AsBool;
			// When status is true only the recharge button shows. When it is false the receive
			// button shows, and it is locked if candraw is false.
			if(status)
			{
				Viewer.RecieveBtn.gameObject.SetActive(false);
				Viewer.RechargerBtn.gameObject.SetActive(true);
			}
			else 
			{
				Viewer.RecieveBtn.gameObject.SetActive(true);
				Viewer.RechargerBtn.gameObject.SetActive(false);
				if(!candraw)
				{				
							setButtonGray();
				}

			}
			if(isRefresh)
			{
				isRefresh = false;
				return;
			}
			StartCoroutine(setItemList(JSONArr));
		}

	}
	private void setButtonGray()
	{
		Viewer.RecieveLabel.text = _root.getLanguageByCode(10202);
		Viewer.Gray.ChangeGrey();
		Viewer.RecieveBtn.GetComponent<UISprite>().color =Color.blue;
		// Disabling the collider is what actually blocks further clicks; the grey and blue only
		// change the look.
		Viewer.RecieveBtn.GetComponent<BoxCollider>().enabled = false;
	}
	private void open_recharge()
	{
		// A disabled recharge module shows a tip instead of opening the recharge screen.
		if(!_root.Modules["recharge"].AsBool)
		{
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
			return;
		}
		C_Recharge Controler = new C_Recharge();
		_root.MVCManagerInc.add_control("C_Recharge",Controler);

		
	}
	private void receive_on_click()
	{
		JSONNode data = new JSONClass();
		data["code"] = "38-18";
		data["data"]["type"] = "2";
		_root.NetProxyInc.send_to_socket_php(data,true);	
	}
	
	private IEnumerator setItemList(JSONNode jsonArray)
	{

		int len = jsonArray.Count;
		Transform itemParent = Viewer.Grid.transform;
		// Each icon starts at (-100,100,0) and tweens to x=110*i over 0.15s, with one 0.15s wait
		// per item. The third item (i=2) therefore lands at x=220 after about 0.45s.
		for(int i=0;i<len;++i)
		{
			string reward = jsonArray[i]["rewards"].Value;
			Transform tempMc = Instantiate(Viewer.Item) as Transform;
			tempMc.parent = itemParent;
			tempMc.localPosition = new Vector3(-100,100,0);
			tempMc.localScale = Vector3.one;

			C_CommonIcon tempControl = new C_CommonIcon();
			tempControl.Build(tempMc.gameObject, base.transform);
			// The reward "1|1|0" is drawn as a gold icon whose name has $X$ replaced by goldTimes
			// instead of going through setRewardInfo.
			if(reward.Equals("1|1|0"))
			{
				string tempname =_root.getLanguageByCode(10457).Replace("$X$",goldTimes.ToString());
                tempControl.Modeler.setUIInfo(1, "jinbi_xiao", ColorBgUtil.BgColorPic_Resource, 5, tempname, string.Empty);
			}
			else
			{		
				tempControl.Modeler.setRewardInfo(reward);
			}
			TweenPosition.Begin(tempMc.gameObject,0.15f,new Vector3(110*i,0,0));
			yield return new WaitForSeconds(0.15f);   

		}
	}
}
