/*
 * Fills one rank row from its JSON entry and opens the other player's squad when the head is
 * clicked. setInfo sets the rank text, nickname and a gender head sprite, then a coroutine adds
 * reward icons one by one. A click sends 18-20, and the shared Php_18_20 reply is handled only by
 * the row that sent it.
 */
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class M_ServiceListRankItem : ModelBase
{
	public C_ServiceListRankItem Controler;
	public V_ServiceListRankItem Viewer;

	bool isReachLevel;
	int user_id;
	bool isNPC;
	string headName;

	public void init()
	{
		EventCenter.instance().asyn_add(this, "Php_18_20");
		Viewer.headBtn.onClick.Add(new EventDelegate(this, "on_Head_click", new EventData(this, null)));
	}

	public void Destroy()
	{
		EventCenter.instance().remove(this, "Php_18_20");
	}

	public void setInfo(JSONNode info)
	{
		// Any nonzero isnpc marks an NPC row, whose head clicks do nothing.
		if(info["isnpc"].AsInt == 0)
		{
			isNPC = false;
		}
		else
		{
			isNPC = true;
		}

		user_id = info["userinfo"]["user_id"].AsInt;
		Viewer.rank.text = _root.getLanguageByCode(10084).Replace("$X$", info["tranking"].Value);
		Viewer.nickName.text = info["userinfo"]["nickname"].Value;
		// Gender 0 picks the "nvzhu" sprite; any other value picks "nanzhu".
		if(info["userinfo"]["gender"].AsInt == 0)
			headName = "nvzhu";
		else
			headName = "nanzhu";
		
		Viewer.HeadPic.spriteName = headName;
		
		StartCoroutine(setItemList(info["rewarddata"]));
	}

	IEnumerator setItemList(JSONNode datas)
	{
		// An empty rewarddata still splits into one empty entry, so one icon is built for it.
		string[] rewarddataStr = datas.Value.Split(',');
		int len = rewarddataStr.Length;
		Transform itemParent = Viewer.Grid.transform;
		
		for (int i = 0; i < len; i++)
		{
			string reward = rewarddataStr[i];
			Transform tempMc = Instantiate(Viewer.serviceListRankChildItem) as Transform;
			tempMc.parent = itemParent;
			tempMc.localPosition = new Vector3(-100, 100, 0);
			tempMc.localScale = Vector3.one;
			C_CommonIcon tempControl = new C_CommonIcon();
			tempControl.Build(tempMc.gameObject, this.transform);
			
			// The exact string "1|1|0" gets fixed icon data with the name from code 10355 instead
			// of going through setRewardInfo.
			if(reward.Equals("1|1|0"))
			{
				string tempname = _root.getLanguageByCode(10355);
				tempControl.Modeler.setUIInfo(1, "jinbi_xiao", ColorBgUtil.BgColorPic_Resource, 5, tempname, string.Empty);
			}
			else
			{
				tempControl.Modeler.setRewardInfo(reward);
			}
			
			// Each icon slides from (-100, 100) to x = 110 * i over 0.15 s, and the wait below
			// staggers them: the third icon heads to x = 220, starting 0.3 s after the first.
			TweenPosition.Begin(tempMc.gameObject, 0.15f, new Vector3(110 * i, 0, 0));
			
			yield return new WaitForSeconds(0.15f);
		}
	}

	public string LoadHeadPicByHeroID(int hero_id)
	{
		string headUrl = string.Empty;
		
		string queryString = "SELECT * FROM sg_hero WHERE id = " + hero_id;
		SQLiteQuery qr = new SQLiteQuery(_root.ConnDBInc.DB, queryString);
		// If several rows match, the last headpic wins; with no match the empty string is
		// returned.
		while(qr.Step())
		{
			headUrl = qr.GetString("headpic");
		}
		qr.Release();
		
		return headUrl;
	}

	/// <summary>
	/// Every row listens for Php_18_20, so this flag lets only the row whose head was clicked react
	/// to the reply.
	/// </summary>
	bool viewOtherSquadListen = false;
	public void on_Head_click()
	{
		if(isNPC == true)
		{
			return;
		}
		else
		{
			viewOtherSquadListen = true;
			JSONNode _t18_20 = new JSONClass();
			_t18_20["code"] = "18-20";
			_t18_20["data"] = new JSONClass();
			_t18_20["data"]["user_id"] = user_id.ToString();
			_root.NetProxyInc.send_to_socket_php(_t18_20);
		}
	}

	private void Php_18_20(EventData _v)
	{
		if(viewOtherSquadListen == false) return;
		viewOtherSquadListen = false;
		
		C_Squad tempControl = new C_Squad();
		tempControl.BuildViewOtherSquad();
		tempControl.ViewOtherModeler.initData(_v.Data as JSONNode);
		tempControl.ViewOtherModeler.confirm = onVieweOtherSquadClose;
	}

	void onVieweOtherSquadClose()
	{
		
	}
}
