/*
 * Runs the monthly sign-in panel. init registers "Php_38_3", sends a 38-3 request with empty data
 * and wires the panel buttons. A reply with tag "2" shows the reward window and refreshes the
 * claimed tile; any other reply builds one tile per day. Tiles call back showInstructionPanel or
 * showRewardTips, which store getState, and the confirm button then acts on it in getOrConfirm.
 * For state "2" that means sending a claim whose reply returns through the same handler.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;

public class M_MonthSign : ModelBase {
	public V_MonthSign Viewer;
	public C_MonthSign Controler;

	/// <summary>
	/// The day the tiles treat as today; it is also the day sent in a claim and the 1-based index
	/// into itemList after a claim reply.
	/// </summary>
	private int currentDay;
	private string getState;//是否可以点击领取
	private string isCanGet; //是否可以领取
	/// <summary>
	/// The panel-wide vipstate string, passed to every tile at build time and to refreshState after
	/// a claim.
	/// </summary>
	private string vipState;
	/// <summary>
	/// Tile controllers in day order, so day d sits at index d-1.
	/// </summary>
	ArrayList itemList = new ArrayList();

	// Use this for initialization
	public void init () {

		EventCenter.instance().asyn_add(this,"Php_38_3");

		sendPhp ();
		Viewer.CloseInsPanelBtn.onClick.Add(new EventDelegate(this,"closeInsPanel",new EventData(this,null)));
		Viewer.ConfirmBtn.onClick.Add(new EventDelegate(this,"getOrConfirm",new EventData(this,null)));
		Viewer.RewardCloseBtn.onClick.Add(new EventDelegate(this,"closeRewardPanel",new EventData(this,null)));
		Viewer.RewardConfirmBtn.onClick.Add(new EventDelegate(this,"closeRewardPanel",new EventData(this,null)));
	}
	
	public void Destroy()
	{
		EventCenter.instance().remove(this,"Php_38_3");
	}

	private void closeInsPanel() {
		Viewer.InstructionPanel.SetActive(false);
	}

	private void Php_38_3(EventData e)
	{
		JSONNode _jsonData = new JSONClass();
		JSONArray _jsonArray = new JSONArray();
		_jsonData = e.Data as JSONNode;
		_jsonArray = _jsonData["content"]["signinrewards"].AsArray;
		isCanGet=_jsonData["content"]["state"];
		// int.Parse throws if signin is missing or not numeric.
		currentDay = int.Parse(_jsonData["content"]["signin"]);
		// When state is "true" the next day is current: signin "5" gives 6, otherwise 5.
		currentDay = isCanGet=="true"?currentDay+1:currentDay;
		Viewer.SigninDay.text = _jsonData["content"]["signin"];
		Viewer.Month.text = _jsonData["content"]["month"];
		vipState=_jsonData["content"]["vipstate"];
		JSONNode _rewardsNow = _jsonData["content"]["rewards"];

		string _tag = _jsonData["content"]["tag"];

		// Tag "2" answers a claim. Only the claimed tile is updated, not the whole grid, so
		// itemList must already have been filled by an earlier reply.
		if (_tag == "2") {
			//补签后的奖励信息
			JSONNode _reward = _jsonData["content"]["rewards"];
			RewardData _rewardData = new RewardData();
			_rewardData.init(_root,_reward);
			
			Transform _rewardObj = Instantiate(Viewer.RewardMC) as Transform;
			_rewardObj.parent = Viewer.transform;
			_rewardObj.localPosition = Vector3.zero;
			_rewardObj.localScale = Vector3.one;
			
			C_RewardWindow _rewardController = new C_RewardWindow();
			_root.MVCManagerInc.add_control("C_RewardWindow",_rewardController);
			_rewardController.Build(_rewardObj.gameObject,transform);
			_rewardController.Modeler.setInfo(_rewardData);

			// currentDay is 1-based, so day 6 is itemList[5].
			C_MonthSignItem item = itemList [currentDay - 1] as C_MonthSignItem;
			_root.MVCManagerInc.add_control( "C_MonthSignItem",item );
			item.Modeler.refreshState(vipState);

		} else {
			setItemList (_jsonArray);
		}
	}

	private void sendPhp()
	{
		JSONNode _jsonNode = new JSONClass();
		_jsonNode["code"] = "38-3";
		_jsonNode["data"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php (_jsonNode);
	}

	/// <summary>
	/// Each controller is registered before Build. The grid is repositioned and the scroll view
	/// reset once, after all tiles exist.
	/// </summary>
	private void setItemList(JSONArray _jsonArray)
	{
		for(int i=0;i<_jsonArray.Count;i++)
		{
			Transform item = Instantiate(Viewer.item) as Transform;
			item.parent = Viewer.ItemGrid.transform;
			item.localScale = Vector3.one;
			
			C_MonthSignItem tempControler = new C_MonthSignItem();
			_root.MVCManagerInc.add_control( "C_MonthSignItem",tempControler );
			
			tempControler.Build(item.gameObject,transform);
			string _rewardsInfo = (string)_jsonArray[i]["rewards"];
			// Field 1 is the id and field 2 the count, e.g. "a|7|100" gives id "7" and count 100;
			// fewer than three fields throws.
			string[] rewardInfo = _rewardsInfo.Split(new char[1]{'|'});
			string _id = rewardInfo[1];

			int _num;
			int _vip;
			int _day;
			int _double;

			string _vipState;
			_vipState = _jsonArray[i]["state"];

			_num = int.Parse(rewardInfo[2]);
			// The entry's double value is passed as the tile's VIP level, and 0 hides its VIP
			// badge.
			_double = int.Parse(_jsonArray[i]["double"]);
			_vip = _double;
			// Days are numbered from 1 in array order.
			_day = i+1;

			tempControler.Modeler.init(_id,_num,_vip,_vipState,_day,currentDay,isCanGet,vipState); 
			
			itemList.Add(tempControler);
		}

		Viewer.ItemGrid.Reposition();
		Viewer.ItemScrollView.ResetPosition();
	}

	/// <summary>
	/// Filled from the JSON a tile builds in on_click; the stored getState decides the confirm
	/// label here and the action in getOrConfirm.
	/// </summary>
	public void showInstructionPanel(JSONNode _jsonData)
	{
		Viewer.IconBorder.spriteName = (string)_jsonData["iconBorder"];
		
		Viewer.InstructionPanel.SetActive(true);
		string Name = (string)_jsonData["name"];
		string Num = (string)_jsonData["num"];
		string Ins = (string)_jsonData["instruction"];
		string Day = (string)_jsonData["day"];
		string vip = (string)_jsonData["vip"];
		int color = _jsonData["color"].AsInt;
		getState = (string)_jsonData["getState"];
		string atlas = (string)_jsonData["atlas"];
		if (atlas == "0") {

			Viewer.Icon.atlas = Viewer.Atlas[0];
			//图标
		} else {
			Viewer.Icon.atlas = Viewer.Atlas[1];
		}
		Viewer.Icon.spriteName = (string)_jsonData["icon"];

		if (vip == "0") {
			Viewer.InsVip.gameObject.SetActive(false);
		} else {
			Viewer.InsVip.gameObject.SetActive(true);
			Viewer.InsVip.text = "[ff0000]("+_root.getLanguageByCode(10326)+" [00ff00]VIP "+vip+" [ff0000]"+_root.getLanguageByCode(10327)+"[00ff00] "+_root.getLanguageByCode(10328)+" [ff0000]"+_root.getLanguageByCode(10329)+")";
		}
		Viewer.InsName.text = ColorBgUtil.getNameColorBgIndex(color)+Name;
		Viewer.InsNum.text = _root.getLanguageByCode(10330)+Num;
		Viewer.InsText.text = Ins;
		Viewer.InsDay.text = Day;

		// States "5" and "4" have their own texts; every other state, such as the claimable "2",
		// gets a third.
		if (getState=="5") {
			Viewer.ConfirmBtnText.text = _root.getLanguageByCode(10331);
		}else if(getState=="4") {
			Viewer.ConfirmBtnText.text = _root.getLanguageByCode(10623);
		}else{
			Viewer.ConfirmBtnText.text = _root.getLanguageByCode(10332);
		}
	}

	/// <summary>
	/// State "2" sends a claim for currentDay, answered with tag "2". State "4" opens the recharge
	/// window, unless the recharge module is off, in which case a tip is shown and the panel stays
	/// open. Every other path closes the panel.
	/// </summary>
	private void getOrConfirm() {
		if (getState=="2") {
			JSONNode _jsonNode = new JSONClass();
			_jsonNode["code"] = "38-3";
			_jsonNode["data"]["day"] = currentDay+string.Empty;
			_root.NetProxyInc.send_to_socket_php (_jsonNode);
		}
		if (getState=="4") {
			if( !_root.Modules["recharge"].AsBool )
			{
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
				return;
			}
			C_Recharge vipWindow = new C_Recharge();
			_root.MVCManagerInc.add_control("C_Recharge", vipWindow);
		}
		Viewer.InstructionPanel.SetActive(false);
	}

	private void closeRewardPanel()
	{
		Viewer.GetRewardPanel.SetActive(false);
	}

	private void closeRewardTips() {
		Viewer.RewardTips.SetActive(false);
	}

	/// <summary>
	/// Delegates to showInstructionPanel, which reads getState from the same node.
	/// </summary>
	public void showRewardTips(JSONNode _jsonData) {
		getState = (string)_jsonData["getState"];
		showInstructionPanel(_jsonData);
	}
}
