/*
 * Drives one sign-in day tile. init resolves the id into display data, fills the labels, derives a
 * state from the tile's day versus the current day, and sets the icon and state visuals. on_click
 * packs the display data and, for states 2, 4 and 5, sends it to the panel's showInstructionPanel
 * or showRewardTips; states 1 and 3 do nothing. After a claim, refreshState moves the tile to 4 or
 * 3.
 */
using UnityEngine;
using SimpleJSON;

public class M_MonthSignItem : ModelBase
{
	public C_MonthSignItem Controler;
	public V_MonthSignItem Viewer;

	/// <summary>
	/// -1 until setItemInfo sets it, and still -1 when a bag lookup finds nothing.
	/// </summary>
	int color = -1;
	int getState; //1 : 已领取；2 ：已签到未领取；3：双倍;4.VIP双倍  5：尚未签到
	string name;
	string num;
	string day;
	string vip;
	string iconBorder;
	string stars;
	/// <summary>
	/// Default sprite name, kept when a bag lookup finds nothing.
	/// </summary>
	string icon = "jiu";
	string introduction;
	/// <summary>
	/// 0 selects Viewer.Atlas[0] and 1 selects Atlas[1]; it becomes 1 only for bag items of type 7.
	/// </summary>
	int atlas = 0;
	string vipState;

	/// <summary>
	/// _state is this day's flag and _vipState the panel-wide one; Viewer must already be set by
	/// Build.
	/// </summary>
	public void init(string _id,int _num,int _vip,string _state,int _day,int _currentDay,string _isCanGet,string _vipState)
	{
		Viewer.Button.onClick.Add(new EventDelegate(this,"on_click",new EventData(this,null)));

		setItemInfo(_id);
		vipState = _vipState;
		num = _num+string.Empty;
		day = _day+string.Empty;
		vip = _vip+string.Empty;

		Viewer.Num.text = _num+string.Empty;
		Viewer.IconBorder.spriteName = iconBorder;
		
		if( _vip == 0 )
		{
			Viewer.VIPObj.SetActive(false);
		}
		else
		{
			Viewer.VIPObj.SetActive(true);
			Viewer.VIPLevel.text = "V" + _vip + _root.getLanguageByCode(10333);
		}
		
		// A day flag of "false" shows the name in plain grey without the color prefix.
		if (_state == "false") {
			Viewer.Name.color=Color.grey;
			Viewer.Name.text = name;
		} else {
			Viewer.Name.text = ColorBgUtil.getNameColorBgIndex(color) + name;
		}


		// With currentDay 6: day 6 gets 2 if its flag is "true", otherwise 4 or 3 by the
		// panel-wide flag; day 3 gets 1 and day 9 gets 5.
		if (_day == _currentDay) {
			if(_state == "true"){
				getState = 2;
			}else{
					if(_vipState == "true"){
				getState=4;
					}else{
						getState=3;
					}
			}
		} else if (_day < _currentDay) {
			getState = 1;
		} else {
			getState = 5;
		}

		setIcon ();
		setIconState ();
	}

	/// <summary>
	/// Packs the display data for the panel; each sending case adds its state as a string for the
	/// panel to store.
	/// </summary>
	void on_click() {
		JSONNode _jsonData = new JSONClass();
		_jsonData["name"] = name;
		_jsonData["num"] = num;
		_jsonData["instruction"] = introduction;
		_jsonData["day"] = day;
		_jsonData["vip"] = vip;
		// Sent as a string and read back by the panel with AsInt.
		_jsonData["color"] = color+string.Empty;
		_jsonData["iconBorder"] = iconBorder;
		_jsonData["icon"] = icon;
		_jsonData["atlas"] = atlas.ToString();
		//显示面板
		switch (getState) 
		{
		case 1:
			break;
		case 2:
			//显示领取面板
			_jsonData["getState"] = "2";
			_root.MVCManagerInc.send("C_MonthSign","showInstructionPanel",_jsonData);
			break;
		case 3:
			break;
		case 4:
			_jsonData["getState"] = "4";
			_root.MVCManagerInc.send("C_MonthSign","showRewardTips",_jsonData);
			break;
		case 5:
			//显示指引说明面板
			_jsonData["getState"] = "5";
			_root.MVCManagerInc.send("C_MonthSign","showInstructionPanel",_jsonData);
			break;
		}
	}
	
	public void Destroy()
	{
	}

	private void setIcon()
	{
		if (atlas == 0) {
			Viewer.Icon.atlas = Viewer.Atlas[0];
		} else {
			Viewer.Icon.atlas = Viewer.Atlas[1];
		}
		Viewer.Icon.spriteName = icon;
	}

	private void setIconState() {
		// States 1 and 3 share the claimed look, and 2 and 4 show the highlight. Each case sets
		// only the parts it names, so a tile refreshed from 2 to 4 keeps its highlight.
		switch (getState) 
		{
		case 1:
			//图标变蓝，右上方opened显示，高亮隐藏
			Viewer.IconBg.color = Color.blue;
			Viewer.HightBg.gameObject.SetActive(false);
			Viewer.HasGet.gameObject.SetActive(true);
			break;
		case 2:
			//显示高亮背景
			Viewer.HightBg.gameObject.SetActive(true);
			break;
		case 3:
			Viewer.IconBg.color = Color.blue;
			Viewer.HightBg.gameObject.SetActive(false);
			Viewer.HasGet.gameObject.SetActive(true);
			break;
		case 4:
			Viewer.HightBg.gameObject.SetActive(true);
			break;
		case 5:
			break;
		}
	}
	
	/// <summary>
	/// Ids "0" to "7" map to fixed language texts, icons and stars, all in orange. Any other id is
	/// looked up in the bag data, and on a miss the fields keep their defaults. iconBorder is
	/// derived from color in every case.
	/// </summary>
	private void setItemInfo(string _id)
	{
		if (_id == "0") {
			//银币
			name = _root.getLanguageByCode(10014);
			stars = "2";
			color = ColorBgUtil.ColorIndex_Orange;
			icon = "yinbi_da";
			introduction = _root.getLanguageByCode(10334);

		} else if(_id == "7"){ 
			//声望
			name = _root.getLanguageByCode(10041);
			icon = "shengwang";
			stars = "3";
			color = ColorBgUtil.ColorIndex_Orange;
			introduction = _root.getLanguageByCode(10335);
		}else if(_id == "2"){ 
			//经验
			name = _root.getLanguageByCode(10161);
			icon = "exp";
			color = ColorBgUtil.ColorIndex_Orange;
			introduction = _root.getLanguageByCode(10336);
			stars = "2";
		}else if(_id == "4"){ 
			//魂玉
			name = _root.getLanguageByCode(10337);
			icon = "hunyu";
			color = ColorBgUtil.ColorIndex_Orange;
			introduction = _root.getLanguageByCode(10338);
			stars = "3";
		}else if(_id == "1"){ 
			//金币
			name = _root.getLanguageByCode(10015);
			icon = "jinbi_da";
			color = ColorBgUtil.ColorIndex_Orange;
			introduction = _root.getLanguageByCode(10339);
			stars = "5";
		}else if(_id == "3"){ 
			//将魂
			name = _root.getLanguageByCode(10340);
			icon = "jianghun";
			color = ColorBgUtil.ColorIndex_Orange;
			introduction = _root.getLanguageByCode(10341);
			stars = "2";
		}else if(_id == "5"){ 
			//体力
			name = _root.getLanguageByCode(10055);
			icon = "tili_zhong";
			color = ColorBgUtil.ColorIndex_Orange;
			introduction = _root.getLanguageByCode(10342);
			stars = "2";
		}else if(_id == "6"){ 
			//耐力
			name = _root.getLanguageByCode(10056);
			icon = "naili_zhong";
			color = ColorBgUtil.ColorIndex_Orange;
			introduction = _root.getLanguageByCode(10343);
			stars = "2";
		}else {
			//实物
			JSONNode _json = _root.BagDataInc.getItemInfoById(_id);
			if (_json != null) {
					name = _json["name"].Value;		  
					icon = _json["icon1"].Value;		  
					stars = _json["stars"].Value;		  
					color = _json["color"].AsInt;		  
					introduction = _json["intro"].Value;		  
					int type = _json["type"].AsInt;
					atlas = type == 7 ? 1 : 0;
			}
		}
		iconBorder = ColorBgUtil.getBgColor1ByIndex (color);
	}

	/// <summary>
	/// Called by M_MonthSign after a claim reply: the tile becomes 4 when the flag is "true" and 3
	/// otherwise, and its visuals update.
	/// </summary>
	public void refreshState(string vipState) {
		if (vipState == "true") {
				getState = 4;
		} else {
				getState = 3;
		}
		setIconState ();
	}
}
