/*
 * Runs a four-tab friends screen (friends, recommendations, endurance gifts, blacklist) by sending
 * JSON requests to the server and redrawing the active tab when the matching response event
 * arrives. init wires every button to one of a few dispatchers (Commit_Click, Alert_Panel_Close,
 * Friends_Communite, on_Tab_Click, refresh_Click), each of which branches on the string passed
 * with the click. Request methods read shared fields such as NewFriendId, BlackId and the per-tab
 * page numbers, so the field must be set, usually by Tab_Alert_panel, before the request is made.
 * Php_* handlers store or append results into friendList and call setFriendList, which rebuilds
 * one C_FriendsItem per row and tracks them in controlList so the next redraw can destroy them.
 * Destroy unregisters the response events added in init.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class M_FriendsMain : ModelBase
{

	/// <summary>
	/// View holding the panels, buttons and item prefab; init assumes it is assigned before it
	/// runs.
	/// </summary>
	public V_FriendsMain Viewer;

	public C_FriendsMain Controler;

	/// <summary>
	/// Index of the active tab, 0 to 3; it selects both the friendList slot and the Viewer.Panels
	/// entry.
	/// </summary>
	int TabState;

	/// <summary>
	/// Created on construction and not read or written by any method here.
	/// </summary>
	SimpleJSON.JSONNode _Commit = new SimpleJSON.JSONClass ();

	/// <summary>
	/// One array per tab, indexed like TabState: 0 friends, 1 recommendations, 2 endurance entries,
	/// 3 blacklist.
	/// </summary>
	SimpleJSON.JSONArray[] friendList;

	/// <summary>
	/// Item controllers created by the last render, including any "more" row, so clearControlList
	/// can destroy them before the next render.
	/// </summary>
	List<C_FriendsItem> controlList;

	int UserGender;
	/// <summary>
	/// User id targeted by add, delete, blacklist, challenge, profile and message requests; set by
	/// Tab_Alert_panel.
	/// </summary>
	int NewFriendId;

	string searchName;
	/// <summary>
	/// True after a keyword search, so refresh_Click pages through search results instead of plain
	/// recommendations.
	/// </summary>
	bool isSearching;
	string FriendName;
	/// <summary>
	/// User id for removing from the blacklist, set when a blacklist row opens its alert.
	/// </summary>
	int BlackId;

	Color Man = new Color (0x01/255f, 0xd3/255f, 0xeb/255f, 0xff/255f);
	Color Women = new Color (0xDB/255f, 0x4F/255f, 0xE0/255f, 0xff/255f);
	int FriendCount;
	int PowerCount;
	int BlackCount;

	/// <summary>
	/// Page numbers start at 1; a page-1 response replaces the stored list and later pages are
	/// appended to it.
	/// </summary>
	int FriendPage =1;
	int IntroPage =1;
	int PowerPage =1;
	int BlackPage =1;
	bool IsLast;

	int PowerRemain;

	/// <summary>
	/// Set in init so the first endurance response, from the request init sends, updates only the
	/// red dot and does not redraw the friends tab.
	/// </summary>
	bool FirstIn;
	/// <summary>
	/// True when the last endurance response had no list, which stops the "more" row from being
	/// shown.
	/// </summary>
	bool PowerLast;

	int SelfId;

	/// <summary>
	/// Order must match Viewer.FriendBtn; button i sends CommunitBtn[i] to Friends_Communite.
	/// </summary>
	string[] CommunitBtn = {"LeaveWord","CheckInfo","Challenge","Delete","BlackList","Return"};

	/// <summary>
	/// Set only by getFriendInfo so that Php_18_20 reacts once, to this screen's own profile
	/// request.
	/// </summary>
	bool viewOtherSquadListen;
	
	/// <summary>
	/// Must run once after Viewer is set; it registers the handlers, then requests page 1 of
	/// friends and of endurance entries.
	/// </summary>
	public void init(){

		FirstIn = true;
		friendList = new SimpleJSON.JSONArray[4];
		controlList = new List<C_FriendsItem>();
		// Each EventData carries a tag string; the target method compares it to choose the action,
		// so tags here must match the literals in those methods.
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this,"on_CloseBtn_click", new EventData(this, null)));

		Viewer.TabBtns[0].onClick.Add(new EventDelegate(this, "on_Tab_Click", new EventData(this, null, "MyFriend")));
		Viewer.TabBtns[1].onClick.Add(new EventDelegate(this, "on_Tab_Click", new EventData(this, null, "NewFriend")));
		Viewer.TabBtns[2].onClick.Add(new EventDelegate(this, "on_Tab_Click", new EventData(this, null, "GetPower")));
		Viewer.TabBtns[3].onClick.Add(new EventDelegate(this, "on_Tab_Click", new EventData(this, null, "BlackList")));

		Viewer.RefreshRecommend.onClick.Add(new EventDelegate(this, "refresh_Click", new EventData(this, null, "RefreshRecommend")));

		Viewer.CloseAddPanel.onClick.Add(new EventDelegate(this, "Alert_Panel_Close", new EventData(this, null, "CloseAddPanel")));
		Viewer.SearchFriend.onClick.Add(new EventDelegate(this,"Commit_Click", new EventData(this, null, "SearchFriend")));
		Viewer.AddConfirm.onClick.Add(new EventDelegate(this, "Commit_Click", new EventData(this, null, "AddConfirm")));
		Viewer.AddCancle.onClick.Add(new EventDelegate(this, "Alert_Panel_Close", new EventData(this, null, "AddCancle")));

		for(int i = 0 ; i < CommunitBtn.Length; i++){
			Viewer.FriendBtn[i].onClick.Add(new EventDelegate(this, "Friends_Communite", new EventData(this, null, CommunitBtn[i])));
		}
		Viewer.FriendComClose.onClick.Add(new EventDelegate(this, "Alert_Panel_Close", new EventData(this, null, "CloseFriendCommuniPanel")));

		Viewer.LeaveWordComfirm.onClick.Add(new EventDelegate(this, "Commit_Click", new EventData(this, null, "LeaveWordComfirm")));
		Viewer.LeaveWordClose.onClick.Add(new EventDelegate(this, "Alert_Panel_Close", new EventData(this, null, "LeaveWordClose")));
		Viewer.LeaveWordCancle.onClick.Add(new EventDelegate(this, "Alert_Panel_Close", new EventData(this, null, "LeaveWordClose")));


		Viewer.DelectClose.onClick.Add(new EventDelegate(this, "Alert_Panel_Close", new EventData(this, null, "DelectClose")));
		Viewer.DelectCancle.onClick.Add(new EventDelegate(this, "Alert_Panel_Close", new EventData(this, null, "DelectClose")));
		Viewer.DelectComfirm.onClick.Add(new EventDelegate(this, "Commit_Click", new EventData(this, null, "DelectComfirm")));


		Viewer.ChallengeCancle.onClick.Add(new EventDelegate(this, "Alert_Panel_Close", new EventData(this, null, "ChallengeClose")));
		Viewer.ChallengeClose.onClick.Add(new EventDelegate(this, "Alert_Panel_Close", new EventData(this, null, "ChallengeClose")));
		Viewer.ChallengeComfirm.onClick.Add(new EventDelegate(this, "Commit_Click", new EventData(this, null, "ChallengeComfirm")));


		Viewer.BlackCancleCancle.onClick.Add(new EventDelegate(this, "Alert_Panel_Close", new EventData(this, null, "BlackAlertClose")));
		Viewer.BlackCancleClose.onClick.Add(new EventDelegate(this, "Alert_Panel_Close", new EventData(this, null, "BlackAlertClose")));
		Viewer.BlackCancleComfirm.onClick.Add(new EventDelegate(this, "Commit_Click", new EventData(this, null, "BlackCancleComfirm")));


		Viewer.GetAllPower.onClick.Add(new EventDelegate(this, "Commit_Click", new EventData(this, null, "GetAllPower")));

		Viewer.OneKeySend.onClick.Add(new EventDelegate(this, "Commit_Click", new EventData(this, null, "OneKeySend")));


		// Handlers are registered by method name; each event string must equal a public method
		// name on this class.
		EventCenter.instance().asyn_add (this, "Php_14_1");
		EventCenter.instance().asyn_add (this, "Php_14_1_error");
		EventCenter.instance().asyn_add (this, "Php_14_2");
		EventCenter.instance().asyn_add (this, "Php_14_2_error");
		EventCenter.instance().asyn_add (this, "Php_14_3");
		EventCenter.instance().asyn_add (this, "Php_14_4");
		EventCenter.instance().asyn_add (this, "Php_14_5");
		EventCenter.instance().asyn_add (this, "Php_14_6");
		EventCenter.instance().asyn_add (this, "Php_14_7");
		EventCenter.instance().asyn_add (this, "Php_14_8");
		EventCenter.instance().asyn_add (this, "Php_14_10");
		EventCenter.instance().asyn_add (this, "Php_14_12");
		EventCenter.instance().asyn_add (this, "Php_14_13");
		EventCenter.instance().asyn_add (this, "Php_14_14");
		EventCenter.instance().asyn_add (this, "Php_14_15");
		EventCenter.instance().asyn_add (this, "Php_14_16");
		EventCenter.instance().asyn_add (this, "Php_21_3");
		EventCenter.instance().asyn_add (this, "Php_18_20");

		EventCenter.instance().asyn_add (this, "on_recommend_click");

		
		// Both requests go out together; Php_14_1 draws tab 0 since TabState starts at 0, while
		// Php_14_10 skips drawing because FirstIn is still true.
		getFriend ();
		getPowerList();

	}
	public void getFriend(){
		// 好友列表
		SimpleJSON.JSONNode sent_json = new SimpleJSON.JSONClass();
		
		sent_json ["code"] = "14-1";
		sent_json ["data"] = new SimpleJSON.JSONClass ();
		sent_json["data"]["page"] = FriendPage + "";
		// Page size 10 is what the "more" row logic in setFriendList compares against.
		sent_json["data"]["pagesize"] = 10 + "";
		
		_root.NetProxyInc.send_to_socket_php (sent_json);
	}
	public void addFriend(){
		//添加好友
		SimpleJSON.JSONNode sent_json = new SimpleJSON.JSONClass();
		
		sent_json ["code"] = "14-2";
		sent_json ["data"] = new SimpleJSON.JSONClass ();
		sent_json["data"]["friend_user_id"] = NewFriendId + "";
		//如果为空用默认话
		if(Viewer.AddWords.value != string.Empty)
		{
			sent_json["data"]["content"] = Viewer.AddWords.value;
		}
		else
		{
			sent_json["data"]["content"] = _root.getLanguageByCode(10177);
		}
		
		_root.NetProxyInc.send_to_socket_php(sent_json);
		// The panel closes right away and does not wait for the server's reply.
		Viewer.AddFriendPanel.gameObject.SetActive(false);
	}
	public void delectFriend(){
		//删除好友
		SimpleJSON.JSONNode sent_json = new SimpleJSON.JSONClass();
		
		sent_json ["code"] = "14-3";
		sent_json ["data"] = new SimpleJSON.JSONClass ();
		sent_json ["data"] ["friend_user_id"] = NewFriendId + "";
		// Always sends a "true" string value under this key along with the target id.
		sent_json ["data"] ["force "] = (true).ToString ();
		
		_root.NetProxyInc.send_to_socket_php (sent_json);
	}
	public void blackEnter(){
		//好友转黑名单
		SimpleJSON.JSONNode sent_json = new SimpleJSON.JSONClass();
		
		sent_json ["code"] = "14-4";
		sent_json ["data"] = new SimpleJSON.JSONClass ();
		sent_json["data"]["friend_user_id"] = NewFriendId + "";
		// No list is refreshed here; Friends_Communite sends getFriend right after this call.
		_root.NetProxyInc.send_to_socket_php(sent_json);
	}
	public void blackRemove(){
		//黑名单转好友
		SimpleJSON.JSONNode sent_json = new SimpleJSON.JSONClass();
		
		sent_json ["code"] = "14-5";
		sent_json ["data"] = new SimpleJSON.JSONClass ();
		sent_json["data"]["friend_user_id"] = BlackId + "";
		_root.NetProxyInc.send_to_socket_php(sent_json);
	}
	public void getNewFriend(){
		//发现新好友
		SimpleJSON.JSONNode sent_json = new SimpleJSON.JSONClass();
		
		sent_json ["code"] = "14-7";
		sent_json ["data"] = new SimpleJSON.JSONClass ();
		sent_json ["data"] ["page"] = IntroPage + "";
		// Page size 4 matches the four-row cap in setFriendList case 1.
		sent_json ["data"] ["pagesize"] = 4 + "";
		// An empty keyword gives plain recommendations; searchFriend sends the same code with the
		// typed keyword.
		sent_json ["data"] ["keyword"] = "";
		
		_root.NetProxyInc.send_to_socket_php (sent_json);

	}
	public void searchFriend(){
		//发现新好友
		SimpleJSON.JSONNode sent_json = new SimpleJSON.JSONClass();
		
		sent_json ["code"] = "14-7";
		sent_json ["data"] = new SimpleJSON.JSONClass ();
		sent_json ["data"] ["keyword"] = searchName + "";
		sent_json ["data"] ["page"] = IntroPage + "";
		sent_json ["data"] ["pagesize"] = 4 + "";
		
		_root.NetProxyInc.send_to_socket_php (sent_json);

	}
	public void getBlack(){
		//黑名单
		SimpleJSON.JSONNode sent_json = new SimpleJSON.JSONClass();
		
		sent_json ["code"] = "14-8";
		sent_json ["data"] = new SimpleJSON.JSONClass ();
		sent_json ["data"] ["page"] = BlackPage + "";
		sent_json ["data"] ["pagesize"] = 10 + "";
		
		_root.NetProxyInc.send_to_socket_php (sent_json);


		
	}
	public void getPowerList(){
		//体力列表
		SimpleJSON.JSONNode sent_json = new SimpleJSON.JSONClass();
		
		sent_json ["code"] = "14-10";
		sent_json ["data"] = new SimpleJSON.JSONClass ();
		sent_json["data"]["page"] = PowerPage + "";
		sent_json["data"]["pagesize"] = 10 + "";
		
		_root.NetProxyInc.send_to_socket_php(sent_json);
	}
	public void getAllPower(){
		//领取所有体力
		SimpleJSON.JSONNode sent_json = new SimpleJSON.JSONClass();
		
		sent_json ["code"] = "14-13";
		// No parameters; data is sent as an empty string.
		sent_json ["data"] = "";
		
		_root.NetProxyInc.send_to_socket_php (sent_json);
	}
	public void getChallengeInfo(){
		//查看好友挑战信息
		SimpleJSON.JSONNode sent_json = new SimpleJSON.JSONClass();
		
		sent_json ["code"] = "14-14";
		sent_json ["data"] = new SimpleJSON.JSONClass ();
		sent_json["data"]["friend_user_id"] = NewFriendId + "";
		
		_root.NetProxyInc.send_to_socket_php (sent_json);
	}
	/// <summary>
	/// Goes through the battle proxy controller rather than the socket, with round fixed at 1 and
	/// the stored friend id, then posts checkNextNode to move the game flow on.
	/// </summary>
	public void challengeFriend(){
		//好友挑战
		SimpleJSON.JSONNode sent_json = new SimpleJSON.JSONClass();
		
		sent_json ["code"] = "14-15";
		sent_json ["round"].AsInt = 1;
		sent_json ["friend_user_id"] = NewFriendId + "";
		_root.MVCManagerInc.send ("C_BattleProxy", "get_data", sent_json);

		EventCenter.instance().asyn_send(this, "checkNextNode",null);
	}
	public void oneKeySend(){
		// 一键赠送
		SimpleJSON.JSONNode sent_json = new SimpleJSON.JSONClass();
		
		sent_json ["code"] = "14-16";
		sent_json ["data"] = "";
		
		_root.NetProxyInc.send_to_socket_php(sent_json);
	}
	public void getFriendInfo(){
		//好友资料
		viewOtherSquadListen = true;
		SimpleJSON.JSONNode sent_json = new SimpleJSON.JSONClass();
		
		sent_json ["code"] = "18-20";
		sent_json ["data"] = new SimpleJSON.JSONClass ();
		sent_json["data"]["user_id"] = NewFriendId + "";
		
		_root.NetProxyInc.send_to_socket_php(sent_json);
	
	}
	public void leaveWords(){
		//留言
		if((Viewer.LeaveWordText.value == null )||(Viewer.LeaveWordText.value == string.Empty))
		{
			
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10178));
			return;
		}
		SimpleJSON.JSONNode sent_json = new SimpleJSON.JSONClass();
		
		sent_json ["code"] = "21-3";
		sent_json ["data"] = new SimpleJSON.JSONClass ();
		sent_json [ "data" ] [ "user_id" ] = NewFriendId + "";
		sent_json ["data"] ["title"] = _root.getLanguageByCode(10179);
		sent_json ["data"] ["content"] = Viewer.LeaveWordText.value + "";
		// SelfId is the user_id of the last row read during the most recent friends render.
		sent_json ["data"] ["mail_id"] = SelfId + "";
		
		_root.NetProxyInc.send_to_socket_php(sent_json);
	}
	/// <summary>
	/// Page 1 replaces friendList[0] and later pages are appended, so after pages 1 and 2 of size
	/// 10 it holds up to 20 rows; friendnums is kept as the server total for the "more" check.
	/// </summary>
	public void Php_14_1 (EventData e)
	{
		SimpleJSON.JSONNode PhpBack = (e.Data as SimpleJSON.JSONNode) ["content"];

		if(FriendPage == 1)
		{
			friendList[0] =PhpBack ["friendlist"] as SimpleJSON.JSONArray;
		}
		else
		{
			SimpleJSON.JSONArray Temp = PhpBack ["friendlist"] as SimpleJSON.JSONArray;
			for(int i =0; i< Temp.Count; i++)
			{
				friendList[0].Add(Temp[i]);
			}
		}
		FriendCount = PhpBack ["friendnums"].AsInt;
		// Redraws the current tab, which may not be tab 0 if the user switched tabs before the
		// reply came back.
		setFriendList (TabState); 
	}
	public void Php_14_2 (EventData e)
	{
		SceneConfig.instance().show_systemTips( _root.getLanguageByCode(10180));
		// After a successful add, recommendations are requested again for the current IntroPage
		// with no keyword.
		getNewFriend ();
	}

	public void Php_14_3 (EventData e)
	{
		SceneConfig.instance().show_systemTips( _root.getLanguageByCode(10181));
		// Reloads from page 1 so the deleted friend drops out of the list.
		FriendPage = 1;
		getFriend ();
	}
	public void Php_14_4 (EventData e)
	{
		SceneConfig.instance().show_systemTips( _root.getLanguageByCode(10182));
	}
	public void Php_14_5 (EventData e)
	{
		SceneConfig.instance().show_systemTips( _root.getLanguageByCode(10183));
		// Uses the current BlackPage, so only that page is fetched; a page above 1 is appended to
		// the existing list.
		getBlack ();
	}

	
	public void Php_14_7 (EventData e)
	{

		SimpleJSON.JSONNode PhpBack = (e.Data as SimpleJSON.JSONNode) ["content"];

		// An empty result shows a tip and keeps the previous recommendations on screen.
		if(PhpBack ["recommendlist"].Count == 0)
		{
			SceneConfig.instance().show_systemTips( _root.getLanguageByCode(10184));
			return;
		}

		// Recommendations are always replaced, never appended; paging moves through batches of
		// four.
		friendList [1] = PhpBack ["recommendlist"] as SimpleJSON.JSONArray;

		setFriendList (TabState); 
	}
	/// <summary>
	/// Same replace-or-append rule as Php_14_1, using BlackPage and blacknums.
	/// </summary>
	public void Php_14_8 (EventData e)
	{
		
		SimpleJSON.JSONNode PhpBack = (e.Data as SimpleJSON.JSONNode) ["content"];
		if(BlackPage == 1)
		{
			friendList[3] =PhpBack ["blacklist"] as SimpleJSON.JSONArray;
		}
		else
		{
			SimpleJSON.JSONArray Temp = PhpBack ["blacklist"] as SimpleJSON.JSONArray;
			for(int i =0; i< Temp.Count; i++)
			{
				friendList[3].Add(Temp[i]);
			}
		}
		BlackCount = PhpBack ["blacknums"].AsInt;
		setFriendList (TabState); 
	}

	public void Php_14_10 (EventData e)
	{
		

		SimpleJSON.JSONNode PhpBack = (e.Data as SimpleJSON.JSONNode) ["content"];
		// A reply without endurancelist marks the list as finished for the "more" row check.
		if(PhpBack["endurancelist"] == null)
		{
			PowerLast = true;
		}
		else
		{
			PowerLast = false;
		}
		if(PowerPage == 1)
		{
			// Page 1 falls back to an empty array, so friendList[2] is never null after the first
			// reply.
			friendList[2] =(PhpBack ["endurancelist"] as SimpleJSON.JSONArray) ?? new SimpleJSON.JSONArray ();
		}
		else
		{
			SimpleJSON.JSONArray Temp = PhpBack ["endurancelist"] as SimpleJSON.JSONArray;
			for(int i =0; Temp != null && i< Temp.Count; i++)
			{
				friendList[2].Add(Temp[i]);
			}
		}

		// Counts the entries loaded so far across all pages, not a server total; the red dot shows
		// this number.
		PowerCount =  friendList[2].Count;

		PowerRemain =PhpBack ["remainnums"].AsInt;

		if (PowerCount > 0) {
			Viewer.RedPot.gameObject.SetActive(true);
			Viewer.RedPotNum.text = PowerCount + "";
		}
		else
		{
			Viewer.RedPot.gameObject.SetActive(false);
		}
		

		// Only the first reply after init skips drawing; later replies redraw whatever tab is
		// active.
		if (FirstIn) {
			FirstIn = false;
		}
		else
		{
			setFriendList (TabState); 

		}

	}
	/// <summary>
	/// Reply to a single claim: refreshes the purse, lowers the remaining claim count by one and
	/// reloads endurance from page 1.
	/// </summary>
	public void Php_14_12 (EventData e)
	{
		SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10185));

		SimpleJSON.JSONNode purseResponse = (e.Data as SimpleJSON.JSONNode)["content"]["purse"];

		_root.RefreshPurse(purseResponse);

		PowerPage =1;
		PowerRemain--;
		Viewer.GetPowerRemain.text = "" +PowerRemain;
		getPowerList ();
	}
	public void Php_14_13 (EventData e)
	{
		// The amount claimed is read from rewards.resource.increment.endurance and shown in a
		// formatted tip.
		SimpleJSON.JSONNode _increment = (e.Data as SimpleJSON.JSONNode) ["content"] ["rewards"]["resource"]["increment"];
		
		int s = _increment ["endurance"].AsInt;
		//打印出领取体力的数量
		SceneConfig.instance ().show_systemTips (string.Format (_root.getLanguageByCode (10617), s));
		
		
		SimpleJSON.JSONNode purseResponse = (e.Data as SimpleJSON.JSONNode)["content"]["purse"];
		
		_root.RefreshPurse(purseResponse);

		PowerPage =1;
		// Remaining count drops by the amount claimed; for example 20 remaining and 5 claimed
		// leaves 15, and then page 1 is reloaded.
		PowerRemain -= s;
		Viewer.GetPowerRemain.text = "" +PowerRemain;
		getPowerList ();
	}

	public void Php_14_14 (EventData e)
	{
		
		SimpleJSON.JSONNode PhpBack = (e.Data as SimpleJSON.JSONNode) ["content"];
		// Both remaining counts are written as raw strings, and the formatted line gets the
		// maximum and used per-person counts in that order.
		Viewer.FriendRemain.text = PhpBack["remainchallengednums"];
		Viewer.UserRemain.text = PhpBack["remainchallengenums"];

		Viewer.CanChallenge.text = string.Format (_root.getLanguageByCode (10618), 
		                                         PhpBack ["maxpersonchallengenums"].AsInt, 
		                                         PhpBack ["personchallengenums"].AsInt);

		// The challenge confirm panel opens only once this data has arrived.
		Viewer.FriendChallenge.gameObject.SetActive (true);
	}
	
	public void Php_14_15 (EventData e)
	{
		fight_result(e);
			
	}
	public void Php_14_16 (EventData e)
	{
		int backCode = (e.Data as SimpleJSON.JSONNode)["code"].AsInt;
		
		// On success every rendered item is told to update for the bulk gift; a non-zero code
		// shows nothing.
		if(backCode == 0)
		{

			for(int i = 0; i < controlList.Count; i++)
			{
				controlList[i].Modeler.oneKeySend();
			}
			
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(11035));
		}
	}
	public void Php_21_3 (EventData e)
	{
		SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10186));
	}

	public void Php_18_20 (EventData e)
	{
		// Ignores any 18-20 reply this screen did not ask for, and clears the flag so a second
		// reply is ignored too.
		if (!viewOtherSquadListen) return;
		viewOtherSquadListen = false;
		C_Squad squad = new C_Squad ();
		squad.BuildViewOtherSquad ();
		squad.ViewOtherModeler.initData (e.Data as SimpleJSON.JSONNode);		
	}
	
	public void Php_14_1_error (EventData e)
	{
	}
	
	public void Php_14_2_error (EventData e)
	{
	}
	/// <summary>
	/// Caller passes a node whose Tab value picks the alert: Recommend opens the add panel, Friends
	/// opens the actions panel, and Black opens the unblacklist alert; each branch stores the
	/// target id.
	/// </summary>
	public void Tab_Alert_panel(SimpleJSON.JSONNode Info)
	{
		string state = (string)Info ["Tab"];
		if(state == "Recommend")
		{
			Viewer.AddWords.value = string.Empty;
			Viewer.AddFriendPanel.gameObject.SetActive(true);
			NewFriendId = Info["UserId"].AsInt;
			UserGender = Info["UserGender"].AsInt;
		}

		if(state == "Friends")
		{
			// Closes the message, delete and challenge panels left open from a previous friend
			// before showing this one.
			close_alert_tip();
			UserGender = Info["UserGender"].AsInt;
			// Gender 0 colors the name with tag 01D3EB and any other value with DB4FE0; Delete in
			// Friends_Communite repeats the same rule.
			if(UserGender == 0)
			{
				Viewer.FriendComName.text ="[ffffff] " + _root.getLanguageByCode(11032) + " [01D3EB]" + (string)Info ["UserName"] + " [ffffff]" +_root.getLanguageByCode(11033);

			}
			else
			{
				Viewer.FriendComName.text ="[ffffff] " + _root.getLanguageByCode(11032) + " [DB4FE0]" + (string)Info ["UserName"] + " [ffffff]" +_root.getLanguageByCode(11033);
			}
			
			Viewer.FriendCom.gameObject.SetActive(true);
			// Stored for the delete confirm text, which is built later in Friends_Communite.
			FriendName = (string)Info ["UserName"] + string.Empty;
			NewFriendId = Info["UserId"].AsInt;
		}
		
		if(state == "Black")
		{
			Viewer.BlackAlert.gameObject.gameObject.SetActive(true);
			BlackId = Info["UserId"].AsInt;
		}
		
	}
	public void Alert_Panel_Close(EventData e)
	{
		// Appending string.Empty turns the tag into a string and a null tag into an empty string,
		// so the comparisons cannot throw.
		if(e.Data + string.Empty == "CloseAddPanel"){
			Viewer.AddFriendPanel.gameObject.SetActive(false);
		}
		if(e.Data + string.Empty == "AddCancle"){
			Viewer.AddFriendPanel.gameObject.SetActive(false);
		}
		if(e.Data + string.Empty == "CloseFriendCommuniPanel"){
			Viewer.FriendCom.gameObject.SetActive(false);
		}
		if(e.Data + string.Empty == "LeaveWordClose"){
			Viewer.LeaveWord.gameObject.SetActive(false);
		}
		if(e.Data + string.Empty == "DelectClose"){
			Viewer.DelectFriend.gameObject.SetActive(false);
		}
		if(e.Data + string.Empty == "ChallengeClose"){
			Viewer.FriendChallenge.gameObject.SetActive(false);
		}
		if(e.Data + string.Empty == "BlackAlertClose"){
			Viewer.BlackAlert.gameObject.SetActive(false);
		}
	}
	public void Commit_Click(EventData e)
	{
		// Only a search resets paging to 1 and turns on search mode, so refresh_Click keeps the
		// keyword.
		if(e.Data + string.Empty == "SearchFriend" && Viewer.SearchName.value != null)
		{
			searchName = Viewer.SearchName.value;
			IntroPage = 1;
			searchFriend();
			isSearching = true;
		}
		if(e.Data + string.Empty == "AddConfirm"){
			addFriend();
		}

		if(e.Data + string.Empty == "DelectComfirm"){
			Viewer.DelectFriend.gameObject.SetActive(false);
			delectFriend();
		}

		if(e.Data + string.Empty == "ChallengeComfirm"){
			challengeFriend();
			Viewer.FriendChallenge.gameObject.SetActive(false);
		}
		// Removes BlackId from the blacklist and then requests friends; both requests are sent
		// back to back without waiting for a reply.
		if(e.Data + string.Empty == "BlackCancleComfirm"){
			Viewer.BlackAlert.gameObject.SetActive(false);
			blackRemove();
			getFriend();
		}
		if(e.Data + string.Empty == "GetAllPower"){
			getAllPower();
		}

		if(e.Data + string.Empty == "LeaveWordComfirm"){
			leaveWords();
			Viewer.LeaveWord.gameObject.SetActive(false);
		}
		if(e.Data + string.Empty == "OneKeySend"){
			oneKeySend();
		}
	}
	/// <summary>
	/// Handles the buttons on the friend actions panel for the friend stored by Tab_Alert_panel;
	/// only Challenge and LeaveWord leave that panel open.
	/// </summary>
	public void Friends_Communite(EventData e){
		if(e.Data + string.Empty == "Return"){
			Viewer.FriendCom.gameObject.SetActive(false);
		}
		if(e.Data + string.Empty == "BlackList"){
			Viewer.FriendCom.gameObject.SetActive(false);
			// Moves NewFriendId to the blacklist and then reloads friends at the current
			// FriendPage.
			blackEnter();
			getFriend();
		}
		// Only builds and shows the confirm text; the delete request is sent by DelectComfirm in
		// Commit_Click.
		if(e.Data + string.Empty == "Delete"){
			if(UserGender == 0)
			{
				Viewer.DelectNam.text = "[ffffff]" + string.Format(_root.getLanguageByCode(11034),(" [01D3EB]"+ FriendName + " [ffffff]?"));
			}
			else
			{

				Viewer.DelectNam.text = "[ffffff]" +string.Format(_root.getLanguageByCode(11034),(" [DB4FE0]"+ FriendName + " [ffffff]?"));
			}
			Viewer.DelectFriend.gameObject.SetActive(true);
		}
		// Fetches challenge counts first; Php_14_14 opens the challenge panel.
		if(e.Data + string.Empty == "Challenge"){
			getChallengeInfo();
		}
		if(e.Data + string.Empty == "CheckInfo"){
			Viewer.FriendCom.gameObject.SetActive(false);
			getFriendInfo();
		}
		if(e.Data + string.Empty == "LeaveWord"){
			Viewer.LeaveWord.gameObject.SetActive(true);
		}

	}

	/// <summary>
	/// Rebuilds the item rows for one tab from friendList; states other than 0 to 2 read slot 3.
	/// </summary>
	public void setFriendList(int state)
	{

		SimpleJSON.JSONArray currentList ;

		switch (state) {
			
		case 0:
			
			currentList = friendList[0];
			
			break;
		case 1:
			currentList = friendList[1];
			break;
		case 2:
			currentList = friendList[2];
			break;
		default :
			currentList = friendList[3];
			break;
		}

		int ListCount = currentList.Count;

		

		switch (state) {
			
			
		case 0:
			
			// Old items are destroyed first so rows from another tab or an earlier page do not
			// stay on screen.
			clearControlList ();
			HideEmpty();
			int Fc = 0;
			SimpleJSON.JSONNode Finfo;
			Transform Add;
			Transform parent;
			C_FriendsItem control;
			for(int i = 0; i < ListCount; i++)
			{
				Finfo = currentList[i]["frienduserinfo"];
				SelfId = currentList[i]["user_id"].AsInt;

				// Only rows whose status is "friend" get an item, and Fc counts only those, so row
				// slots have no gaps.
				if((string)currentList[i]["status"] + string.Empty == "friend")
				{
					
					Add = Instantiate (Viewer.FriendItem) as Transform;
					parent = Viewer.FriendPanel;
					Add.parent = parent;
					// Rows are 115 apart starting at 245: index 0 sits at 245, index 1 at 130,
					// index 3 at -100.
					Add.localPosition = new Vector3 (0, 245 - 115 * Fc, 0);
					Add.localScale = Vector3.one;
					control = new C_FriendsItem ();
					control.Build (Add.gameObject, transform); 
					control.Modeler.SetUserInfo(Finfo, Fc,state);

					// isendurance "1" gives sendState(false) and "0" gives sendState(true); any
					// other value leaves the item's default.
					if((string)currentList[i]["isendurance"] + string.Empty == "1")
					{
						control.Modeler.sendState(false);
					}
					if((string)currentList[i]["isendurance"] + string.Empty == "0")
					{
						control.Modeler.sendState(true);
					}

					controlList.Add(control);

					Fc++;

				
				}
				
			}

			// Compares the server total with every loaded row; for example a total of 23 after one
			// page of 10 adds a "more" row at slot Fc.
			if(FriendCount > friendList[0].Count)
			{
				more_friend_btn(Fc , "Friend");
			}
			Viewer.FriendNum.text = FriendCount + "/100";

			UIScrollView add00 = Viewer.FriendPanel.GetComponent<UIScrollView>();
				add00.ResetPosition();

			Viewer.FriendEmpty.SetActive(true);
			break;
		case 1:
			
			clearControlList ();
			
			// At most four recommendation rows are drawn, matching the page size sent in
			// getNewFriend.
			for(int i =0 ; i < 4 && i < ListCount;i++)
			{
				Finfo = currentList[i]["userinfo"];
				Add = Instantiate (Viewer.FriendItem) as Transform;
				parent = Viewer.NewFriendPanel;
				Add.parent = parent;
				Add.localPosition = new Vector3 (0, 245 - 115 * i, 0);
				Add.localScale = Vector3.one;
				control = new C_FriendsItem ();
				control.Build (Add.gameObject, transform); 
				control.Modeler.SetUserInfo(Finfo, i,state);
				controlList.Add(control);
			}
			
			break;
		case 2:
			
			clearControlList ();
			HideEmpty();
			int Pc = 0;
			for(int i = 0; i < ListCount; i ++)
			{
				Finfo = currentList[i]["frienduserinfo"];

				// Copies the entry id and its elapsed seconds into the user info so the item gets
				// them as "id" and "passTime".
				Finfo["id"] = currentList[i]["id"];
				Finfo["passTime"] = currentList[i]["passseconds"];
				Add = Instantiate (Viewer.FriendItem) as Transform;
				parent = Viewer.PowerScroll;
				Add.parent = parent;
				Add.localPosition = new Vector3 (0, 245 - 115 * Pc, 0);
				Add.localScale = Vector3.one;
				control = new C_FriendsItem ();
				control.Build (Add.gameObject, transform); 
				control.Modeler.SetUserInfo(Finfo, Pc, state);
				controlList.Add(control);
				Pc++;
			}
			// A "more" row is added only when at least 10 entries are loaded and the last reply
			// still had a list.
			if(PowerCount >= 10 && !PowerLast)
			{
					more_friend_btn(Pc , "Power");
			}
			Viewer.GetPowerRemain.text = PowerRemain + "";
			UIScrollView add2 = Viewer.PowerScroll.GetComponent<UIScrollView>();
			add2.ResetPosition();
			Viewer.PowerEmpty.SetActive(true);
			break;
		case 3:
			int Bc = 0;
			clearControlList ();		
			HideEmpty();
			for(int i = 0; i < ListCount; i ++)
			{
				Finfo = currentList[i]["frienduserinfo"];
				// Only rows with status "blacklist" are drawn and Bc counts them, in the same way
				// as tab 0.
				if((string)currentList[i]["status"] + string.Empty == "blacklist")
				{
					
					Add = Instantiate (Viewer.FriendItem) as Transform;
					parent = Viewer.BlackPanel;
					Add.parent = parent;
					Add.localPosition = new Vector3 (0, 245 - 115 * Bc, 0);
					Add.localScale = Vector3.one;
					control = new C_FriendsItem ();
					control.Build (Add.gameObject, transform); 
					control.Modeler.SetUserInfo(Finfo, Bc,state);
					controlList.Add(control);
					
					Bc++;
					
					
				}
			}
			if(BlackCount > friendList[3].Count)
			{
				more_friend_btn(Bc , "Black");
			}
			Viewer.BlackNum.text = BlackCount + "/100";
			UIScrollView add3 = Viewer.BlackPanel.GetComponent<UIScrollView>();
			add3.ResetPosition();
		Viewer.BlackEmpty.SetActive(true);
			break;
		}
	}
	public void refresh_Click(EventData e)
	{
		if(e.Data + string.Empty == "RefreshRecommend"){
			// Moves to the next batch of four; in search mode the same keyword is kept.
			IntroPage ++;
			if(isSearching)
			{
				searchFriend();
			}
			else
			{
				getNewFriend();
			}
		}
		
	}

	/// <summary>
	/// Destroys every item from the last render and empties the list so the next render starts
	/// clean.
	/// </summary>
	void clearControlList()
	{
		int ListLenth = controlList.Count;
		
		for (int i =0; i < ListLenth; i++) {
			
			C_FriendsItem control = controlList[i];
			
			control.Destroy();
		}
		
		controlList.Clear ();
	}
	
	public void on_CloseBtn_click (EventData e)
	{
		// Resets to the friends tab before handing control to the Home screen configuration.
		TabState = 0;
		_root.MVCManagerInc.add_control_json (_root.MVCConfig ["Home"]);
	}
	public void on_Tab_Click(EventData e)
	{
		// Clicking the tab that is already active does nothing; otherwise the old tab is hidden
		// and the new one is reloaded from page 1.
		if (e.Data + string.Empty == "MyFriend" && TabState!= 0) 
		{
			// Must run before TabState changes, since it uses the old index to hide that panel and
			// give its tab "bt_007".
			tab_Sprite_change(TabState);
			Viewer.Panels[0].gameObject.SetActive(true);
			FriendPage = 1;
			getFriend();
			Viewer.TabSprite[0].spriteName = "bt_006";
			TabState = 0;
		}
		
		if (e.Data + string.Empty == "NewFriend" && TabState != 1) 
		{
			// Entering the recommendations tab clears search mode and the search box, so paging
			// starts again at plain recommendations.
			isSearching = false;
			tab_Sprite_change(TabState);
			Viewer.Panels[1].gameObject.SetActive(true);
			IsLast = false;
			Viewer.SearchName.value = string.Empty;

			IntroPage = 1;
			getNewFriend();
			Viewer.TabSprite[1].spriteName = "bt_006";
			TabState = 1;
		}
		
		if (e.Data + string.Empty == "GetPower"  && TabState != 2) 
		{
			tab_Sprite_change(TabState);
			Viewer.Panels[2].gameObject.SetActive(true);
			PowerPage = 1;
			getPowerList();
			Viewer.TabSprite[2].spriteName = "bt_006";
			TabState = 2;
		}
		
		if (e.Data + string.Empty == "BlackList"  && TabState != 3) 
		{
			tab_Sprite_change(TabState);
			Viewer.Panels[3].gameObject.SetActive(true);
			BlackPage = 1;
			getBlack();
			Viewer.TabSprite[3].spriteName = "bt_006";
			TabState = 3;
		}
	}
	public void fight_result(EventData e){
	}
	/// <summary>
	/// Hides the panel of the tab being left and gives its button the "bt_007" sprite; the newly
	/// chosen tab gets "bt_006" in on_Tab_Click.
	/// </summary>
	public void tab_Sprite_change(int LastTab)
	{
		Viewer.Panels[LastTab].gameObject.SetActive(false);
		Viewer.TabSprite[LastTab].spriteName = "bt_007";
	}

	public void close_alert_tip(){
		Viewer.LeaveWord.gameObject.SetActive(false);
		Viewer.DelectFriend.gameObject.SetActive(false);
		Viewer.FriendChallenge.gameObject.SetActive(false);
	}
	/// <summary>
	/// Adds an extra item in the next free row slot of the matching list and switches it to its
	/// "more" state; any type besides Friend or Power goes to the blacklist panel.
	/// </summary>
	public void more_friend_btn(int index , string type){
		Transform Add = Instantiate (Viewer.FriendItem) as Transform;
		Transform parent;
		if(type == "Friend")
		{
			parent = Viewer.FriendPanel;
		}
		else if(type == "Power")
		{
			parent = Viewer.PowerScroll;
		}
		else
		{
			parent = Viewer.BlackPanel;
		}
		Add.parent = parent;
		Add.localPosition = new Vector3 (0, 245 - 115 * index, 0);
		Add.localScale = Vector3.one;
		C_FriendsItem control = new C_FriendsItem ();
		control.Build (Add.gameObject, transform); 
		// Tracked in controlList so the next render destroys it along with the other rows.
		controlList.Add(control);
		control.Modeler.setMore(index);
	}
	/// <summary>
	/// Loads the next page for the active tab; the reply appends rows because the page is no longer
	/// 1. The recommendations tab pages through refresh_Click instead.
	/// </summary>
	public void More_Friend(){
		switch (TabState) {
			
		case 0:
			
			FriendPage ++;
			getFriend();
			break;
		case 1:
			break;
		case 2:
			PowerPage ++;
			getPowerList();
			break;
		case 3:
			BlackPage ++;
			getBlack();
			break;
		}
	
	}
	public ArrayList ArrayRange(ArrayList RangeList){

		ArrayList NewList = new ArrayList();

		ArrayList Badlist = new ArrayList();

		for(int i = 0; i< RangeList.Count;i++)
		{

		}
		return RangeList;
	}
	/// <summary>
	/// Hides all three empty-state objects; the render cases for tabs 0, 2 and 3 call it before
	/// drawing.
	/// </summary>
	public void HideEmpty(){
		Viewer.FriendEmpty.SetActive(false);
		Viewer.PowerEmpty.SetActive(false);
		Viewer.BlackEmpty.SetActive(false);
	}
	/// <summary>
	/// Must run when the screen closes so that later server replies do not reach this object's
	/// handlers.
	/// </summary>
	public void Destroy()
	{
		EventCenter.instance ().remove (this, "Php_14_1");
		EventCenter.instance ().remove (this, "Php_14_1_error");
		EventCenter.instance ().remove (this, "Php_14_2");
		EventCenter.instance ().remove (this, "Php_14_2_error");
		EventCenter.instance ().remove (this, "Php_14_3");
		EventCenter.instance ().remove (this, "Php_14_4");
		EventCenter.instance ().remove (this, "Php_14_5");
		EventCenter.instance ().remove (this, "Php_14_6");
		EventCenter.instance ().remove (this, "Php_14_7");
		EventCenter.instance ().remove (this, "Php_14_8");
		EventCenter.instance ().remove (this, "Php_14_10");
		EventCenter.instance ().remove (this, "Php_14_12");
		EventCenter.instance ().remove (this, "Php_14_13");
		EventCenter.instance ().remove (this, "Php_14_14");
		EventCenter.instance ().remove (this, "Php_14_15");
		EventCenter.instance ().remove (this, "Php_14_16");
		EventCenter.instance ().remove (this, "Php_21_3");
		EventCenter.instance ().remove (this, "Php_18_20");
		


	}

}
