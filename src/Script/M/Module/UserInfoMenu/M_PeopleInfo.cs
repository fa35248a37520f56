/*
 * Keeps the player header panel in step with server data. init binds the panel's button clicks,
 * registers handlers on EventCenter by method name, fills the view from _root.UserInfo and starts
 * the countdowns. setInfo reads the regen timers, runs a one-second timeCount that requests user
 * info (code 11-1) when a timer runs out, and also polls every 60 seconds; setUIInfo writes the
 * labels and stores the node back in _root.UserInfo. Other one-second InvokeRepeating loops drive
 * the army fight, login-day and online-reward countdowns. Socket pushes update guild state, red
 * tips and team copy invitations.
 */
using UnityEngine;
using SimpleJSON;
public class M_PeopleInfo : ModelBase {

	public V_PeopleInfo Viewer;
	public C_PeopleInfo Controler;

	/// <summary>
	/// Seconds to the next physical point and until physical is full, read from physicaldata[0] and
	/// [1]; timeCount lowers both once per tick.
	/// </summary>
	public int physicalNextTime;
	public int physicalFullTime;
	public int enduranceNextTime;
	public int enduranceFullTime;
	/// <summary>
	/// Remaining online-reward seconds as of the moment stored in onlineRealtime; the live value is
	/// this minus the elapsed real time, so 300 with 120 s elapsed gives 180.
	/// </summary>
	private int onlineTimeCount;
	private float onlineRealtime;

	/// <summary>
	/// Lowered by one on each tick rather than measured against the clock, unlike the login-day and
	/// online timers.
	/// </summary>
	private int armyFightCountTime;
	private string armyFightState;

	public delegate void OnArmyFightCountDown(string _state, int _time);
	/// <summary>
	/// Called each second with the fight state and the seconds left; it stays null when nothing
	/// listens.
	/// </summary>
	public OnArmyFightCountDown ArmyFightTime;

	private int loginDaysCountTime;
	private float loginDaysRealTime;
	public delegate void OnLoginDaysCountDown(int _time);
	public OnLoginDaysCountDown LoginDaysTime;

	/// <summary>
	/// Filled by Socket_43_5 and sent back by on_join_guildCopy when the player accepts.
	/// </summary>
	private string team_copy_team_id;
	/// <summary>
	/// Set only when this panel sends 43-5, so Php_43_5 opens the captain view only for a join that
	/// started here.
	/// </summary>
	private bool guildCopyAcceptHere = false;

	#region init
	public void init (){
		Viewer.BgClick.onClick.Add (new EventDelegate(this, "on_BgClick", new EventData(this, null)));
		Viewer.OnlineRewardBtn.onClick.Add (new EventDelegate(this, "on_OnlineRewardBtn_click", new EventData(this, null)));
		Viewer.GuildCopyInvacationBtn.onClick.Add (new EventDelegate(this, "on_GuildCopyInvacation_click", new EventData(this, null)));
		Viewer.VIPBtn.onClick.Add (new EventDelegate(this,"on_vip_click", new EventData(this, null)));

		// Each name registered here matches a handler method of this class with the same name.
		EventCenter.instance().asyn_add(this,"Php_11_1");
		EventCenter.instance().asyn_add(this,"Php_37_2");//在线领奖信息
		EventCenter.instance().asyn_add(this,"Php_11_4");
		EventCenter.instance().asyn_add(this, "RefreshUserInfo");

		EventCenter.instance().asyn_add(this,"Socket_36_1");//联盟事件推送
		EventCenter.instance().asyn_add(this, "Socket_43_5");//邀请组队副本
		EventCenter.instance().asyn_add(this, "Php_43_5");//邀请组队副本
		EventCenter.instance().asyn_add(this, "Socket_10_2");
		EventCenter.instance().asyn_add(this, "Socket_11_1");
		EventCenter.instance().asyn_add(this, "Socket_11_4");

		// The view and timers are filled last, after the click bindings and event handlers are in
		// place.
		setInfo(_root.UserInfo);
		setOnlineInfo ();
		initArmyFightInfo ();
		initLoginDaysInfo ();
	}
	#endregion

	#region ui listener
	public void on_BgClick(EventData e){
		C_UserInfo _modeler = new C_UserInfo();
		_root.MVCManagerInc.add_control("C_UserInfo",_modeler);
	}

	private void initArmyFightInfo(){
		JSONNode _data = _root.TeamFightInfo;
		// Runs only with team fight data present and the teamfight module flag on.
		if (_data != null && !_root.json_is_null (_data) && _root.Modules["teamfight"].AsBool) {
			armyFightState = _data["status"].Value;
			// In prepare the countdown targets the start; in any other state it targets the end.
			if(armyFightState == "prepare"){
				armyFightCountTime = _data["startremainseconds"].AsInt;
			}else{
				armyFightCountTime = _data["endremainseconds"].AsInt;
			}

			// The IsInvoking guard stops repeated calls from stacking extra ticks.
			if(armyFightCountTime > 0 && !IsInvoking ("count_down_army_time")){
				InvokeRepeating("count_down_army_time", 0, 1);
			}
		}
	}
	/// <summary>
	/// Reports the value before lowering it, so a listener sees 3, 2, 1, 0; at 0 it requests 11-4
	/// for fresh status and stops ticking.
	/// </summary>
	public void count_down_army_time(){
		if(ArmyFightTime != null){
			ArmyFightTime(armyFightState, armyFightCountTime);
		}
		if(armyFightCountTime == 0){
			send_php_11_4();
			CancelInvoke("count_down_army_time");
		}else{
			armyFightCountTime--;
		}
	}

	private void initLoginDaysInfo(){
		JSONNode _data = _root.LoginDaysInfo;
		if (_data != null && !_root.json_is_null (_data) && _root.Modules["opengift"].AsBool) {
			loginDaysCountTime = _data["purplecard"]["remainseconds"].AsInt;
			if(loginDaysCountTime > 0){
				// Keeps the start time so each tick works from real elapsed time and missed ticks
				// do not add drift.
				loginDaysRealTime = RealTime.time;
				if(!IsInvoking ("count_down_loginday_time")){
					InvokeRepeating("count_down_loginday_time", 0, 1);
				}
			}else if (_data["purplecard"]["status"].Value == "finished"){
				EventCenter.instance().asyn_send(this,"setLoginDaysInfo",null);
			}
		}
	}
	private void count_down_loginday_time(){
		// Example: 100 s stored and 30.6 s elapsed gives (int)30.6 = 30, so 70 is reported.
		int _remainTime = loginDaysCountTime - (int)(RealTime.time - loginDaysRealTime);
		// Once the value goes negative the loop stops, so a listener never receives a negative
		// time.
		if(_remainTime >= 0){
			if(LoginDaysTime != null){
				LoginDaysTime(_remainTime);
			}
		}else{
			CancelInvoke("count_down_loginday_time");
		}
	}

	public void on_OnlineRewardBtn_click(EventData e){
		C_OnlineReward _control = new C_OnlineReward();
		_root.MVCManagerInc.add_control("C_OnlineReward",_control);
		// Remaining online time, clamped at 0; the reward panel is given this value plus one.
		int _remainTime = onlineTimeCount - (int)(RealTime.time - onlineRealtime);
		_remainTime = _remainTime > 0? _remainTime : 0;

		_control.Modeler.passRewardInfo(_root.OnlineGiftInfo, _remainTime + 1);
		Viewer.OnlinerewardRed.SetActive(false);
	}

	public void on_GuildCopyInvacation_click(EventData e){
		// The invite button hides at once; a tip panel is placed under the NGUI root with unit
		// scale at the origin, and its confirm action joins the copy.
		Viewer.GuildCopyInvacationBtn.gameObject.SetActive (false);
		Transform _tf = Instantiate(Viewer.TipsPanel) as Transform;
		_tf.parent = SceneConfig.instance().NGUIRoot;
		_tf.localScale = new Vector3(1,1,1);
		_tf.localPosition = new Vector3(0,0,0);
		TipPanel _item = _tf.GetComponent<TipPanel>();
		_item.setType(1);
		_item.confirm = on_Confirm_Click;
		_item.init ("提示", "有人邀请你参加联盟-镜像副本啦？点击加入吧");
	}
	private void on_Confirm_Click(){
		on_join_guildCopy ();
	}

	private void on_vip_click()
	{
		C_VIP _control = new C_VIP();
		_root.MVCManagerInc.add_control("C_VIP",_control);
	}

	#endregion

	#region get_user_info
	/// <summary>
	/// Called by the 60-second poll and by timeCount when a timer runs out.
	/// </summary>
	public void get_user_info() {
		SimpleJSON.JSONClass _resendData =  new SimpleJSON.JSONClass();
		_resendData["code"] = "11-1";
		_resendData["data"] = "";
		_root.NetProxyInc.send_to_socket_php(_resendData,false);
	}

	public void Php_11_1(EventData e){
		// Modules replace _root.Modules outright, while userinfo goes through setInfo, which
		// restarts timers and redraws.
		SimpleJSON.JSONNode _userinfo = (e.Data as SimpleJSON.JSONNode)["content"];
		_root.Modules = _userinfo ["modules"];
		setInfo(_userinfo["userinfo"]);

		_root.MVCManagerInc.send("C_UserInfo","checkInvoke");
	}
	#endregion

	#region delay invoke
	private void timeCount()
	{
		// Pre-decrement trace: full 2 and next 1 gives full 1 and next 0 on the first tick, which
		// sends a request; on the second tick full reaches 0 and sends again. After that the
		// values go negative and nothing is sent until setInfo reloads them.
		if(--physicalFullTime > 0){
			if(--physicalNextTime == 0){
				get_user_info();
			}
		}else if (physicalFullTime == 0){
			get_user_info();
		}
		if(--enduranceFullTime > 0){
			if(--enduranceNextTime == 0){
				get_user_info();
			}
		}else if (enduranceFullTime == 0){
			get_user_info();
		}

	}
	#endregion

	#region get_role_info
	public void setInfo(SimpleJSON.JSONNode userinfo){
		// Each timer array holds the next-point time at [0], the full time at [1] and the maximum
		// value at [2], which setUIInfo uses.
		physicalNextTime = userinfo["physicaldata"][0].AsInt;
		physicalFullTime = userinfo["physicaldata"][1].AsInt;
		enduranceNextTime = userinfo["endurancedata"][0].AsInt;
		enduranceFullTime = userinfo["endurancedata"][1].AsInt;
		// A positive timer starts timeCount; otherwise any running timeCount stops.
		if(physicalNextTime > 0 || physicalFullTime > 0 || enduranceNextTime > 0 || enduranceNextTime > 0){
			if(!IsInvoking("timeCount")){
				InvokeRepeating("timeCount", 0, 1);
			}
		}else{
			if(IsInvoking("timeCount")){
				CancelInvoke("timeCount");
			}
		}
		// The 60-second poll starts once, and its first request goes out after 60 s.
		if(!IsInvoking("get_user_info")){
			InvokeRepeating("get_user_info", 60, 60);
		}		
		setUIInfo(userinfo);
	}

	public void setOnlineBtnShowHide(bool _active){
		if(_root.OnlineGiftInfo != null){
			Viewer.OnlineRewardBtn.gameObject.SetActive(_active);
		}
	}

	private void setOnlineInfo(){
		SimpleJSON.JSONNode data = _root.RedModeulesInfo;
		// The red dot shows when the onlinereward count is above zero.
		if(data["onlinereward"] != null){
			bool _show = data["onlinereward"].AsInt > 0;
			Viewer.OnlinerewardRed.SetActive(_show);
		}
		
		if(_root.OnlineGiftInfo == null){
			Viewer.OnlineRewardBtn.gameObject.SetActive(false);
		}else{
			// Snapshots the remaining time and the real time; dealWithTime draws the label at
			// once, and ticking starts only if at least 1 s remains.
			int _seconds = _root.OnlineGiftInfo["remainseconds"].AsInt;
			onlineTimeCount = _seconds;
			onlineRealtime = RealTime.time;
			dealWithTime();
			if(onlineTimeCount >= 1 && !IsInvoking("RemainTimeCount"))
			{
				InvokeRepeating("RemainTimeCount",0,1);
			}
		}
	}
	
	private void setUIInfo(SimpleJSON.JSONNode userinfo){
		int _gender = userinfo["gender"].AsInt;
		// Gender 1 colours the name with the four-star colour; any other value uses five.
		int _stars = _gender == 1? 4:5;
		Hero heroInfo = _root.heroService.RoleHeroInfo;
		Viewer.Icon.spriteName = HeroUtil.getUserIconSpriteName (_gender);

		Viewer.Name.text = _root.getTextColorByStars(_stars)+(string)userinfo["nickname"];
		Viewer.Level.text = (string)userinfo["level"];
		Viewer.VipLevel.text = (string)userinfo["vip"];
		Viewer.Coin.text = (string)userinfo["copper"];
		Viewer.Gold.text = (string)userinfo["gold"];
		Viewer.Power.text = (string)userinfo["strength"];
		int newValue = userinfo["physical"].AsInt;
		float maxvalue = userinfo["physicaldata"][2].AsFloat;
		Viewer.Physical.text = newValue + "/" + maxvalue;
		
		newValue = userinfo["endurance"].AsInt;
		maxvalue = userinfo["endurancedata"][2].AsFloat;
		Viewer.Endurance.text = newValue + "/" + maxvalue;
		
		int _level = userinfo["level"].AsInt;
		// Shows the exp needed for the next level: level 15 reads column lv16, while level 200
		// stays at lv200.
		if(_level < 200) _level+=1;
		maxvalue = getLevelData(2,_level);
		newValue = userinfo["exp"].AsInt;
		Viewer.Exp.text = newValue + "/" + maxvalue;
		Viewer.ExpProgress.value = (1.0f*newValue)/maxvalue;
		// Stored as a string on the node so that maxexp carries into _root.UserInfo.
		userinfo["maxexp"] = maxvalue+"" ;

		_root.UserInfo = userinfo;
	}

	public void RefreshUserInfo(EventData e){
		SimpleJSON.JSONNode userinfo = (e.Data as SimpleJSON.JSONNode);
		setUIInfo(userinfo);
	}

	/// <summary>
	/// Reads column "lv"+level from the sg_levelup row with this id; with no row it returns 0, and
	/// with several rows the last one wins. The query is released after the loop.
	/// </summary>
	public static int getLevelData(int id, int level){
		string sql = "SELECT * FROM sg_levelup WHERE id = "+id;
		int level_data = 0;
		SQLiteQuery qr = new SQLiteQuery (ConnDB.ins.DB, sql); 
		while (qr.Step()) {
			level_data = qr.GetInteger("lv"+level);
		}
		qr.Release (); 
		return level_data;
	}

	#endregion

	#region  online(在线可以领礼物状态改变)
	
	public void Php_11_4(EventData e){
		// A null event is ignored; otherwise the update merges into the red-tip data and is
		// rebroadcast, and the team fight and login-day info are replaced before both countdowns
		// restart.
		if(e != null){
			SimpleJSON.JSONNode _content = (e.Data as SimpleJSON.JSONNode)["content"];
			StringUtil.updateJsonNode(_content["update"] as SimpleJSON.JSONClass,_root.RedModeulesInfo);
			EventCenter.instance().asyn_send(this,"redTipsInfo",e.Data);
			_root.TeamFightInfo = _content["teamfightinfo"];//军团战信息
			_root.LoginDaysInfo = _content["logindaysinfo"];//登录天数信息
			initArmyFightInfo();
			initLoginDaysInfo();
		}
	}
	//重连提示
	public void Socket_10_2(EventData e){
		// Shows the disconnect prompt that asks the player to log in again.
		_root.showReLoginDisconnect ();
	}

	//11-1
	public void Socket_11_1(EventData e){
		SimpleJSON.JSONNode _content = (e.Data as SimpleJSON.JSONNode)["content"];
		// Merges the partial userinfo and modules into the existing _root nodes rather than
		// replacing them, then reruns setInfo on the merged node.
		StringUtil.updateJsonNode(_content["userinfo"] as SimpleJSON.JSONClass,_root.UserInfo);
		StringUtil.updateJsonNode(_content["modules"] as SimpleJSON.JSONClass,_root.Modules);
		_root.RefreshPurse (_content["purse"]);//更新钱包
		setInfo (_root.UserInfo);
		_root.MVCManagerInc.send ("C_Recharge", "get_recharge_info");
		//refresh firstrecharge icon state
		_root.MVCManagerInc.send ("C_FirstRecharge", "refreshRequest");
	}

	void send_php_11_4(){
		SimpleJSON.JSONNode resendData = new SimpleJSON.JSONClass();
		resendData["code"] = "11-4";
		resendData["data"] = "";
		_root.NetProxyInc.send_to_socket_php(resendData,false);
	}

	public void Socket_11_4(EventData e){
		SimpleJSON.JSONNode _content = (e.Data as SimpleJSON.JSONNode)["content"];
		// A refresh flag of 1 triggers a new 11-4 request.
		if (_content["refresh"] != null && _content["refresh"].AsInt == 1) {
			send_php_11_4();
		}
		// Red-tip changes merge into _root.RedModeulesInfo and are passed on to redTipsInfo
		// listeners.
		if(_content["update"] != null){
			SimpleJSON.JSONClass hotNews = _content["update"] as SimpleJSON.JSONClass;
			SimpleJSON.JSONNode data = _root.RedModeulesInfo;
			StringUtil.updateJsonNode(hotNews,data);
			EventCenter.instance().asyn_send(this,"redTipsInfo",e.Data);
		}
	}

	public void Socket_43_5(EventData _v){
		Debug.Log ( _v.Data);
		// Shows the invite button and keeps the team id for a later join.
		Viewer.GuildCopyInvacationBtn.gameObject.SetActive (true);
		team_copy_team_id  =  (string)(_v.Data as SimpleJSON.JSONNode) ["content"]["team_copy_team_id"];
	}

	/*点击接受组队镜像副本邀请*/
	private void on_join_guildCopy(){
		// The flag is set before the send so the reply is recognised as this panel's own.
		guildCopyAcceptHere = true;
		SimpleJSON.JSONNode _resendData = new SimpleJSON.JSONClass();
		_resendData["code"] = "43-5";
		_resendData["data"] = new SimpleJSON.JSONClass();
		_resendData["data"]["team_copy_team_id"]=team_copy_team_id;
		_root.NetProxyInc.send_to_socket_php(_resendData,true);
	}

	private void Php_43_5(EventData _v){
		Debug.Log (_v.Data );
		// The flag is cleared first; then the captain view is placed under the NGUI root, its
		// controller is registered and built on that instance, and it receives the reply content.
		if (guildCopyAcceptHere) {
			guildCopyAcceptHere = false;
			Transform _tf = Instantiate(Viewer.CopyPoint_Captain) as Transform;
			_tf.parent = SceneConfig.instance().NGUIRoot;
			_tf.localPosition = Vector3.zero;
			_tf.localScale = Vector3.one;
			C_GuildCopyPoint _ctrl_info = new C_GuildCopyPoint();
			_root.MVCManagerInc.add_control("C_GuildCopyPoint_Captain",_ctrl_info);
			_ctrl_info.Build(_tf.gameObject,transform);
			_ctrl_info.Modeler.catationInitData((_v.Data as SimpleJSON.JSONNode)["content"],1,2);
		}
	}

	//36-1
	public void Socket_36_1(EventData _v){
		SimpleJSON.JSONNode _content = (_v.Data as SimpleJSON.JSONNode) ["content"];
		// The teamaction value chooses how _root.GuildInfo and the player's team_id change.
		string _event = (string)_content["teamaction"];
		
		switch(_event){
			case "remove":
				var userinfo = _content["userinfo"];
				int _userId = userinfo["user_id"].AsInt;
				// A removal of the local player clears the guild and sets team_id to "0"; removals
				// of others change nothing.
				if(_userId == _root.UserInfo["id"].AsInt){
					_root.GuildInfo = null;
					_root.UserInfo["team_id"] = "0";
				}
				break;
			case "reject":
				break;
			case "agree":
				userinfo = _content["teammemberinfo"];
				_userId = userinfo["user_id"].AsInt;
				// An accept for the local player takes the new team_id and keeps the whole push as
				// GuildInfo.
				if(_userId == _root.UserInfo["id"].AsInt){
					_root.UserInfo["team_id"] = userinfo["team_id"];
					_root.GuildInfo = _content;
				}
				break;
			case "appoint":
			case "unset":
				// teaminfo is always replaced; member info is replaced only when the push concerns
				// the local player.
				_root.GuildInfo["teaminfo"] = _content["teaminfo"];
				userinfo = _content["teammemberinfo"];
				_userId = userinfo["user_id"].AsInt;
				if(_userId == _root.UserInfo["id"].AsInt){
					_root.GuildInfo["teammemberinfo"] = _content["teammemberinfo"];
				}
				break;
			case "transfer":
				_root.GuildInfo["teaminfo"] = _content["teaminfo"];
				userinfo = _content["teammemberinfo"];
				_userId = userinfo["user_id"].AsInt;
				if(_userId == _root.UserInfo["id"].AsInt){
					_root.GuildInfo["teammemberinfo"] = _content["teammemberinfo"];
				}else if(_root.GuildInfo["teammemberinfo"]["rank"].AsInt == 2){
					_root.GuildInfo["teammemberinfo"]["rank"] = "0";
				}
				break;
			default:
				// Any other action updates teaminfo only when its id matches the player's current
				// guild.
				if(_root.GuildInfo != null && _root.GuildInfo["teaminfo"] != null &&  _root.GuildInfo["teaminfo"]["id"].AsInt == _content["teaminfo"]["id"].AsInt){
					_root.GuildInfo["teaminfo"] = _content["teaminfo"];
				}
				break;
		}
	}

	public void Php_37_2(EventData e){
		// Only the first gift in the list is used; without one the button hides, otherwise the
		// countdown restarts as in setOnlineInfo.
		_root.OnlineGiftInfo = (e.Data as SimpleJSON.JSONNode)["content"]["onlinegiftlist"][0];
		if(_root.OnlineGiftInfo == null){
			Viewer.OnlineRewardBtn.gameObject.SetActive(false);
		}else{
			int _seconds = _root.OnlineGiftInfo["remainseconds"].AsInt;
			onlineTimeCount = _seconds;
			onlineRealtime = RealTime.time;
			dealWithTime();
			if(onlineTimeCount >= 1 && !IsInvoking("RemainTimeCount"))
			{
				InvokeRepeating("RemainTimeCount",0,1);
			}
		}
	}
	
	void RemainTimeCount()
	{
		dealWithTime();
	}

	void dealWithTime(){
		// Example: 600 stored and 600.4 s elapsed gives 0, which takes the ready branch.
		int _remainTime = onlineTimeCount - (int)(RealTime.time - onlineRealtime);
		if (_remainTime > 0) {
			Viewer.OnlinerewardRed.active = false;
			Viewer.LeftTime.color = Color.red;
			Viewer.LeftTime.text = StringUtil.getFormatTime(_remainTime);
		} else if (_remainTime <= 0) {
			// Ready: shows text 10516 in green, turns the red dot on, sets the shared
			// remainseconds to 0 and stops ticking.
			Viewer.LeftTime.text = _root.getLanguageByCode(10516);
			Viewer.LeftTime.color = Color.green;
			Viewer.OnlinerewardRed.active = true;
			_root.OnlineGiftInfo["remainseconds"].AsInt = 0;
			CancelInvoke ("RemainTimeCount");
		}
	}

	void Destroy(){
		// Unbinds the four click handlers added in init by passing EventDelegate objects built
		// with the same targets and method names.
		Viewer.BgClick.onClick.Remove (new EventDelegate(this,"on_BgClick", new EventData(this, null)));
		Viewer.OnlineRewardBtn.onClick.Remove (new EventDelegate(this,"on_OnlineRewardBtn_click", new EventData(this, null)));
		Viewer.GuildCopyInvacationBtn.onClick.Remove (new EventDelegate(this,"on_GuildCopyInvacation_click", new EventData(this, null)));
		Viewer.VIPBtn.onClick.Remove (new EventDelegate(this,"on_vip_click", new EventData(this, null)));
	}
	#endregion
}
