/*
 * Drives the equipment wash screen. setInfo shows the item, then either the pending wash result
 * stored on it or, when no row has a positive third column, each bonus with its cap from the
 * sg_equipwash table. A wash click sends 13-5 with the mode from the toggles and a count; Php_13_5
 * redraws rows from the reply and switches to the replace and cancel menu. Replace sends 13-6 with
 * action 1, cancel asks for confirmation and sends action 0, and Php_13_6 reloads the item and
 * calls setInfo again. init must run first; Destroy drops both listeners.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class M_EquipWash : ModelBase
{
	
	public C_EquipWash Controler;
	public V_EquipWash Viewer;
	
	private string backId;
	private int markTag;//1表示装备洗练 2表示从武将详情进去
	/// <summary>
	/// Count of the last wash request, kept so the menu drawn after the reply matches it; starts at
	/// 1.
	/// </summary>
	string btnType = "1";
	
	private string parentName;
	
	/// <summary>
	/// Mode sent with a wash: the 1-based index of the last checked toggle, null until a toggle
	/// changes.
	/// </summary>
	private string washType;
	
	
	/// <summary>
	/// Both tables use the same six bonus type codes, exactly the codes refreshUnWashStatus
	/// accepts, so its lookups always find a key.
	/// </summary>
	private Dictionary<int, string> washNames;
	private Dictionary<int, string> washMaxKeys;
	public void init()
	{
		washNames = new Dictionary<int, string>();
		washNames.Add(1,_root.getLanguageByCode(10105));
		washNames.Add(4,_root.getLanguageByCode(10106));
		washNames.Add(5,_root.getLanguageByCode(10107));
		washNames.Add(9,_root.getLanguageByCode(10111));
		washNames.Add(29,_root.getLanguageByCode(10555));
		washNames.Add(30,_root.getLanguageByCode(10556));
    
    	washMaxKeys = new Dictionary<int, string>();
    
		washMaxKeys.Add(1,"HPLimit");
		washMaxKeys.Add(4,"DefLimit");
		washMaxKeys.Add(5,"MagDefLimit");
		washMaxKeys.Add(9,"AtkLimit");
		washMaxKeys.Add(29,"FinDMGLimit");
		washMaxKeys.Add(30,"FinReDMGLimit");

		EventCenter.instance().asyn_add(this, "Php_13_5");
		EventCenter.instance().asyn_add(this, "Php_13_6");
		
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this, null)));
		Viewer.WashBtn.onClick.Add(new EventDelegate(this, "on_wash_click", new EventData(this, "1")));
		
		Viewer.CancelBtn.onClick.Add(new EventDelegate(this, "on_cancel_click", new EventData(this, null)));
		Viewer.ReplaceBtn.onClick.Add(new EventDelegate(this, "on_replace_click", new EventData(this, null)));
		
		// Only the first four toggles are wired, so ToggleArr needs at least four entries.
		for(int i = 0; i < 4; i++)
		{
			Viewer.ToggleArr[i].onChange.Add(new EventDelegate(this, "on_change_click", null));
		}
	}
	
	public void on_close_click(EventData e)
	{
		// markTag 2 returns to the squad, 1 to the bag and hero info; any other value opens
		// nothing before the screen removes itself.
		if(markTag == 2)
			_root.MVCManagerInc.add_control("C_Squad", null);
		else if(markTag == 1)
		{
			_root.MVCManagerInc.add_control("C_EquipBag", null);
			_root.MVCManagerInc.add_control("C_PeopleInfo", null);
		}
		_root.MVCManagerInc.del_control("C_EquipWash");
	}
	
	public void on_change_click(EventData e)
	{
		// All four are scanned, so with several checked the highest index wins; with none checked
		// washType keeps its old value.
		for(int i = 0; i < 4; i++)
		{
			if(Viewer.ToggleArr[i].value == true)
			{
				washType = (i+1).ToString();
			}
		}
	}
	
	
	/**
	 * 洗练按钮
	 */
	private void on_wash_click(EventData e)
	{
		JSONNode tempData = new JSONClass();
		tempData["code"] = "13-5";
		tempData["data"] = new JSONClass();
		
		
		tempData["data"]["user_item_id"] = backId;
		tempData["data"]["mode"] = washType;
		// Stored so Php_13_5 can pass the same count to intiBtnMenu.
		btnType = e.Name;
		tempData["data"]["count"] = btnType;
		_root.NetProxyInc.send_to_socket_php(tempData, true);
	}
	
	
	/**
	 * 放入主角
	 */
	private void on_replace_click()
	{
		JSONNode tempData = new JSONClass();
		tempData["code"] = "13-6";
		tempData["data"] = new JSONClass();
		
		
		tempData["data"]["user_item_id"] = backId;
		// action 1 keeps the washed values; cancelRefine sends the same request with 0.
		tempData["data"]["action"] = "1";
		_root.NetProxyInc.send_to_socket_php(tempData, true);
	}
	
	/**
	 * 取消替换
	 */
	private void on_cancel_click()
	{
		Transform loadingTransForm = GameObject.Instantiate(Viewer.TipsPanel) as Transform;
		loadingTransForm.transform.parent = SceneConfig.instance().NGUIRoot;
		loadingTransForm.localScale = new Vector3(1,1,1);
		loadingTransForm.localPosition = new Vector3(0, 0, 0);
		TipPanel tipPanel = loadingTransForm.GetComponent<TipPanel>();
		// The cancel request goes out only when the player confirms in the tip panel.
		tipPanel.confirm = this.cancelRefine;
		tipPanel.init(_root.getLanguageByCode(10059), _root.getLanguageByCode(10557));
	}
	
	private void cancelRefine()
	{
		JSONNode tempData = new JSONClass();
		tempData["code"] = "13-6";
		tempData["data"] = new JSONClass();
		
		
		tempData["data"]["user_item_id"] = backId;
		tempData["data"]["action"] = "0";
		_root.NetProxyInc.send_to_socket_php(tempData, true);
	}
	
	public void setInfo(Goods good,  int _markTag)
	{
		backId = good.getBackId();
		markTag = _markTag;
		Viewer.Name.text = ColorBgUtil.getNameColorBgIndex(good.getColor()) +good.getName();
		Viewer.StrengthLv.text = good.getStrengthlevel().ToString();
		
		Viewer.IconBg.spriteName = ColorBgUtil.getBgColor1ByIndex(good.getColor());
		Viewer.Icon.spriteName = good.getSmallIcon();
		
		
		int count =	good.getStars();
		for(int i = 0,len = Viewer.Stars.Length; i < len; i++)
		{
			if(i < count)
			{
				Viewer.Stars[i].SetActive(true);
			}
			else
			{
				Viewer.Stars[i].SetActive(false);
			}
		}
		
		Viewer.StarGrid.Reposition();
		
		refreshUserInfo();
		
		bool washFlag = false;
		string washdata = good.getWashdata();
		
		// Null or empty washdata skips the pending-result check, hides all arrows and goes
		// straight to base values with caps.
		if(null != washdata && string.Empty != washdata)
		{
			string[][] bdataArr = StringUtil.str2Array(good.getWashdata());
			for(int j = 0; j < bdataArr.Length; j++)
			{
				// Any row with a positive third column counts as a pending result and switches to
				// the replace menu.
				if(int.Parse(bdataArr[j][2]) > 0)
				{
					washFlag = true;
					break;
				}
			}
			if(true == washFlag)
			{
				// Rows are copied into a JSONArray of string arrays so refreshWashData reads them
				// the same way as a server reply.
				var arrData = new JSONArray();
				foreach(string[] arr in bdataArr)
				{
					var arrNode = new JSONArray();
					foreach(string str in arr)
					{
						arrNode.Add(str);
					}
					arrData.Add(arrNode);
				}
				refreshWashData(arrData);
			}
			else
			{
				//洗练的时候需要显示最大值
				int strengthLV = good.getStrengthlevel();
				string washId = good.getWash_id().ToString();
				JSONNode allData = HeroUtil.getAllData("sg_equipwash");
				
				JSONNode washItem = null;
				// Stops at the first row whose id characters 1 to 2 equal the wash id and whose
				// MinLevel ≤ level < MaxLevel; if none match, washItem holds the last row read.
				foreach(JSONNode node in allData)
				{	
					washItem = node;
					if( (node["id"].ToString().Substring(1,2) == washId) && (node["MinLevel"].AsInt <= strengthLV) && strengthLV < (node["MaxLevel"].AsInt) )
					{
						break;	
					}
				}	
				refreshUnWashStatus(good, strengthLV, washItem);
			}
		}
		else
		{
			for(int j = 0; j < 4; j++)
			{
				Viewer.Arrows[j].gameObject.SetActive(false);	
			}
			
			//洗练的时候需要显示最大值
			int strengthLV = good.getStrengthlevel();
			string washId = good.getWash_id().ToString();
			JSONNode allData = HeroUtil.getAllData("sg_equipwash");

			JSONNode washItem = null;
			foreach(JSONNode node in allData)
			{	
				washItem = node;
				if( (node["id"].ToString().Substring(1,2) == washId) && (node["MinLevel"].AsInt <= strengthLV) && strengthLV < (node["MaxLevel"].AsInt) )
				{
					break;
				}
			}	
			// A null washItem, as with an empty table, leaves the bonus text unchanged.
			if (null != washItem)
			{
				refreshUnWashStatus(good, strengthLV, washItem);
			}
		}
		
		// washFlag picks the menu: replace and cancel when a result is pending, a single wash
		// button otherwise.
		intiBtnMenu(btnType, washFlag);
	}
	
	/// <summary>
	/// Rows are [type, base, growth]; the value is base + growth × 0.01 × level, truncated to int.
	/// E.g. [9,100,50] at level 10 gives 105. Returns -1 when no row has the type.
	/// </summary>
	private int getBaseBouns(string[][] abilitydata, int strengthLv, int type)
	{
		
		int ret = -1;
		foreach(string[] arr in abilitydata)
		{
			if(type == int.Parse(arr[0]))
			{
				ret = (int)(int.Parse(arr[1]) + int.Parse(arr[2])*0.01f*strengthLv);
				break;
			}
		}
		return ret;
	}
	
	private void refreshUnWashStatus(Goods good, int strengthLv, JSONNode washnode)
	{
		int i = 0;
		for(i = 0; i < 4; i++)
		{
			Viewer.Arrows[i].gameObject.SetActive(false);	
		}
		
		
		string[][] washdata;
		bool bBase = false;
		// Any non-null washdata is parsed as the wash rows and marks bBase; only null falls back
		// to the ability rows.
		if(null != good.getWashdata() )
		{
			washdata = StringUtil.str2Array(good.getWashdata());
			bBase = true;
		}
		else
		{
			washdata = StringUtil.str2Array(good.getAbilitydata());
		}
		
		string[][] abilitydata = StringUtil.str2Array(good.getAbilitydata());
		
		System.Text.StringBuilder resName = new System.Text.StringBuilder();
		System.Text.StringBuilder resValue = new System.Text.StringBuilder();
		System.Text.StringBuilder resMaxValue = new System.Text.StringBuilder();
		
		foreach(string[] arr in washdata)
		{
			// Rows of other bonus types are skipped.
			if(int.Parse(arr[0]) == 1 || int.Parse(arr[0]) == 4 || int.Parse(arr[0]) == 5 || int.Parse(arr[0]) == 9
				|| int.Parse(arr[0]) == 29 || int.Parse(arr[0]) == 30)
			{
				if(bBase == true)
				{
					// A type missing from the ability data is shown in red with a blank value.
					int res = getBaseBouns(abilitydata, strengthLv, int.Parse(arr[0]));
					if(res == -1)
					{
						resName.Append( string.Format("[ff0000]{0}:\n", washNames[int.Parse(arr[0])]));
						resValue.Append(string.Format("  \n"));
					}
					else
					{
						resName.Append( string.Format("[ffff00]{0}:\n", washNames[int.Parse(arr[0])]));
						resValue.Append(string.Format("{0}\n", res));
					}
					// The cap column shows the row's second value as a plus and the table limit
					// for this type, found through washMaxKeys.
					resMaxValue.Append(string.Format("(+{0}    [ff0000]{1}{2}[ffffff])\n", int.Parse(arr[1]), _root.getLanguageByCode(10616), washnode[washMaxKeys[int.Parse(arr[0])]].AsInt));
				}
				else
				{
					resName.Append( string.Format("[ffff00]{0}:\n", washNames[int.Parse(arr[0])]));
					// Without wash data the value comes from the ability row itself, kept as a
					// float, and the plus part is fixed at 0.
					float res = int.Parse(arr[1]) + int.Parse(arr[2])*0.01f*strengthLv;
					resValue.Append(string.Format("{0}\n", res));
					resMaxValue.Append(string.Format("(+{0}    [ff0000]{1}{2}[ffffff])\n", 0, _root.getLanguageByCode(10616), washnode[washMaxKeys[int.Parse(arr[0])]].AsInt));
				}
			}
		}
		
		Viewer.WashDes.text = resName.ToString();
		Viewer.WashDes2.text = resValue.ToString();
		Viewer.WashDes3.text = resMaxValue.ToString();
	}
	
	
	private void refreshUserInfo()
	{
		// Shows the count of the first bag entry with item id 60007, or X 0 when there is none.
		List<Goods> gooods = _root.BagDataInc.getGoodsByItemId(60007);
		if(gooods.Count > 0)
			Viewer.WashStoneNum.text = string.Format("X{0}", gooods[0].getCount());
		else
			Viewer.WashStoneNum.text = "X 0";
		
		Viewer.RoleName.text = _root.UserInfo["nickname"];
		Viewer.RoleLevel.text = _root.UserInfo["level"];
        Viewer.VipLevel.text = _root.UserInfo["vip"];

		Viewer.Coin.text = _root.UserInfo["copper"];
		Viewer.Gold.text = _root.UserInfo["gold"];
	}
	
	
	/**
	 *放入主角
	 */
	private void Php_13_6(EventData _v)
	{
		int code = (_v.Data as JSONNode)["code"].AsInt;
		if(code == 0)
		{
			JSONNode dataobj = (_v.Data as JSONNode)["content"];
			_root.BagDataInc.analyseArrayDatas(dataobj["itemlist"] as JSONArray, false);
			
			// setInfo reruns with the refreshed item so rows and menu reflect the kept or
			// discarded result.
			setInfo(_root.BagDataInc.getGoodsById(int.Parse(backId)), markTag);
		}
	}
	
	
	private void Php_13_5(EventData _v)
	{
		int code = (_v.Data as JSONNode)["code"].AsInt;
		
		if(code == 0)
		{
			JSONNode dataobj = (_v.Data as JSONNode)["content"];
			
			_root.BagDataInc.analyseArrayDatas(dataobj["itemlist"] as JSONArray, false);
			_root.RefreshPurse(dataobj["purse"]);
			
			refreshUserInfo();
			// The reply's washdata rows replace the shown ones, and the menu switches to replace
			// and cancel.
			refreshWashData(dataobj["washdata"].AsArray);
			
			intiBtnMenu(btnType, true);
			SceneConfig.instance().show_systemTips((_root.getLanguageByCode(10146)));
		}
	}
	
	
	private void refreshWashData(JSONArray arrData)
	{
		System.Text.StringBuilder resName = new System.Text.StringBuilder ();
		System.Text.StringBuilder resValue = new System.Text.StringBuilder ();
		System.Text.StringBuilder resMaxValue = new System.Text.StringBuilder ();
		
		if(null != arrData)
		{
			// Current values come from the item's ability data at its strengthen level, matched by
			// each wash row's type.
			Goods goods = _root.BagDataInc.getGoodsById(int.Parse(backId));
			string abilitydata = goods.getAbilitydata();

			string[][] abilityArr =  StringUtil.str2Array(abilitydata);
			int length = abilityArr.Length;
			
			int strengthLv = goods.getStrengthlevel();
			
			int j = 0;
			for( j = 0; j < 4; j++)
			{
				Viewer.Arrows[j].gameObject.SetActive(false);	
			}
			
			// j walks Arrows in row order, so the n-th wash row owns the n-th arrow.
			j = 0;
			foreach(JSONArray arr in arrData)
			{
				int value = getBaseBouns(abilityArr, strengthLv, arr[0].AsInt);
				if(value == -1)
				{
					resName.Append( string.Format("[ff0000]{0}:\n", HeroUtil.getBounsNameByType(arr[0].AsInt)));
					resValue.Append(string.Format("  \n"));
				}
				else
				{
					resName.Append( string.Format("[ffff00]{0}:\n", HeroUtil.getBounsNameByType(arr[0].AsInt)));
					resValue.Append(string.Format("{0}\n", value));
				}
				
				resMaxValue.Append(string.Format("[ffffff](+{0}        ", arr[1].AsInt));
				// Third column: negative shows red with a down arrow, positive green with an up
				// arrow, zero green with no arrow.
				if(arr[2].AsInt < 0)
				{
					//负数
					resMaxValue.Append(string.Format("[ff0000]{0}[ffffff])\n", arr[2].AsInt));
					Viewer.Arrows[j].gameObject.SetActive(true);
					Viewer.Arrows[j].spriteName = "down";
				}
				else if(arr[2].AsInt > 0)
				{
					resMaxValue.Append(string.Format("[00ff00]{0}[ffffff])\n", arr[2].AsInt));
					Viewer.Arrows[j].gameObject.SetActive(true);
					Viewer.Arrows[j].spriteName = "up";
				}
				else
				{
					resMaxValue.Append(string.Format("[00ff00]{0}[ffffff])\n", arr[2].AsInt));
				}
				j++;
			}
			
			Viewer.WashDes.text = resName.ToString();
			
			Viewer.WashDes2.text = resValue.ToString();
			Viewer.WashDes3.text = resMaxValue.ToString();
		}
	}
	
	
	private void intiBtnMenu(string btnType, bool replace)
	{
		if(replace)
		{
			Viewer.CancelBtn.gameObject.SetActive(true);
			Viewer.ReplaceBtn.gameObject.SetActive(true);
			
			Viewer.WashBtn.gameObject.SetActive(false);
			Viewer.WashBtn5.gameObject.SetActive(false);
			Viewer.WashBtn10.gameObject.SetActive(false);
			// After all wash buttons are hidden, only count 1 brings the single wash button back
			// at (0, -265); counts 5 and 10 leave them hidden.
			switch(btnType)
			{
			case "1":
				Viewer.WashBtn.gameObject.SetActive(true);
				Viewer.WashBtn.transform.localPosition = new Vector3(0, -265, 0);
				break;
			case "5":
				break;
			case "10":
				break;
			}
		}
		else
		{
			Viewer.CancelBtn.gameObject.SetActive(false);
			Viewer.ReplaceBtn.gameObject.SetActive(false);
			
			Viewer.WashBtn.gameObject.SetActive(true);
			Viewer.WashBtn.transform.localPosition = new Vector3(0, -265, 0);
		}
	}
	
	public void Destroy()
	{
		EventCenter.instance().remove(this, "Php_13_5");
		EventCenter.instance().remove(this, "Php_13_6");
		
		// Releases the texture group named EquipWash through SceneConfig.
		SceneConfig.instance().ReleaseTexture("EquipWash");
	}
}
