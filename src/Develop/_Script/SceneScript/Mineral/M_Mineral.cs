/*
 * Runs a two-tab screen of flying items: it sends request codes "29-x" through
 * `_root.NetProxyInc`, takes the replies in handlers named after those codes, and draws the
 * results into `Viewer`. Tab 0 and tab 2 keep mirrored state: the fields ending in 1 (`statu`,
 * `cur_fly_id1`, `cur_location1`, `reminedtime1`) belong to tab 0, and those ending in 2 belong to
 * tab 2. `Php_29_1` and `Php_29_10` replace `normal`/`gold`, recompute the status through
 * `setstate`, and then add or reconcile `C_DragonItem` rows held in `dragonList`, with
 * `userFlyingIds` as the parallel list. Countdowns run through `InvokeRepeating` once per second.
 * `init` must run first, because it creates every collection and subscription that later handlers
 * use; `Destroy` undoes the subscriptions.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// Reply handlers, button handlers and timers all read and write the fields below, so a change to
/// one field's meaning affects several methods.
/// </summary>
public class M_Mineral : ModelBase {
	public V_Mineral Viewer;
	public C_Mineral Controler;
	private int     CurTab;
	/// <summary>
	/// Only `setstate` writes this. It is 0 when `normalflying` arrives as the literal string
	/// "null", 1 for status "normal" and 2 for "help". Any other status string keeps the previous
	/// value.
	/// </summary>
	private int     statu;  //ordinary dragon state1:normal2:help
	/// <summary>
	/// Follows the same scheme as `statu`, except that the value 1 comes from the status string
	/// "gold" rather than "normal".
	/// </summary>
	private int     statu2; //gold dragon state
	/// <summary>
	/// Records which half of the detail window is shown, 0 or 2. `freshWin1`/`freshWin2` set it,
	/// `on_closeBtn_click` resets it to 0, and `on_chooseBtn_click` uses it to decide which
	/// dropdown to read.
	/// </summary>
	private int     selecttab;
	/// <summary>
	/// Comes from the 29-6 reply in `setInfo` and is sent as `flying_id` in the 29-2 battle request
	/// from `on_button3_click`.
	/// </summary>
	private int     fly_id;	
	private int     cur_fly_id1;
	private int     cur_fly_id2;
	private int     cur_location1;
	private int     cur_location2;
	/// <summary>
	/// Remaining seconds that `setstate` reads from the server. `Timer1`/`Timer2` count them down
	/// by one per tick.
	/// </summary>
	private int     reminedtime1;
	private int     reminedtime2;
	/// <summary>
	/// Copies of `reminedtime1`/`reminedtime2` taken in `setFlyingInfo`. They let `Timer3`/`Timer4`
	/// count `Viewer.time` down without touching the `flyTime` counters.
	/// </summary>
	private int     time1;
	private int     time2;
	/// <summary>
	/// Set by the `ShowLocation` event. `Php_29_10` compares it with `cur_location` to decide
	/// whether to close a window opened through `Show`.
	/// </summary>
	private int     showLocation;
	private int     curPage = 1;
	/// <summary>
	/// The id array sent with 29-1 requests; it is filled from `userFlyingIds` just before sending.
	/// </summary>
	public  JSONArray id_temp;
	private JSONArray socket_flying_id;
	private int     socket_flying_page = 1;
	private int     socket_flying_type= 1;
	/// <summary>
	/// Set from pushed data. `Php_29_10` reconciles tab 0 only when this is at most 50004, and tab
	/// 2 only when it is at least 50005.
	/// </summary>
	private int     Socket_id;
	/// <summary>
	/// The slot position most recently computed by `setDragonList`. It is handed to each item's
	/// `setinfo` rather than applied to the transform here.
	/// </summary>
	private Vector3 position = new Vector3(0,0,0);
	public List<int>  user_flying_id;
	/// <summary>
	/// Five occupied slot positions; (-1,-1,-1) marks an empty one. `Php_29_10` clears the entry
	/// matching an item's position when that item is removed.
	/// </summary>
	public Vector3[] endPosition = new Vector3[5]{new Vector3(-1,-1,-1)
												 ,new Vector3(-1,-1,-1)
												 ,new Vector3(-1,-1,-1)
												 ,new Vector3(-1,-1,-1)
												 ,new Vector3(-1,-1,-1)};
	/// <summary>
	/// Parallel to `dragonList`: index j here is the id of `dragonList[j]`. Every removal must hit
	/// both lists at the same index.
	/// </summary>
	public List<int> userFlyingIds = new List<int>();
	/// <summary>
	/// The last `normalflying`/`goldflying` nodes from a 29-1 or 29-10 reply.
	/// `freshWin1`/`freshWin2` pass them to `setFlyingInfo`.
	/// </summary>
	public JSONNode  normal;
	public JSONNode  gold;
	public List<C_DragonItem> dragonList;
	public bool 	    temp;
	/// <summary>
	/// `on_moreDragon_click` sets this so that `setDragonList` can treat an empty reply as "no
	/// further page". `setDragonList` clears it again.
	/// </summary>
	public bool         IsNot;
	public int 		 fight_id;
	/// <summary>
	/// True while the window was opened for the player's own entry through `on_mineDragon_click`;
	/// replies then redraw it. `Dragonswitch2` is the same flag for a window opened by the `Show`
	/// event.
	/// </summary>
	public bool         Dragonswitch;
	public bool         Dragonswitch2;
	/// <summary>
	/// The remaining count from the 29-6 reply. When it is 0, `on_button3_click` shows a tip
	/// instead of starting a battle.
	/// </summary>
	public int          remindeFlyingNum;
	/// <summary>
	/// Rises by one per item added in `setDragonList` and falls by one per item removed in
	/// `Php_29_10`. `onAirLineChange` resets it to 0.
	/// </summary>
	public int          count_flying;
	public int          nums;
	public List<C_headItem> helpData;
	public List<C_JournalItem> journalitem;
	/// <summary>
	/// The number of helper entries in the last `setdata` call. `on_grabHelper_click` opens
	/// `grabWin` only when it is above 0.
	/// </summary>
	private int         help_num;
	/// <summary>
	/// The count shown on the red dot: how many of `normal`/`gold` came back as "null" (0, 1 or 2).
	/// </summary>
	private int         redDot;
	
	/// <summary>
	/// Maps a colour-prefixed display name to an id, so the dropdown's selected text can be turned
	/// back into an id. `flyingIds1` backs `populist2` (type 1 entries) and `flyingIds2` backs
	/// `populist` (all other types).
	/// </summary>
	private Dictionary<string, string> flyingIds1;
	private Dictionary<string, string> flyingIds2;
	
	private int         cur_location;
	/// <summary>
	/// Field 4 of the comma-separated `info` column of the `sg_flying` row read in `SetwindowInfo`.
	/// It is shown as the denominator of the helper count.
	/// </summary>
	private int     maxHelp;
	private String   _info;
	/// <summary>
	/// Seconds shown by `Clock`. `SetwindowInfo` and the `ShowTime` event set it.
	/// </summary>
	public int      time;
	/// <summary>
	/// The `user_id` of the entry opened in the window, saved by `setdata` and sent as
	/// `send_user_id` by `on_button6_click`.
	/// </summary>
	private int     user_fight_id;
	private int		flying_id;

	/// <summary>
	/// Creates the collections before subscribing or sending anything, because the handlers and
	/// `RequestData` index into them. It then wires events and buttons, sends the first 29-1
	/// request and fills the header from `_root.UserInfo`.
	/// </summary>
	public void init(){
		flyingIds1    = new Dictionary<string,string>();
		flyingIds2    = new Dictionary<string,string>();
		helpData      = new List<C_headItem>();
		dragonList    = new List<C_DragonItem>();
		user_flying_id = new List<int>();
		socket_flying_id = new JSONArray();
		id_temp       = new JSONArray();
		journalitem   = new List<C_JournalItem>();
		
		// Each string matches a public method name of this class. `Destroy` removes the same
		// nineteen names, so the two lists must be changed together.
		EventCenter.instance().asyn_add(this, "Php_29_1");
		EventCenter.instance().asyn_add(this, "Socket_29_1");
		EventCenter.instance().asyn_add(this, "Php_29_2");
		EventCenter.instance().asyn_add(this, "Php_29_3");
		EventCenter.instance().asyn_add(this, "Php_29_4");
		EventCenter.instance().asyn_add(this, "Php_29_5");
		EventCenter.instance().asyn_add(this, "Php_29_6");
		EventCenter.instance().asyn_add(this, "Php_29_7");
		EventCenter.instance().asyn_add(this, "Php_29_8");
		EventCenter.instance().asyn_add(this, "Php_29_9");
		EventCenter.instance().asyn_add(this, "Php_29_10");
		EventCenter.instance().asyn_add(this, "Php_29_11");
		EventCenter.instance().asyn_add(this, "Php_11_1");
		EventCenter.instance().asyn_add(this ,"Show");
		EventCenter.instance().asyn_add(this, "ShowTime");
		EventCenter.instance().asyn_add(this, "ShowSocketId");
		EventCenter.instance().asyn_add(this, "UserFlyingId");
		EventCenter.instance().asyn_add(this, "ShowLocation");
		EventCenter.instance().asyn_add(this, "Hide");

		// Each delegate names its handler by string, so renaming a handler method without editing
		// the matching string here disconnects the button.
		Viewer.intruBtn.onClick.Add(new EventDelegate(this, "on_intruBtn_click", new EventData(this, null)));
		Viewer.closeIntru.onClick.Add(new EventDelegate(this, "on_closeIntru_click", new EventData(this, null)));
		Viewer.backBtn.onClick   .Add(new EventDelegate(this, "on_backBtn_click", new EventData(this, null)));
		Viewer.mineDragon.onClick.Add(new EventDelegate(this, "on_mineDragon_click", new EventData(this, null)));
		Viewer.ordinaryBtn  .onClick.Add(new EventDelegate(this, "on_ordinary_click", new EventData(this, null)));
		Viewer.goldBtn    .onClick.Add(new EventDelegate(this, "on_goldBtn_click", new EventData(this, null)));
		Viewer.moreDragon .onClick.Add(new EventDelegate(this, "on_moreDragon_click", new EventData(this, null)));
		Viewer.button1      .onClick.Add(new EventDelegate(this, "on_button1_click", new EventData(this, null)));
		Viewer.button2      .onClick.Add(new EventDelegate(this, "on_button2_click", new EventData(this, null)));
		Viewer.button3      .onClick.Add(new EventDelegate(this, "on_button3_click", new EventData(this, null)));
		Viewer.button4      .onClick.Add(new EventDelegate(this, "on_button4_click", new EventData(this, null)));
		Viewer.button5      .onClick.Add(new EventDelegate(this, "on_button5_click", new EventData(this, null)));
		Viewer.button6      .onClick.Add(new EventDelegate(this, "on_button6_click", new EventData(this, null)));
		Viewer.ordinaryFly  .onClick.Add(new EventDelegate(this, "on_ordinaryFly_click", new EventData(this, null)));
		Viewer.goldFly    .onClick.Add(new EventDelegate(this, "on_goldFly_click", new EventData(this, null)));
		Viewer.closeBtn     .onClick.Add(new EventDelegate(this, "on_closeBtn_click", new EventData(this, null)));
		Viewer.certainCede  .onClick.Add(new EventDelegate(this, "on_certainCede_click", new EventData(this, null)));
		Viewer.cancelCede   .onClick.Add(new EventDelegate(this, "on_cancelCede_click", new EventData(this, null)));
		Viewer.closeCede    .onClick.Add(new EventDelegate(this, "on_closeCede_click", new EventData(this, null)));
		// A change of dropdown selection re-sends 29-6 for the new selection through
		// `changeValue`/`changeValue2`.
		Viewer.populist     .onChange.Add(new EventDelegate(this, "changeValue", new EventData(this, null)));
		Viewer.populist2    .onChange.Add(new EventDelegate(this, "changeValue2", new EventData(this, null)));
		Viewer.grabHelper   .onClick.Add(new EventDelegate(this, "on_grabHelper_click", new EventData(this, null)));
		Viewer.close_help   .onClick.Add(new EventDelegate(this, "on_close_help", new EventData(this, null)));
		Viewer.journalBtn   .onClick.Add(new EventDelegate(this, "on_journalBtn_click", new EventData(this, null)));
		Viewer.closeJournal .onClick.Add(new EventDelegate(this, "on_closeJournal_click", new EventData(this, null)));
		Viewer.MailBtn      .onClick.Add(new EventDelegate(this, "on_MailBtn_click", new EventData(this, null)));
		
		// `CurTab` is still 0 here, so the first request asks for type 1 items with whatever
		// `userFlyingIds` holds, which is empty at this point.
		RequestData ();
		setUserInfo(_root.UserInfo);
		
	}
	
	/// <summary>
	/// Replaces `_root.Modules`, which `on_MailBtn_click` reads for its "mail" flag, and then
	/// redraws the header from the new `userinfo`.
	/// </summary>
	public void Php_11_1 (EventData e) {
		JSONNode ret = (JSONNode)e.Data;   
		JSONNode content = ret["content"];
		_root.Modules = content["modules"];
		setUserInfo(content["userinfo"]);
		//process alone
		_root.MVCManagerInc.send("C_UserInfo", "checkInvoke");	
	}
	
	/// <summary>
	/// The spirit label is the `physical` value over element 2 of `physicaldata`; for example,
	/// physical 30 with `physicaldata[2]` = 100 shows "30/100".
	/// </summary>
	public void setUserInfo(JSONNode UserInfo) {
		JSONNode userInfo = UserInfo;
		int     physical = userInfo["physical"].AsInt;
		float   physicalGrow = userInfo["physicaldata"][2].AsFloat;
		Viewer.fighting     .text = userInfo["strength"];
		Viewer.gold			.text = userInfo["gold"];
		Viewer.copper		.text = userInfo["copper"];
		Viewer.spirit		.text = physical.ToString() + "/" + physicalGrow.ToString();	
	}
	
	/// <summary>
	/// Copies the known ids into `id_temp` and requests type 1. The reply comes back through
	/// `Php_29_1`.
	/// </summary>
	public void RequestData () {
		for(int i = 0; i < userFlyingIds.Count; i++) {
			id_temp[i].AsInt = userFlyingIds[i];
		}
		sendcode29_1(1,id_temp);
	}
	
	/// <summary>
	/// Handles a pushed message. It records `flying_id` in `Socket_id`, which later decides which
	/// tab `Php_29_10` reconciles, puts the pushed `user_flying_id` into `socket_flying_id`, and
	/// asks 29-10 for it. The answer arrives in `Php_29_10`.
	/// </summary>
	public void Socket_29_1 (EventData e) {	
		Socket_id = 0;
		for(int i = 0; i < socket_flying_id.Count; i++) {
			socket_flying_id.Remove(i);
		}
		socket_flying_id.Add((e.Data as JSONNode)["content"]["user_flying_id"]);
		Socket_id = (e.Data as JSONNode)["content"]["flying_id"].AsInt;
		JSONNode msgSend = new JSONClass();
		msgSend["code"] = "29-10";
		msgSend["data"]  = new JSONClass();
		msgSend["data"]  ["user_flying_ids"]  = socket_flying_id;	
		// The request carries the pushed id list under `data.user_flying_ids`, which is the same
		// shape `UserFlyingId` sends.
		_root.NetProxyInc.send_to_socket_php(msgSend,true);
	}
	
	/// <summary>
	/// Removes every name that `init` registered. It must run before this object goes away so that
	/// no events reach it afterwards.
	/// </summary>
	public void Destroy() {
		EventCenter.instance().remove(this, "Php_29_1");
		EventCenter.instance().remove(this, "Php_29_6");
		EventCenter.instance().remove(this, "Php_29_2");
		EventCenter.instance().remove(this, "Php_29_3");
		EventCenter.instance().remove(this, "Php_29_4");
		EventCenter.instance().remove(this, "Php_29_5");
		EventCenter.instance().remove(this, "Php_29_7");
		EventCenter.instance().remove(this, "Php_29_8");
		EventCenter.instance().remove(this, "Php_29_9");
		EventCenter.instance().remove(this, "Php_29_10");
		EventCenter.instance().remove(this, "Php_29_11");
		EventCenter.instance().remove(this, "Php_11_1");
		EventCenter.instance().remove(this, "Socket_29_1");
		EventCenter.instance().remove(this, "Show");
		EventCenter.instance().remove(this, "ShowTime");
		EventCenter.instance().remove(this, "ShowSocketId");
		EventCenter.instance().remove(this, "UserFlyingId");
		EventCenter.instance().remove(this, "ShowLocation");
		EventCenter.instance().remove(this, "Hide");
	}
	
	/************************************************************************/
	/* 邮件                                                                 */
	/************************************************************************/
	public void on_MailBtn_click (EventData e) {
		// When the "mail" module flag from `_root.Modules` is false, a tip is shown and no mail
		// controller is added.
		if (!_root.Modules["mail"].AsBool) {
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
			return;
		}
		
	    _root.MVCManagerInc.add_control_json(_root.MVCConfig["Mail"]);
	}
	
	/// <summary>
	/// Both dropdown handlers do the same work: send 29-6 for the current selection and show
	/// `button3`. `freshWin1`/`freshWin2` also call them with null.
	/// </summary>
	public void changeValue (EventData e) {
		on_chooseBtn_click();
		Viewer.button3Spr.gameObject.SetActive(true);
	}
	
	public void changeValue2 (EventData e) {
		on_chooseBtn_click();
		Viewer.button3Spr.gameObject.SetActive(true);
	}
	
	public void on_intruBtn_click(EventData e) {
		Viewer.explain.SetActive(true);
	}
	
	public void on_closeIntru_click(EventData e) {
		Viewer.explain.SetActive(false);
	}
	
	public void on_backBtn_click(EventData e){
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["Activity"]);
	}
	
	/// <summary>
	/// Resets `selecttab` and both window flags, so that later replies stop redrawing a closed
	/// window.
	/// </summary>
	public void on_closeBtn_click (EventData e) {
		Viewer.DragonInfor.SetActive(false);
		selecttab = 0;
		Dragonswitch = false;
		Dragonswitch2 = false;
		Viewer.grid.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// When the window came from `on_mineDragon_click`, the id is chosen by `selecttab`; otherwise
	/// it is chosen by `CurTab`. A value other than 0 or 2 sends nothing, but the prompt and window
	/// still close.
	/// </summary>
	public void on_certainCede_click (EventData e) {
		if(Dragonswitch) {
			
			if(selecttab == 0) {
				sendcode29_7(cur_fly_id1);
			}else if(selecttab == 2){
				sendcode29_7(cur_fly_id2);
			}
			
		}else {
			if(CurTab == 0) {
				sendcode29_7(cur_fly_id1);
			}else if(CurTab == 2) {
				sendcode29_7(cur_fly_id2);
			}
		}
		
		Viewer.promot.SetActive(false);
		Viewer.DragonInfor.SetActive(false);
		Dragonswitch = false;
		Dragonswitch2 = false;
		
	}
	
	public void on_cancelCede_click (EventData e) {
		Viewer.promot.SetActive(false);
	}
	
	public void on_closeCede_click (EventData e) {
		Viewer.promot.SetActive(false);
	}
	
	/// <summary>
	/// Redraws the current tab's half before showing the window. It then sets `Dragonswitch` so
	/// that later 29-1/29-10 replies keep the window current.
	/// </summary>
	public void on_mineDragon_click (EventData e) {
		if(CurTab == 0) {
			freshWin1();
		}else if(CurTab == 2) {
			freshWin2();
		}
		Viewer.DragonInfor.SetActive(true);
		Dragonswitch = true;
		EventCenter.instance().asyn_send(this, "checkNextNode", null);
	}
	
	/// <summary>
	/// Greys (0.5) the button of the chosen tab and sets the other to white. Values other than 0 or
	/// 2 leave both colours unchanged. `selectTab` below does the same for the fly buttons.
	/// </summary>
	private void setTab(int i) {
		UISprite btnSp1 = Viewer.ordinaryBtn.GetComponent("UISprite") as UISprite;
		UISprite btnSp2 = Viewer.goldBtn    .GetComponent("UISprite") as UISprite;
		if(i == 0) {
			btnSp1.color = new Color(0.5f,0.5f,0.5f);
			btnSp2.color = new Color(1f,1f,1f);
		}else if(i== 2) {
			btnSp1.color = new Color(1f,1f,1f);
			btnSp2.color = new Color(0.5f,0.5f,0.5f);
		}
	}
	
	private void selectTab(int i) {
		UISprite btnSp1 = Viewer.ordinaryFly.GetComponent("UISprite") as UISprite;
		UISprite btnSp2 = Viewer.goldFly    .GetComponent("UISprite") as UISprite;
		if(i == 0) {
			btnSp1.color = new Color(0.5f,0.5f,0.5f);
			btnSp2.color = new Color(1f,1f,1f);
		}else if(i== 2) {
			btnSp1.color = new Color(1f,1f,1f);
			btnSp2.color = new Color(0.5f,0.5f,0.5f);
		}
	}
	
	/// <summary>
	/// Sets `IsNot`/`temp` before requesting, so that `setDragonList` treats an empty reply as the
	/// end of the pages. Tab 0 asks for type 1; every other tab asks for type 2.
	/// </summary>
	public void on_moreDragon_click (EventData e) {
		for(int i = 0 ; i <userFlyingIds.Count; i++) {
			id_temp[i].AsInt = userFlyingIds[i];
		}
		IsNot = true;
		temp = true;
		if(CurTab == 0) {	
			sendcode29_1(1,id_temp);
		}else {
			sendcode29_1(2,id_temp);
		}
	}
	public void on_ordinary_click(EventData e) {
		if(CurTab != 0) {
			onAirLineChange(0);
		}
	}
	
	public void on_goldBtn_click (EventData e) {
		if(CurTab != 2) {
			onAirLineChange(2);
		}
	}
	
	/// <summary>
	/// Switches tab and empties all per-tab item state. Because `userFlyingIds` is cleared before
	/// the copy loop, the request for the new tab is sent with no ids and the rows are rebuilt from
	/// scratch.
	/// </summary>
	private void onAirLineChange (int tab) {
		CurTab = tab;
		count_flying = 0;
		curPage = 1;
		temp = false;
		userFlyingIds.Clear();
		clearList();
		for(int i = 0; i < id_temp.Count; i ++) {
			id_temp.Remove(i);
		}
		for(int i = 0; i < 5; i ++) {
			endPosition[i] = new Vector3(-1,-1,-1);
		}
		nums = 0;
		for(int i = 0; i < userFlyingIds.Count; i ++) {
			id_temp[i].AsInt = userFlyingIds[i];
		}
		// The reply passes through `Php_29_1`, which calls `setstate` and `setDragonList` with
		// `CurTab` already switched, so timers and positions follow the new tab.
		sendcode29_1(CurTab == 0 ? 1 : 2,id_temp);
		
		if(CurTab == 0) {
			Viewer.shineSprite1.gameObject.SetActive(true);
			Viewer.shineSprite2.gameObject.SetActive(false);
		}else {
			Viewer.shineSprite2.gameObject.SetActive(true);
			Viewer.shineSprite1.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Builds a 29-6 request for the id behind the selected dropdown text. `selecttab` 0 reads
	/// `populist2` through `flyingIds1`, and 2 reads `populist` through `flyingIds2`. An unknown
	/// name returns without sending. The reply reaches `setInfo` through `Php_29_6`.
	/// </summary>
	public void on_chooseBtn_click () {		
		JSONNode reqInfo = new JSONClass();
		reqInfo["code"]  = "29-6";
		reqInfo["data"]     = new JSONClass();
		
		if(selecttab == 0) {
			if(!flyingIds1.ContainsKey(Viewer.populist2.value.Trim())) {
				reqInfo = null;
				return;
			}
			reqInfo["data"]["flying_id"] = flyingIds1[Viewer.populist2.value.Trim()];
		}else if(selecttab == 2) {
			if(!flyingIds2.ContainsKey(Viewer.populist.value.Trim())) {
				reqInfo = null;
				return;
			}
			reqInfo["data"]["flying_id"] = flyingIds2[Viewer.populist.value.Trim()];
		}
		_root.NetProxyInc.send_to_socket_php(reqInfo,true);
	}
	
	/// <summary>
	/// When the window came from `on_mineDragon_click`, the tab-specific id is used; otherwise the
	/// id of the entry opened by `Show` is used. The 29-5 reply updates the purse in `Php_29_5`.
	/// </summary>
	public void on_button1_click (EventData e) {
		if(Dragonswitch) {
			if(selecttab ==0) {
				sendcode29_5(cur_fly_id1);
			}else if(selecttab ==2) {
				sendcode29_5(cur_fly_id2);
			}
		}else {
			if(selecttab ==0) {
				sendcode29_5(flying_id);
			}else if(selecttab ==2) {
				sendcode29_5(flying_id);
			}
		}
		
	}
	
	public void on_button2_click (EventData e) {
		Viewer.promot.SetActive(true);
	}
	
	/// <summary>
	/// `remindeFlyingNum` comes from the last 29-6 reply. When it is zero, only a tip is shown.
	/// </summary>
	public void on_button3_click (EventData e) {
		if (remindeFlyingNum == 0) {
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10314));
			return;
		}
		
		C_BattleProxy _BpController = new C_BattleProxy();
		_root.MVCManagerInc.add_control("C_BattleProxy", _BpController);
		
		JSONNode reqInfo = new JSONClass();
			reqInfo["code"] = "29-2";
			// Unlike the other requests in this class, `flying_id` is written at the top level
			// rather than under `data`, because this message goes to `C_BattleProxy` through
			// `get_data`.
			reqInfo["flying_id"].AsInt = fly_id;
		_root.MVCManagerInc.send("C_BattleProxy", "get_data", reqInfo);
		Viewer.DragonInfor.SetActive(false);
		Dragonswitch = false;
	}
	
	/// <summary>
	/// Sends the entry and location that `SetwindowInfo` saved for the window opened by `Show`.
	/// </summary>
	public void on_button4_click (EventData e) {
		JSONNode reqInfo = new JSONClass();
		reqInfo["code"] = "29-3";
		reqInfo["data"]   = new JSONClass();
			reqInfo["data"]["flying_id"].AsInt = flying_id;	
			reqInfo["data"]["location"].AsInt = cur_location;	
		_root.NetProxyInc.send_to_socket_php(reqInfo,true);
	}
	
	/// <summary>
	/// Uses the same id choice as `on_button1_click`, and sends the matching location with it as
	/// 29-8. `grabWin` and the window are then closed.
	/// </summary>
	public void on_button5_click (EventData e) {
		if(Dragonswitch) {
			if(selecttab ==0) {
				sendcode29_8(cur_fly_id1,cur_location1);
			}else if(selecttab ==2) {
				sendcode29_8(cur_fly_id2,cur_location2);
			}		
		}else {
			if(CurTab == 0) {
				sendcode29_8(flying_id,cur_location);
			}else if(CurTab == 2) {
				sendcode29_8(flying_id,cur_location);
			}
		}
		Viewer.grabWin.SetActive (false);
		Viewer.DragonInfor.SetActive(false);			
	}
	
	/// <summary>
	/// Starts a battle request through `C_BattleProxy` with round 1, the opened entry's id and
	/// location, and the owner id saved by `setdata`.
	/// </summary>
	public void on_button6_click (EventData e) {
		C_BattleProxy _BpController = new C_BattleProxy();
		_root.MVCManagerInc.add_control("C_BattleProxy", _BpController);
		
		JSONNode reqInfo = new JSONClass();
		reqInfo["code"] = "29-9";
		reqInfo["round"].AsInt = 1;
		reqInfo["flying_id"].AsInt = flying_id;
		reqInfo["location"].AsInt = cur_location;
		reqInfo["send_user_id"].AsInt = user_fight_id;
		_root.MVCManagerInc.send("C_BattleProxy", "get_data", reqInfo);
		Viewer.DragonInfor.SetActive(false);	
	}
	
	/// <summary>
	/// For the current tab, status 0 or 2 shows the same tip. With status 1, the opened location is
	/// compared with `cur_location1`: a match shows one tip, and otherwise `grabWin` opens only if
	/// `setdata` found at least one helper.
	/// </summary>
	public void on_grabHelper_click(EventData e) {
		if(CurTab == 0) {
			if(statu == 0) {
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10299));
			}else if(statu == 1) {
				if(cur_location == cur_location1) {
					SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10300));
				}else {
					if(help_num > 0) {
						Viewer.grabWin.SetActive(true);
					}else {
						SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10301));
					}
				}
			}else if(statu == 2) {
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10299));
			}
		}else if(CurTab == 2) {
			if(statu2 == 0) {
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10299));
			}else if(statu2 == 1) {
				if(cur_location == cur_location1) {
					SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10300));
				}else {
					if(help_num > 0) {
						Viewer.grabWin.SetActive(true);
					}else {
						SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10301));
					}
				}
			}else if(statu2 == 2) {
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10299));
			}
		}
	}
	
	public void on_close_help(EventData e) {
		Viewer.grabWin.SetActive (false);
	}
	
	/// <summary>
	/// Requests 29-11 with an empty `data` string. `Php_29_11` then filters and shows the result.
	/// </summary>
	public void on_journalBtn_click(EventData e) {
		JSONNode msgSend = new JSONClass();
		msgSend["code"] = "29-11";
		msgSend["data"] = string.Empty;
		
		_root.NetProxyInc.send_to_socket_php(msgSend, true);
	}
	
	public void on_closeJournal_click(EventData e) {
		Viewer.journal.SetActive(false);
	}
	
	/// <summary>
	/// Redraws only when the other half was shown, so a repeated click does not restart the timers.
	/// </summary>
	public void on_ordinaryFly_click (EventData e) {
		if(selecttab != 0) {
			freshWin1();

		}
	}
	
	/// <summary>
	/// Hides and empties every widget and stops `Clock`/`Timer3`/`Timer4` first, so nothing from
	/// the previous state stays visible. It then shows the parts for `statu`: 0 offers choosing a
	/// new entry, 1 shows the player's own entry with `button1`/`button2`, and 2 shows `button5`.
	/// </summary>
	public void freshWin1() {
		selecttab = 0;
		Viewer.normalSprite.spriteName = "bt_006";
		Viewer.goldSprite.spriteName = "bt_007";
		Viewer.goldNum.text = 10+string.Empty;
		Viewer.kindlabel.text = _root.getLanguageByCode(10315);
		Viewer.desInstru.gameObject.SetActive(false);
		Viewer.goldSprite.gameObject.SetActive(true);
		Viewer.button1Spr.gameObject.SetActive(false);
		Viewer.button2Spr.gameObject.SetActive(false);
		Viewer.button3Spr.gameObject.SetActive(false);
		Viewer.button4Spr.gameObject.SetActive(false);
		Viewer.button5Spr.gameObject.SetActive(false);
		Viewer.button6Spr.gameObject.SetActive(false);
		Viewer.button6Spr.transform.localPosition = new Vector3(-91,-286,0);
		Viewer.grabHelper.gameObject.SetActive ( false);
		Viewer.reminedNum.gameObject.SetActive(false);	
		Viewer.time.text = string.Empty;	
		Viewer.extend.text = string.Empty;
		Viewer.production.text = string.Empty;
		Viewer.profit.text = string.Empty;
		Viewer.profit_time.text = string.Empty;
		Viewer.owner.SetActive(false);
		Viewer.assit.SetActive(false);
		Viewer.des.SetActive(false);
		Viewer.label.gameObject.SetActive(false);	
		CancelInvoke("Clock");
		CancelInvoke("Timer3");
		CancelInvoke("Timer4");	
		Viewer.time.text = string.Empty;
		// `selecttab` was set to 0 at the top. That matters here because `changeValue2` sends 29-6
		// for the `populist2` selection only when `selecttab` is 0.
		if(statu == 0) { //no plundered	
			Viewer.title.text = _root.getLanguageByCode(10316);
			Viewer.kind1Spr.gameObject.SetActive(true);
			Viewer.kind3Spr.gameObject.SetActive(false);
			Viewer.des.SetActive(true);
			Viewer.button3Spr.gameObject.SetActive(true);
			Viewer.kind.text = string.Empty;
			changeValue2(null);
		}else if(statu == 1) {//plundered
			Viewer.button1Spr.gameObject.SetActive(true);
			Viewer.button2Spr.gameObject.SetActive(true);
			Viewer.title.text = _root.getLanguageByCode(10317) ;
			Viewer.kind1Spr.gameObject.SetActive(false);
			Viewer.kind3Spr.gameObject.SetActive(false);
			Viewer.owner.SetActive(true);
			Viewer.assit.SetActive(true);
			Viewer.label.gameObject.SetActive(true);
			// `setFlyingInfo` starts `Timer3` from `reminedtime1`, because `selecttab` is 0 at
			// this point.
			setFlyingInfo(normal);
			setFlyName(cur_fly_id1 + "");
		}else if(statu == 2) {//other plunder me
			Viewer.button5Spr.gameObject.SetActive(true);
			Viewer.title.text = _root.getLanguageByCode(10317) ;
			Viewer.kind1Spr.gameObject.SetActive(false);
			Viewer.kind3Spr.gameObject.SetActive(false);
			Viewer.owner.SetActive(true);
			Viewer.assit.SetActive(true);
			setFlyingInfo(normal);
			setFlyName(cur_fly_id1 + "");
		}	
	}
	
	//the name of the Flying
	private void setFlyName (string cur_fly_id) {
		// Looks the id up in the `sg_flying` data and prefixes the name with a colour chosen from
		// quality + 1. When no row is found, `kind` keeps its current text.
		JSONNode row = _root.getData("sg_flying", cur_fly_id);
		if(null != row) {
			Viewer.kind.text =_root.getTextColorByStars(row["quality"].AsInt+1) + (string)row["name"];
		}
	}
	
	public void on_goldFly_click (EventData e) {
		if(selecttab != 2) {
			freshWin2();			
		}
	}
	
	/// <summary>
	/// Mirrors `freshWin1` for tab 2, reading `statu2`, `gold` and `cur_fly_id2`. `selecttab` is
	/// set to 2 before `changeValue` runs, so the 29-6 request reads `populist`.
	/// </summary>
	public void freshWin2() {
		Viewer.kindlabel.text = _root.getLanguageByCode(10315);
		Viewer.goldSprite.gameObject.SetActive(true);
		Viewer.normalSprite.spriteName = "bt_007";
		Viewer.goldSprite.spriteName = "bt_006";	
		selecttab = 2;
		Viewer.goldNum.text = 10+string.Empty;
		Viewer.desInstru.gameObject.SetActive(false);
		Viewer.button1Spr.gameObject.SetActive(false);
		Viewer.button2Spr.gameObject.SetActive(false);
		Viewer.button3Spr.gameObject.SetActive(false);
		Viewer.button4Spr.gameObject.SetActive(false);
		Viewer.button5Spr.gameObject.SetActive(false);
		Viewer.button6Spr.gameObject.SetActive(false);
		Viewer.button6Spr.transform.localPosition = new Vector3(-91,-286,0);
		Viewer.grabHelper.gameObject.SetActive ( false);
		Viewer.reminedNum.gameObject.SetActive(false);	
		Viewer.time.text = string.Empty;	
		Viewer.extend.text = string.Empty;
		Viewer.production.text = string.Empty;
		Viewer.profit.text = string.Empty;
		Viewer.profit_time.text = string.Empty;
		Viewer.owner.SetActive(false);
		Viewer.assit.SetActive(false);
		Viewer.des.SetActive(false);
		Viewer.label.gameObject.SetActive(false);
		CancelInvoke("Timer3");
		CancelInvoke("Timer4");
		CancelInvoke("Clock");
		Viewer.time.text = string.Empty;	
		
		if(statu2 == 0) { //no plundered	
			Viewer.title.text = _root.getLanguageByCode(10316);	
			Viewer.kind1Spr.gameObject.SetActive(false);
			Viewer.kind3Spr.gameObject.SetActive(true);	
			Viewer.desInstru.gameObject.SetActive(true);	
			Viewer.des.SetActive(true);
			Viewer.button3Spr.gameObject.SetActive(true);
			Viewer.kind.text = string.Empty;
			changeValue(null);
		}else if(statu2 == 1) {//plundered
			Viewer.button1Spr.gameObject.SetActive(true);
			Viewer.button2Spr.gameObject.SetActive(true);
			Viewer.title.text = _root.getLanguageByCode(10317);
			Viewer.kind1Spr.gameObject.SetActive(false);
			Viewer.kind3Spr.gameObject.SetActive(false);
			Viewer.owner.SetActive(true);
			Viewer.assit.SetActive(true);	
			Viewer.label.gameObject.SetActive(true);
			setFlyingInfo(gold);
			setFlyName(cur_fly_id2 + "");
		}else if(statu2 == 2) {//other plunder me
			Viewer.button5Spr.gameObject.SetActive(true);
			Viewer.title.text = _root.getLanguageByCode(10317);
			Viewer.kind1Spr.gameObject.SetActive(false);
			Viewer.kind3Spr.gameObject.SetActive(false);
			Viewer.owner.SetActive(true);
			Viewer.assit.SetActive(true);
			setFlyingInfo(gold);
			setFlyName(cur_fly_id2 + "");
		}	
	}
	
	/// <summary>
	/// Rebuilds both dropdowns and both name-to-id maps from `flyinginfolist`. Type 1 goes to
	/// `populist2`/`flyingIds1`, and every other type goes to `populist`/`flyingIds2`. Two entries
	/// with the same coloured name in one list would make `Dictionary.Add` throw.
	/// </summary>
	public void Php_29_1 (EventData e) {
		JSONNode ret = (JSONNode)e.Data;
		JSONNode content = ret ["content"];
		JSONArray flyingarr	= content ["flyinginfolist"].AsArray;
		
		Viewer.populist.Clear();
		Viewer.populist2.Clear();
		flyingIds1.Clear();
		flyingIds2.Clear();
		
		string name = string.Empty;
		
		foreach(JSONNode json in flyingarr) {
			name = _root.getTextColorByStars(json["quality"].AsInt + 1) + (string)json["name"];
			if(json["type"].AsInt == 1) {
				flyingIds1.Add(name, (string)json["id"]);
				Viewer.populist2.AddItem(name);	
			}else{
				flyingIds2.Add(name, (string)json["id"]);
				Viewer.populist.AddItem(name);	
			}			
		}	
		normal = (e.Data as JSONNode)["content"]["normalflying"];
		gold = (e.Data as JSONNode)["content"]["goldflying"];

		// The null check compares against the string "null", which is what these nodes convert to
		// when the server sends a null value. For example, only `gold` null gives `redDot` 1.
		string normalTemp = (string)normal;
		string goldTemp = (string)gold;
		//小红点
		if(normalTemp == "null" && goldTemp == "null") {
			redDot = 2;
		}else if(normalTemp != "null" && goldTemp != "null") {
			redDot = 0;
		}else {
			redDot = 1;
		}
		setDotShow();
		// `setstate` must run before `setDragonList`, because the new items take the status and
		// location it has just written.
		setstate(e.Data as JSONNode);		
		setDragonList((e.Data as JSONNode)["content"]["flyinglist"] as JSONArray);
		// When a window opened by `on_mineDragon_click` is showing, it is redrawn with the new
		// state.
		if(Dragonswitch) {
			if(selecttab == 0) {
				freshWin1();
			}else if(selecttab == 2) {
				freshWin2();
			}
		} 
	}
	
	/// <summary>
	/// Replies 29-2, 29-5, 29-7, 29-8 and 29-9 all just refresh the purse and header through
	/// `setPurse`.
	/// </summary>
	public void Php_29_2 (EventData e) {
		setPurse(e);
	}
	
	public void Php_29_3 (EventData e) {
		
	}
	
	public void Php_29_4 (EventData e) {
		
	}
	public void Php_29_5 (EventData e) {
		setPurse(e);
	}
	//数依瑞斯收取信息
	public void Php_29_6 (EventData e) {
		// Shows the details of the entry chosen in the dropdown, together with the remaining count
		// and yield figures.
		setInfo(e.Data as JSONNode);
	}

	public void Php_29_7 (EventData e) {
		setPurse(e);
	}
	
	public void Php_29_8 (EventData e) {
		setPurse(e);
	}
	
	public void Php_29_9 (EventData e) {
		setPurse(e);
	}
	
	/// <summary>
	/// Redraws the red dot from the current `redDot`, passes `content.purse` to
	/// `_root.RefreshPurse`, and then redraws the header from `_root.UserInfo`.
	/// </summary>
	public void setPurse(EventData e) {	
		setDotShow();	
		JSONNode ret = (JSONNode)e.Data;
		JSONNode content = ret ["content"];
		_root.RefreshPurse(content["purse"]);
		setUserInfo(_root.UserInfo);
	}
	
	/// <summary>
	/// Keeps only log entries whose `user_id` equals the current user's id. After a removal, `j--`
	/// makes the entry that moved into slot j get checked too. For example, [me, other, me] drops
	/// index 1 and then checks the old index 2 at j = 1.
	/// </summary>
	public void Php_29_11 (EventData e) {
		JSONArray flyingInfo = (e.Data as JSONNode)["content"]["flyingloglist"] as JSONArray;
		for(int j = 0; j < flyingInfo.Count; j++) {
			JSONNode jSONNode = flyingInfo[j];
			string userId = (string)jSONNode["user_id"];
			if(!userId.Equals((string)(_root.UserInfo["id"]))) {
				flyingInfo.Remove(jSONNode);
				j--;
			}
		}
		
		// An empty list after filtering shows a tip instead of opening the journal.
		if(flyingInfo.Count > 0) {
		  setJournal (flyingInfo);
		  Viewer.journal.SetActive(true);
		}else {
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10318));
		}
	}
	
	/// <summary>
	/// Removes the old rows first, then creates one row per entry, 145 units apart; for example,
	/// the third row (i = 2) sits at y -290.
	/// </summary>
	public void setJournal(JSONArray _data) {
		clearjournal();
		for(int i = 0 ; i < _data.Count; i ++) {
			Transform go1 = Instantiate(Viewer.journalItem) as Transform;
			go1.parent    = Viewer.jourbalScro;
			go1.name      = i + string.Empty;
			go1.localPosition = new Vector3(0 ,-145*i,0);
			go1.localScale = new Vector3(1,1,1);
			
			C_JournalItem _control = new C_JournalItem();
			_control.Build(go1.gameObject, transform);
			_control.Modeler.init(_data[i]);
			journalitem.Add(_control);
		}
	}
	
	/// <summary>
	/// Destroys every journal row controller before emptying the list, so no row objects are left
	/// behind.
	/// </summary>
	public void clearjournal() {
		for(int i = 0 ; i< journalitem.Count ;i++) {
			C_JournalItem _control = journalitem[i];
			_control.Destroy();
		}
		journalitem.Clear();
	}
	
	/// <summary>
	/// Refreshes `normal`/`gold`, `redDot` and the status as `Php_29_1` does, but reconciles the
	/// existing rows instead of appending new ones. The row work for a tab runs only when it is the
	/// current tab and `Socket_id` is on that tab's side of the threshold.
	/// </summary>
	public void Php_29_10 (EventData e) {
		normal = (e.Data as JSONNode)["content"]["normalflying"];
		gold = (e.Data as JSONNode)["content"]["goldflying"];
		//状态刷新
		string normalTemp = (string)normal;
		string goldTemp = (string)gold;
		//小红点
		if(normalTemp == "null" && goldTemp == "null") {
			redDot = 2;
		}else if(normalTemp != "null" && goldTemp != "null") {
			redDot = 0;
		}else {
			redDot = 1;
		}
		setDotShow();
	
		setstate(e.Data as JSONNode);
		if(Dragonswitch) {
			if(selecttab == 0) {
				freshWin1();
			}else if(selecttab == 2) {
				freshWin2();
			}
		}
		if(CurTab == 0 && Socket_id <= 50004) {
			JSONArray flyinglist = (e.Data as JSONNode)["content"]["flyinglist"] as JSONArray;
			// For each entry, the loop searches `userFlyingIds` for its id. A `completetime` of 0
			// updates the matching row in place; any other value frees its slot and removes it
			// from `dragonList` and `userFlyingIds` at the same index. `break` keeps j below the
			// count on a match.
			for(int i = 0; i < flyinglist.Count; i++) {
				int j = 0;
				for(; j < userFlyingIds.Count; j++) {
					if(flyinglist[i]["id"].AsInt == int.Parse(userFlyingIds[j].ToString())) {
						if(flyinglist[i]["completetime"].AsInt == 0) {
							C_DragonItem _control = dragonList[j];
							//通知item
							if(CurTab == 0) {
								_control.Modeler.setinfo(CurTab, flyinglist[i], statu, position, curPage, cur_location1);
							}else if(CurTab == 2) {
								_control.Modeler.setinfo(CurTab, flyinglist[i], statu2, position, curPage, cur_location2);
								
							}
							if(Dragonswitch2) {
								SetwindowInfo(flyinglist[i]);
							}
						}else {
							for(int v = 0; v < 5; v++) {
								//聚集consort 刷新endPositon
								if(dragonList[j].ViewerGameObj.transform.localPosition == endPosition[v]) {
									// Freeing the matching slot lowers `nums` and marks the slot
									// empty, so `endPosition` keeps matching the remaining rows.
									nums --;
									endPosition[v] = new Vector3(-1,-1,-1);
								}
							}
							// Closes a window opened through `Show` only when the pushed location
							// equals the location that window is showing.
							if(Dragonswitch2 && showLocation == cur_location) {
								Viewer.DragonInfor.SetActive(false);
								Dragonswitch2 = false;
							}
							dragonList[j].Destroy();
							dragonList.RemoveAt(j);
							userFlyingIds.RemoveAt(j);
							count_flying --;
						}
						break;
					}
				}
				//true未被发现
				if(j >= userFlyingIds.Count) {
					//吸引 且做刷新亏
					if(j >= 5) {
						// j reaches the count when no row matches, and also when the last row was
						// just removed. In that second case `completetime` is non-zero, so nothing
						// is sent. An unknown id with `completetime` 0 triggers a fresh 29-1
						// request carrying the current ids as strings; the j >= 5 branch and the
						// other branch send the same request.
						if(flyinglist[i]["completetime"].AsInt == 0) {
							JSONArray temp = new JSONArray();
							for(int v = 0; v < userFlyingIds.Count; v ++) {
								temp[v] = userFlyingIds[v].ToString();
							}
							sendcode29_1(1, temp);
						}
					}else {//直接添加
						if(flyinglist[i]["completetime"].AsInt == 0) {
							JSONArray temp = new JSONArray();
							for(int v = 0; v < userFlyingIds.Count; v ++) {
								temp[v] = userFlyingIds[v].ToString();
							}
							sendcode29_1(1, temp);
						}
					}
				}
			}
		}
		// Does the same reconciliation for tab 2 with type 2 requests. Unlike the tab 0 block, it
		// never closes the window.
		if(CurTab == 2 && Socket_id >= 50005) {
			JSONArray flyinglist = (e.Data as JSONNode)["content"]["flyinglist"] as JSONArray;
			for(int i = 0; i < flyinglist.Count; i++) {
				int j = 0;
				for(; j < userFlyingIds.Count; j++) {
					if(flyinglist[i]["id"].AsInt == int.Parse(userFlyingIds[j].ToString())) {
						if(flyinglist[i]["completetime"].AsInt == 0) {
							C_DragonItem _control = dragonList[j];
							//通知item
							if(CurTab == 0) {
								_control.Modeler.setinfo(CurTab, flyinglist[i], statu, position, curPage, cur_location1);
							}else if(CurTab == 2) {
								_control.Modeler.setinfo(CurTab, flyinglist[i], statu2, position, curPage, cur_location2);
							}
							if(Dragonswitch2) {
								SetwindowInfo(flyinglist[i]);
							}
						}else {
							for(int v = 0; v < 5; v++) {
								//聚集consort 刷新endPositon
								if(dragonList[j].ViewerGameObj.transform.localPosition == endPosition[v]) {
									nums --;
									endPosition[v] = new Vector3(-1,-1,-1);
								}
							}
							dragonList[j].Destroy();
							dragonList.RemoveAt(j);
							userFlyingIds.RemoveAt(j);
							count_flying --;
						}
						break;
					}
				}
				//true未被发现
				if(j >= userFlyingIds.Count) {
					//吸引 且做刷新亏
					if(j >= 5) {
						if(flyinglist[i]["completetime"].AsInt == 0) {
							JSONArray temp = new JSONArray();
							for(int v = 0; v < userFlyingIds.Count; v ++) {
								temp[v] = userFlyingIds[v].ToString();
							}
							sendcode29_1(2, temp);
						}
					}else {//直接添加
						if(flyinglist[i]["completetime"].AsInt == 0) {
							JSONArray temp = new JSONArray();
							for(int v = 0; v < userFlyingIds.Count; v ++) {
								temp[v] = userFlyingIds[v].ToString();
							}
							sendcode29_1(2, temp);
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Works on each half in turn. A "null" node sets the status to 0 and, when that tab is
	/// current, stops its countdown and shows the idle text. Otherwise it reads the id, location
	/// and seconds, maps the status string, and restarts that tab's timer when the tab is current.
	/// Both timers are cancelled before starting one, so only one writes `flyTime`.
	/// </summary>
	public void setstate(JSONNode data) {
		string normalTemp = (string)(data ["content"]["normalflying"]);
		if(normalTemp == "null") {
			statu = 0;
			if (CurTab == 0) {   //当前是普通界面要刷新计时条
					CancelInvoke("Timer1");
					CancelInvoke("Timer2");
					Viewer.flyTime.text = _root.getLanguageByCode(10319);
					reminedtime1 = 0;					
			}
		}else {
			string statu1       		= (string)(data ["content"]["normalflying"]["flyingstatus"]);
			cur_fly_id1 				= data ["content"]["normalflying"]["flying_id"].AsInt;
			cur_location1				= data ["content"]["normalflying"]["location"].AsInt;
			reminedtime1                = data ["content"]["normalflying"]["remainseconds"].AsInt;
			if(statu1 == "normal") {
				statu = 1;
			}else if(statu1 == "help") {
				statu = 2;
			}
			if(CurTab == 0) {
				CancelInvoke("Timer1");
				CancelInvoke("Timer2");
				// `InvokeRepeating` with delay 0 and rate 1 ticks at once and then every second.
				InvokeRepeating("Timer1", 0,1);
			}			
		}
		
		string goldTemp = (string)(data ["content"]["goldflying"]);
		if(goldTemp == "null") {
			statu2 = 0;
			if(CurTab == 2) {
				CancelInvoke("Timer1");
				CancelInvoke("Timer2");				
				Viewer.flyTime.text = _root.getLanguageByCode(10319);
				reminedtime2 = 0;
			}
		}else {
			string goldStatu   			= (string)(data ["content"]["goldflying"]["flyingstatus"]);
			cur_fly_id2 				= data ["content"]["goldflying"]["flying_id"].AsInt;
			cur_location2				= data ["content"]["goldflying"]["location"].AsInt;
			reminedtime2                = data ["content"]["goldflying"]["remainseconds"].AsInt;
			if(goldStatu == "gold") {
				statu2 = 1;
			}else if(goldStatu == "help") {
				statu2 = 2;
			}
			if(CurTab == 2) {
				CancelInvoke("Timer2");
				CancelInvoke("Timer1");
				InvokeRepeating("Timer2", 0, 1);
			}	
		}
	}
	
	/// <summary>
	/// Shows the current value and then decrements it. For example, 3 shows 3, 2 and 1, then stops
	/// on the next tick with the idle text. While `statu` is 0 the text is left unchanged, but the
	/// count still runs down.
	/// </summary>
	public void Timer1() {
		if (reminedtime1 <= 0) {
			CancelInvoke("Timer1");
			Viewer.flyTime.text = _root.getLanguageByCode(10319);
		} else {
			if (statu == 1) {
				Viewer.flyTime.text = _root.getLanguageByCode(10320) + "\n" +
						StringUtil.getFormatTime(reminedtime1);
			}else if (statu == 2) {
				Viewer.flyTime.text = _root.getLanguageByCode(10321) + "\n" +
						StringUtil.getFormatTime(reminedtime1);
			}
			reminedtime1--;
		}
	}

	/// <summary>
	/// `time1` 2 shows 2 and then 1 formatted, and the next tick writes "00:00:00" and stops.
	/// </summary>
	public void Timer3() {
		if (time1 <= 0) {
			CancelInvoke("Timer3");
			Viewer.time.text = "00:00:00";
		} else {
			Viewer.time.text = StringUtil.getFormatTime(time1);
			time1--;
		}
	}
	
	/// <summary>
	/// Also cancels `Timer1` when it finishes, so neither timer keeps writing `flyTime`.
	/// </summary>
	public void Timer2() {
		if (reminedtime2 <= 0) {
			CancelInvoke("Timer2");
			CancelInvoke("Timer1");
			Viewer.flyTime.text = _root.getLanguageByCode(10319);
		} else {
			if (statu2 == 1) {
				Viewer.flyTime.text = _root.getLanguageByCode(10320) + "\n" +
						StringUtil.getFormatTime(reminedtime2);
			}else if (statu2 == 2) {
				Viewer.flyTime.text = _root.getLanguageByCode(10321) + "\n" +
						StringUtil.getFormatTime(reminedtime2);
			}
			reminedtime2--;
		}
	}
	
	public void Timer4() {
		if (time2 <= 0) {
			CancelInvoke("Timer4");
			Viewer.time.text = "00:00:00";
		} else {
			Viewer.time.text = StringUtil.getFormatTime(time2);
			time2--;
		}
	}
	/// <summary>
	/// Appends one row per entry and sets `nums` to this reply's count. An empty reply after
	/// `on_moreDragon_click` shows a tip and steps `curPage` back; any other empty reply does
	/// nothing.
	/// </summary>
	public void setDragonList(JSONArray flyinglist) {
		int  count		= flyinglist.Count;
		nums 			= count;
		if(count == 0 && IsNot) {
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10322));
			curPage--;
			temp = false;
			IsNot = false;
			return;
		}else if(count == 0) {
			return;
		}
		
				
		Transform go1;
		int        user		= userFlyingIds.Count;

		// The page is the number of rows already held divided by 5, computed once, so every row
		// from this reply uses that page offset.
		curPage = userFlyingIds.Count/5;
		for (int i = 0; i < count; i++) {			
			go1 				= Instantiate(Viewer.DragonItem) as Transform;
			go1.parent		    = Viewer.scrollView;
			// (existing + i + 1) % 5 picks one of five fixed spots, shifted 595 units per page.
			// For example, with 5 rows held and i 0, the page is 1 and the remainder is 1, giving
			// (407, 25).
			if((user + i + 1)%5 == 0){
				position             = new Vector3(230+curPage*595,-246,0);
			}else if((user + i + 1)%5 == 1){
				position             = new Vector3(-188+curPage*595,25,0);
			}else if((user + i + 1)%5 == 2){
				position             = new Vector3(204+curPage*595,16,0);
			}else if((user + i + 1)%5 == 3){
				position             = new Vector3(0+curPage*595,-116,0);
			}else if((user + i + 1)%5 == 4){
				position             = new Vector3(-188+curPage*595,-275,0);
			}		
			go1.localScale	    = new Vector3(0.8f,0.8f,0.8f);
			C_DragonItem _control = new C_DragonItem();
			_control.Build(go1.gameObject, transform);
			//更新窗口还是刷新界面
			if(CurTab == 0) {
				// The row takes the current tab's status and own location so it can draw its own
				// state.
				_control.Modeler.setinfo(CurTab, flyinglist[i],statu,position,curPage,cur_location1);
			}else if(CurTab == 2) {
				_control.Modeler.setinfo(CurTab, flyinglist[i],statu2,position,curPage,cur_location2);
			}
			count_flying ++;
			dragonList.Add(_control);
			userFlyingIds.Add(flyinglist[i]["id"].AsInt);
			// Slots are recorded by the index within this reply, not by the overall row count.
			endPosition[i] = position;
		}
		IsNot = false;
		Viewer.grid.UpdatePosition();
	}
	
	/// <summary>
	/// Destroys all rows and empties `id_temp`, `dragonList` and `userFlyingIds` together, then
	/// marks all five slots empty and zeroes `nums`. It does not reset `count_flying` or `curPage`;
	/// `onAirLineChange` does that.
	/// </summary>
	public void clearList() {
		for(int j = 0; j < id_temp.Count; j ++) {
			id_temp.Remove(j);
		}
		
		int     count		= dragonList.Count;
		C_DragonItem _control;
		for ( int i = 0; i < count; i ++ ) {
			_control = dragonList[i];
			_control.Destroy();
		}	
		dragonList.Clear();
		for(int j = 0 ;j < userFlyingIds.Count; j ++) {
			userFlyingIds.RemoveAt(j);
		}
		userFlyingIds.Clear();

		for(int i = 0 ; i < 5 ; i ++ ){
			endPosition[i] = new Vector3(-1,-1,-1);
		}
		nums =0;
	}
	
	/// <summary>
	/// Reads the remaining count and id, stops every window timer, and then splits `info` on
	/// commas. Field 0 is T, field 1 is W in seconds, and field 3 is `fight_id`, which `sethead`
	/// later passes to helper rows.
	/// </summary>
	public void setInfo (JSONNode Data) {
		Viewer.reminedNum.gameObject.SetActive(true);
		Viewer.reminedNum.text = _root.getLanguageByCode(10323) + (string)Data["content"]["flyinginfo"]["remainnums"];
		remindeFlyingNum = Data["content"]["flyinginfo"]["remainnums"].AsInt;
		fly_id = Data["content"]["flyinginfo"]["id"].AsInt;
		CancelInvoke("Timer3");
		CancelInvoke("Timer4");
		CancelInvoke("Clock");
		Viewer.time.text = "00:00:00";
		int detailed;
		int   N  = _root.UserInfo["level"].AsInt;
		int   T  = 0;
		int   W  = 0;
		
		string   info = (string)Data["content"]["flyinginfo"]["info"];
		string [] arr = info.Split(new char[] { ','});
		//产量
		W = int.Parse(arr[1]);
		T = int.Parse(arr[0]);
		fight_id = int.Parse(arr[3]);
		//龙珠显示产量为跑完全程的单位小时产量
		float temp = (0.25f + _root.UserInfo["level"].AsInt*0.005f) * int.Parse(arr[0])*6;
		// With level 10 and T = 100, the production shown is (0.25 + 0.05) × 100 × 6 = 180.
		Viewer.production.text = temp.ToString()+ "[ffff00]" + _root.getLanguageByCode(10548);
		//收益时间
		Viewer.profit_time.text = _root.getLanguageByCode(10307)+ "[ff0000]" +int.Parse(arr[1])/3600 + "[ffffff]" + _root.getLanguageByCode(10259);
		// With level 10, T = 100 and W = 7200, this gives (0.3 × 100 × 7200) / 10 = 2160. The line
		// above shows W as 7200 / 3600 = 2 whole hours.
		detailed = (int)(((0.25+N*0.005)*T*W)/10);
		Viewer.profit.text = _root.getLanguageByCode(10306) + detailed +"[ffff00]" + _root.getLanguageByCode(10014);
	}
	
	/// <summary>
	/// Starts `Timer3` or `Timer4` from the current tab's remaining seconds. The profit uses the
	/// occupier's level from `userinfo`, while the production uses the current user's level. A
	/// positive `extends` value also raises `goldNum` from 10 to 20.
	/// </summary>
	public void setFlyingInfo(JSONNode data) {
		int     level 		= data ["userinfo"]["level"].AsInt;
		int     quantity 	= data ["quantity"].AsInt;
		int     maxworkseconds = data ["maxworkseconds"].AsInt;
		int     gold = 0;
		if(selecttab == 0) {
			time1 = reminedtime1;
			CancelInvoke("Timer3");
			CancelInvoke("Timer4");
			CancelInvoke("Clock");
			InvokeRepeating("Timer3", 0,1);
		}else if(selecttab == 2) {
			time2 = reminedtime2;
			CancelInvoke("Timer3");
			CancelInvoke("Timer4");
			CancelInvoke("Clock");
			InvokeRepeating("Timer4", 0,1);
		}
		gold = (int)(((0.25+level*0.005)*maxworkseconds*quantity)/10);
		//产出
		float temp = (0.25f + _root.UserInfo["level"].AsInt*0.005f) * int.Parse((string)data["quantity"])*6;
		Viewer.production.text = temp.ToString()+ "[ffff00]" + _root.getLanguageByCode(10548);
		
		Viewer.occupier_name.text = (string)data["userinfo"]["nickname"];
		Viewer.occupier_lev.text  =  "Lv." + (string)data["userinfo"]["level"];
		int extend = data ["extends"].AsInt;
		if(extend > 0) {
			Viewer.extend.text = _root.getLanguageByCode(10305) + (string)data["extends"]+ _root.getLanguageByCode(10255);
			Viewer.goldNum.text = 20 + string.Empty;
		}else {
			Viewer.extend.text = string.Empty;
		}
		JSONArray   helpdata = data ["helpdata"] as JSONArray;
		Viewer.profit.text        = _root.getLanguageByCode(10306) + gold+"[ffff00]" + _root.getLanguageByCode(10014);
		Viewer.profit_time.text   = _root.getLanguageByCode(10307) + "[ff0000]" +maxworkseconds/3600+ "[ffffff]" + _root.getLanguageByCode(10259);
		int k = helpdata.Count;
		int count         = k;
		if(k > 0) {
			// Writes one helper name per entry, using element 1 of each helper array.
			Viewer.num.text 			= k + "/"+ maxHelp;
			for(int i = 0 ; i < k ;i++) {
				JSONArray value   		  = helpdata[i] as JSONArray;
				Viewer.helpers[i].text    = (string)value[1];
			}	
		}
	}
	
	/// <summary>
	/// `e.Data` must be a boxed int; anything else makes the cast throw.
	/// </summary>
	public void ShowSocketId (EventData e) {
		Socket_id = (int)e.Data;
	}
	
	/// <summary>
	/// Sends the same 29-10 request as `Socket_29_1`, but leaves `Socket_id` unchanged.
	/// </summary>
	public void UserFlyingId (EventData e) {
		for(int i = 0; i < socket_flying_id.Count; i++) {
			socket_flying_id.Remove(i);
		}
		socket_flying_id.Add(e.Data as JSONNode);
		JSONNode msgSend = new JSONClass();
		msgSend["code"] = "29-10";
		msgSend["data"]  = new JSONClass();
		msgSend["data"]  ["user_flying_ids"]  = socket_flying_id;	
		_root.NetProxyInc.send_to_socket_php(msgSend,true);
	}
	
	public void ShowLocation (EventData e) {
		showLocation = (int)e.Data;
	}
	
	/// <summary>
	/// Opens the window for a single row's data. It sets `Dragonswitch2` so that `Php_29_10` keeps
	/// the window current and can close it.
	/// </summary>
	public void Show (EventData e) {	
		Dragonswitch2 = true;
		Viewer.DragonInfor.SetActive(true);
		SetwindowInfo(e.Data as JSONNode);	
	}
	
	/// <summary>
	/// Hides all buttons, then reads the location and id and queries `sg_flying` for the id. If
	/// several rows match, the last row's `info` wins; if none match, `_info` keeps its previous
	/// value. The buttons shown depend on the tab status and on whether this location is the
	/// player's own, and `setdata` then fills the details.
	/// </summary>
	public void SetwindowInfo (JSONNode _data) {
		Viewer.goldNum.text = 10 + string.Empty;
		Viewer.button6Spr.transform.localPosition = new Vector3(-91,-286,0);
		Viewer.goldSprite.gameObject.SetActive(false);
		Viewer.button1Spr.gameObject.SetActive(false);
		Viewer.button2Spr.gameObject.SetActive(false);
		Viewer.button3Spr.gameObject.SetActive(false);
		Viewer.button4Spr.gameObject.SetActive(false);
		Viewer.button5Spr.gameObject.SetActive(false);
		Viewer.button6Spr.gameObject.SetActive(false);
		Viewer.grabHelper.gameObject.SetActive ( false);
		Viewer.label.gameObject.SetActive(false);
		Viewer.owner.SetActive(true);
		Viewer.assit.SetActive(true);
		Viewer.des.SetActive(false);
		Viewer.reminedNum.gameObject.SetActive(false);
		Viewer.kind1Spr.gameObject.SetActive(false);
		Viewer.kind3Spr.gameObject.SetActive(false);
		Viewer.title.text = _root.getLanguageByCode(10317);
		Viewer.helpers [0].text = string.Empty;
		Viewer.helpers [1].text = string.Empty;
		Viewer.helpers [2].text = string.Empty;
		Viewer.extend.text = string.Empty;
		cur_location	= _data["location"].AsInt;
		flying_id = _data ["flying_id"].AsInt;
		string sqlstr = "SELECT * FROM sg_flying WHERE id IN (" + flying_id + ") ";
		SQLiteQuery qr = new SQLiteQuery (_root.ConnDBInc.DB, sqlstr);
		while(qr.Step()) {
			_info     = qr.GetString("info");
		}	
		qr.Release();
		string [] temp =  _info.Split(new char[]{','});
		// A `maxHelp` of 0 shows only `button6`, moved to x -4; any other value also shows
		// `button4`.
		maxHelp = int.Parse(temp[4]);
		Viewer.num.text = 0 + "/"+ maxHelp;
		if(CurTab == 0) {
			Viewer.kindlabel.text = _root.getLanguageByCode(10302);
			if(statu == 0) {
				if(maxHelp >0) {
					Viewer.button6Spr.gameObject.SetActive(true);
					Viewer.button4Spr.gameObject.SetActive(true);
				}else {
					Viewer.button6Spr.gameObject.SetActive(true);
					Viewer.button6Spr.transform.localPosition = new Vector3(-4,-286,0);
				}
			}else if(statu ==1 ) {
				if(cur_location1 == cur_location) {
					Viewer.button1Spr.gameObject.SetActive(true);
					Viewer.button2Spr.gameObject.SetActive(true);
					Viewer.label.gameObject.SetActive(true);
					// For the player's own entry, `Clock` counts down from that tab's remaining
					// seconds when `setdata` starts it.
					time = reminedtime1;
				}else {
					Viewer.grabHelper.gameObject.SetActive(true);
				}
			}else if(statu == 2 && cur_location1 == cur_location) {
				Viewer.button5Spr.gameObject.SetActive(true);
			}
		}else if(CurTab == 2){
			Viewer.kindlabel.text = _root.getLanguageByCode(10303);
			if(statu2 == 0) {
				if(maxHelp >0) {
				Viewer.button6Spr.gameObject.SetActive(true);
				Viewer.button4Spr.gameObject.SetActive(true);
				}else {
					Viewer.button6Spr.gameObject.SetActive(true);
					Viewer.button6Spr.transform.localPosition = new Vector3(-4,-286,0);
				}
			}else if(statu2 ==1 ) {
				if(cur_location2 == cur_location) {
					Viewer.button1Spr.gameObject.SetActive(true);
					Viewer.button2Spr.gameObject.SetActive(true);
					Viewer.label.gameObject.SetActive(true);
					time = reminedtime2;
				}else {
					Viewer.grabHelper.gameObject.SetActive(true);
				}
			}else if(statu2 == 2 && cur_location2 == cur_location) {
				Viewer.button5Spr.gameObject.SetActive(true);
			}
		}	
		setdata (_data,cur_location);
	}
	
	public void ShowTime (EventData e) {   
		time = (int)e.Data;
	}
	
	/// <summary>
	/// Restarts `Clock` and cancels `Timer3`/`Timer4`, so only one timer writes `Viewer.time`. It
	/// saves the owner id for `on_button6_click` and the helper count for `on_grabHelper_click`,
	/// then builds helper rows, or clears them when there are none.
	/// </summary>
	public void setdata(JSONNode data,int cur_Location) {
		CancelInvoke("Clock");
		CancelInvoke("Timer3");
		CancelInvoke("Timer4");
		InvokeRepeating("Clock", 0, 1);
		user_fight_id = data["user_id"].AsInt;
		int     level 		= data ["userinfo"]["level"].AsInt;
		int     quantity 	= data ["quantity"].AsInt;
		int     maxworkseconds = data ["maxworkseconds"].AsInt;
		int     gold = 0;
		setFlyName(flying_id + "");
		gold = (int)(((0.25+level*0.005)*maxworkseconds*quantity)/10);
		//产出
		float temp = (0.25f + _root.UserInfo["level"].AsInt*0.005f) * int.Parse((string)data["quantity"])*6;
		Viewer.production.text = temp.ToString()+ "[ffff00]" + _root.getLanguageByCode(10548);
		Viewer.occupier_name.text = (string)data["userinfo"]["nickname"];
		Viewer.occupier_lev.text  =  "Lv." + (string)data["userinfo"]["level"];
		int extend = data ["extends"].AsInt;
		if(extend > 0) {
			Viewer.extend.text = _root.getLanguageByCode(10305) + (string)data["extends"]+ _root.getLanguageByCode(10255);
			Viewer.goldNum.text = 20 + string.Empty;
		}else {
			Viewer.extend.text = string.Empty;
		}
		JSONArray   helpdata = data ["helpdata"] as JSONArray;
		Viewer.profit.text        = _root.getLanguageByCode(10306) + gold+"[ffff00]" + _root.getLanguageByCode(10014);
		Viewer.profit_time.text   = _root.getLanguageByCode(10307) + "[ff0000]" +maxworkseconds/3600+ "[ffffff]" + _root.getLanguageByCode(10259);
		int k = helpdata.Count;
		help_num = k;
		if(k > 0) {
			Viewer.num.text 			= k + "/"+ maxHelp;
			for(int i = 0 ; i < k ;i++) {
				JSONArray value   		  = helpdata[i] as JSONArray;
				Viewer.helpers[i].text    = (string)value[1];
			}	
			sethead(helpdata,flying_id,cur_Location);
		}else {
			clear();
		}	
	}
	
	/// <summary>
	/// Counts `time` down once per second. At zero or below it stops all three window timers and
	/// empties the label.
	/// </summary>
	public void Clock() {
		if (time <= 0) {
			CancelInvoke("Clock");
			CancelInvoke("Timer3");
			CancelInvoke("Timer4");
			Viewer.time.text = string.Empty;
		} else {
			Viewer.time.text = StringUtil.getFormatTime(time);
			time--;
		}
	}
	
	/// <summary>
	/// Clears the old rows first, so repeated calls do not stack them. Each row is finally placed
	/// at x 35 and y = 140 − 80i; for example, i = 2 lands at y −20.
	/// </summary>
	public void sethead (JSONArray helpdata,int flying_id,int curlocation) {
		clear();
		Transform consortItem;
		C_headItem    _control;
		int k = helpdata.Count;
		for(int i = 0 ; i < k ; i++) {
			JSONArray value   		  = helpdata[i] as JSONArray;
			consortItem = Instantiate(Viewer.Item) as Transform;
			consortItem.parent = Viewer.ScrollView.transform;
			if(i % 2 == 0) {
				consortItem.localPosition = new Vector3(35,140 - 140*i,0);
			}else {
				consortItem.localPosition = new Vector3(240,140 - 70*(i-1),0);
			}
			consortItem.localPosition = new Vector3(35,140 - 80*i,0);
			consortItem.localScale    = Vector3.one;
			
			_control = new C_headItem();
			_control.Build(consortItem.gameObject, transform);
			// Each row receives its helper array, the entry id and location, and the `fight_id`
			// saved by `setInfo`.
			_control.Modeler.setinfo(value,flying_id,curlocation,fight_id);
			helpData.Add(_control);
		}
	}
	//清空数据     
	public void clear () {
		// Destroys every helper row before emptying `helpData`, so `sethead` always starts from an
		// empty list.
		int     count		= helpData.Count;
		C_headItem _control;
		for ( int i = 0; i < count; i ++ ) {
			_control = helpData[i];
			_control.Destroy();
		}
		helpData.Clear();
	}
	
	/************************************************************************/
	/* 	
	 * type 1:坑列表飞龙
     * type 2:公会列表飞龙
     * userFlying_id
	 */
	/************************************************************************/
	private void sendcode29_1 (int type, JSONArray user_flying_ids) {
		// Wraps the type (1 for tab 0, 2 for tab 2) and the known ids under `data`. The reply is
		// handled by `Php_29_1`.
		JSONNode reqInfo = new JSONClass();
		reqInfo["code"] = "29-1";
		reqInfo["data"]    = new JSONClass();
		reqInfo["data"]   ["type"].AsInt = type;
		reqInfo["data"]   ["user_flying_ids"] = user_flying_ids;
		_root.NetProxyInc.send_to_socket_php(reqInfo,true);
	}
	
	/// <summary>
	/// The 29-5, 29-7 and 29-8 senders put their ids (and, for 29-8, the location) under `data`,
	/// and each reply goes to `setPurse`.
	/// </summary>
	private void sendcode29_5 (int flyingId) {
		JSONNode reqInfo = new JSONClass();
		reqInfo["code"] = "29-5";
		reqInfo["data"]    = new JSONClass();
		reqInfo["data"]   ["flying_id"].AsInt = flyingId;
		_root.NetProxyInc.send_to_socket_php(reqInfo,true);
	}
	
	//flying_id
	private void sendcode29_7 (int flyingId) {
		JSONNode reqInfo = new JSONClass();
		reqInfo["code"] = "29-7";
		reqInfo["data"]    = new JSONClass();
		reqInfo["data"]   ["flying_id"].AsInt = flyingId;
		_root.NetProxyInc.send_to_socket_php(reqInfo,true);
	}
	
	private void sendcode29_8 (int flyingId,int location) {
		JSONNode reqInfo = new JSONClass();
		reqInfo["code"] = "29-8";
		reqInfo["data"]    = new JSONClass();
		reqInfo["data"]   ["flying_id"].AsInt = flyingId;	
		reqInfo["data"]   ["location"].AsInt = location;	
		_root.NetProxyInc.send_to_socket_php(reqInfo,true);
	}
	//小红点
	public void setDotShow() {
		// Hides the dot when `redDot` is 0; otherwise shows the count. For example, it shows 2
		// when both `normal` and `gold` were "null".
		if(redDot == 0) {
			Viewer.RedDotT.gameObject.SetActive(false);
		}else {
			Viewer.HintNum.text = redDot.ToString();
			Viewer.RedDotT.gameObject.SetActive(true);
		}
	}
}
