/*
 * Drives the guild home screen. On init it registers for three server replies and one push
 * message, and spawns a separate bottom button bar under the NGUI root. It then wires the buttons
 * to handlers and requests guild data with a 36-2 send. Replies and pushes write into the shared
 * _root.GuildInfo and call initData, which reads rank and redraws the labels and the button bar
 * through initBtnMenu and the refresh methods. Module buttons open child controllers and hide the
 * main view, and refrashGuildStatus deletes the child tied to the previous status. Destroy undoes
 * what init set up.
 */
using UnityEngine;
using SimpleJSON;

public class M_GuildMain : ModelBase {
	public V_GuildMain Viewer;
	public C_GuildMain Controler;
	
	private GuildBtnMenu BtnMenu;
	
	/// <summary>
	/// Cached member rank from teammemberinfo; a value above 0 unlocks the announcement, manager
	/// and upgrade buttons.
	/// </summary>
	private int rank;
	/// <summary>
	/// Code of the child screen currently open, compared and replaced by refrashGuildStatus; Show
	/// resets it to 0 and OnAuditClick checks it for 3.
	/// </summary>
	private int guildStatus;
	
	/// <summary>
	/// Upgrade type chosen in on_upgradeBtn_click and sent as data.type by onUpgradeConfirm: empty
	/// for the guild itself, otherwise temple, store or copy.
	/// </summary>
	private string updateTemp;
	
	/// <summary>
	/// Counters from the 36-2 reply; a positive member, log or chat value switches on the matching
	/// red dot.
	/// </summary>
	private JSONNode teamupdate;
	
	/// <summary>
	/// Starts at -1 and is overwritten only when a 36-2 reply reports a positive member count;
	/// being static, it outlives any one instance.
	/// </summary>
	public static int memberRedPoint = -1;
	
	/** 
	 * 在第一次载入UI结束后调用init函数 
	 * model连接UI和事件的地方
	 * 
	 **/
	public void init(){
		// Each of these four registrations is removed again in Destroy.
		EventCenter.instance().asyn_add(this,"Php_36_2");
		EventCenter.instance().asyn_add(this,"Php_36_24");
		EventCenter.instance().asyn_add(this,"Php_36_4");
		EventCenter.instance().asyn_add(this,"Socket_36_1");
		
		// The bar is parented to the NGUI root rather than to the view, so hiding Viewer leaves it
		// on screen; Show, Hide and Destroy handle it directly.
		Transform btnMenu = Instantiate(Viewer.GuildBtnMenu) as Transform;
		btnMenu.parent	=	SceneConfig.instance().NGUIRoot;
		btnMenu.localScale	=	new Vector3(1f, 1f, 1f);
		BtnMenu = btnMenu.GetComponent<GuildBtnMenu>();
		
		Viewer.AnnouncementBtn.onClick.Add(	new EventDelegate(this, "on_notice_click", new EventData(this)));
		Viewer.MessageBtn.onClick.Add(		new EventDelegate(this, "on_message_click", new EventData(this)));
		Viewer.OtherGuildsBtn.onClick.Add(	new EventDelegate(this, "on_otherGuilds_click", new EventData(this)));
		
		BtnMenu.CloseBtn.onClick.Add(		new EventDelegate(this, "on_close_click", new EventData(this)));
		BtnMenu.ManagerBtn.onClick.Add(		new EventDelegate(this, "on_manager_click", new EventData(this)));
		BtnMenu.MembersBtn.onClick.Add(		new EventDelegate(this, "on_members_click", new EventData(this)));
		BtnMenu.ChatBtn.onClick.Add(			new EventDelegate(this, "on_chat_click", new EventData(this)));
		BtnMenu.DynamicBtn.onClick.Add(		new EventDelegate(this, "on_dynamic_click", new EventData(this)));
		
		// ModuleBtns and UpgradeBtns are indexed together, so UpgradeBtns must be at least as long
		// as ModuleBtns; the index string becomes EventData.Name and picks the case in both click
		// handlers.
		int btnLength = Viewer.ModuleBtns.Length;
		for (int i = 0; i < btnLength; i++) {
			Viewer.ModuleBtns[i].onClick.Add(new EventDelegate(this, "on_moduleBtn_click", new EventData(this, i.ToString())));
			Viewer.UpgradeBtns[i].onClick.Add(new EventDelegate(this, "on_upgradeBtn_click", new EventData(this, i.ToString())));
		}
		
		// 帮战 start
		Viewer.GangFightBtn.onClick.Add(		new EventDelegate(this, "on_GangFightBtn_click", new EventData(this)));
		// The reply arrives in Php_36_2, which stores GuildInfo and redraws the screen.
		sendCode();
		
		setArmyFightInfo();
		// 帮战 end
	}
	
	// 帮战 start
	public void Show()
	{
		BtnMenu.gameObject.SetActive(true);
		
		// Marks no child screen as open, then redraws from the cached GuildInfo; a null GuildInfo
		// sends the player home through initData.
		guildStatus	=	0;
		
		initData(_root.GuildInfo);
	}
	
	public void Hide()
	{
		BtnMenu.gameObject.SetActive(false);
	}
	
	private void setArmyFightInfo()
	{
		JSONNode armyInfo = _root.TeamFightInfo;
		
		// Hooks amryCountDown to the people-info model's timer so the tips label keeps counting
		// down; Destroy unhooks it. If that model is absent, only the static text below is set.
		M_PeopleInfo model = _root.MVCManagerInc.get_model("C_PeopleInfo") as M_PeopleInfo;
		if(model != null)
		{
			model.ArmyFightTime += amryCountDown;
		}
		
		if (null != armyInfo && !_root.json_is_null(armyInfo))
		{
			// Text is shown only when fight data exists and the teamfight module flag is on; every
			// other combination clears the label.
			if (_root.Modules["teamfight"].AsBool)
			{
				if (armyInfo["status"].Value == "prepare")
				{
					Viewer.ArmyFightTips.text = _root.getLanguageByCode(10549);

				}
				else 
				{
					Viewer.ArmyFightTips.text = _root.getLanguageByCode(10550);
				}
			}
			else
			{
				Viewer.ArmyFightTips.text = string.Empty;
			}
		}
		else
		{
			Viewer.ArmyFightTips.text = string.Empty;
		}
	}
	
	/// <summary>
	/// Receives the phase name and remaining time; the prepare phase appends the formatted time
	/// directly, any other phase puts it on a new line.
	/// </summary>
	private void amryCountDown(string _state, int _time)
	{
		if(_state == "prepare")
		{
			Viewer.ArmyFightTips.text	=	_root.getLanguageByCode(10549)+ StringUtil.getFormatTime(_time);
		}
		else
		{
			Viewer.ArmyFightTips.text	=	_root.getLanguageByCode(10550)+"\n" + StringUtil.getFormatTime(_time);
		}
	}
	
	// 帮战 end
	
	/** 
	 * 按钮点击 
	 * 
	 **/	
	private void on_moduleBtn_click(EventData e){
		// Index strings match ModuleBtns positions. Indices 0, 1, 2 and 4 open a child controller,
		// hide the main view and redraw the bar in its child layout; index 3 only shows a
		// maintenance tip.
		switch(e.Name){
		case "0":
			C_GuildBuild c_GuildBuild = new C_GuildBuild();
			_root.MVCManagerInc.add_control("C_GuildBuild", c_GuildBuild);
			
			Viewer.gameObject.SetActive(false);
			
			initBtnMenu(false);
			break;
		case "1":
			C_GuildVisitsGuangong c_GuildVisitsGuangong = new C_GuildVisitsGuangong();
			_root.MVCManagerInc.add_control("C_GuildVisitsGuangong", c_GuildVisitsGuangong);
			
			Viewer.gameObject.SetActive(false);
			
			initBtnMenu(false);
			break;
		case "2":
			C_GuildShop	c_GuildShop = new C_GuildShop();
			_root.MVCManagerInc.add_control("C_GuildShop", c_GuildShop);
			
			Viewer.gameObject.SetActive(false);
			
			initBtnMenu(false);
			break;
		case "3":
			SceneConfig.instance().show_systemTips(StringUtil.maintenanceCode);
			break;
		case "4":
			C_GuildCopy	c_GuildCopy = new C_GuildCopy();
			_root.MVCManagerInc.add_control("C_GuildCopy", c_GuildCopy);
			
			Viewer.gameObject.SetActive(false);
			
			initBtnMenu(false);
			break;
		}
	}
	
	/// <summary>
	/// Row ids in the sg_levelup table, indexed like the module buttons; each row holds the exp
	/// needed per level under keys lv1, lv2 and so on.
	/// </summary>
	public static string[] levelUpIds = new string[]{"2001","2002","2003","2004","2005"}; 
		
	/// <summary>
	/// Opens a confirm popup for the clicked building; confirming calls onUpgradeConfirm, which
	/// reads the updateTemp set here.
	/// </summary>
	private void on_upgradeBtn_click(EventData e){
		Transform tip = Instantiate(Viewer.UpgradePop) as Transform;
		tip.parent	=	Viewer.transform;
		tip.localScale = Vector3.one;
		tip.localPosition = Vector3.zero;
		TipPanel tipJS = tip.GetComponent<TipPanel>();
		tipJS.confirm = onUpgradeConfirm;
		
		int level = 0;
		int needExp = 0;
		string title = string.Empty;
		// If e.Name matches no case, level and needExp stay 0 and title stays empty.
		JSONNode data = _root.getData("sg_levelup",levelUpIds[0]);
		JSONNode teaminfo = _root.GuildInfo["teaminfo"];
		switch(e.Name){
		case "0":
			level = teaminfo["level"].AsInt;
			data = _root.getData("sg_levelup",levelUpIds[0]);
			// Cost of the next level: at level 3 this reads key lv4.
			needExp = data["lv"+(level+1)].AsInt;
			
			title = _root.getLanguageByCode(10234);
			updateTemp = string.Empty;
			break;
		case "1":
			level = teaminfo["templelevel"].AsInt;
			data = _root.getData("sg_levelup",levelUpIds[1]);
			needExp = data["lv"+(level+1)].AsInt;
			
			title = _root.getLanguageByCode(10235);
			updateTemp = "temple";
			break;
		case "2":
			level = teaminfo["storelevel"].AsInt;
			data = _root.getData("sg_levelup",levelUpIds[2]);
			needExp = data["lv"+(level+1)].AsInt;
			
			title = _root.getLanguageByCode(10236);
			updateTemp = "store";
			break;
		case "4":
			level = teaminfo["copylevel"].AsInt;
			data = _root.getData("sg_levelup",levelUpIds[4]);
			needExp = data["lv"+(level+1)].AsInt;
			
			title = _root.getLanguageByCode(10237);
			updateTemp = "copy";
			break;
		}
		// Fixed language fragments wrap the cost, current level, building title and next level; at
		// level 3 with cost 500 the numbers appear in the order 500, 3, 4.
		tipJS.init(
			_root.getLanguageByCode(10059),
			string.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}",
				_root.getLanguageByCode(10238),
        		needExp.ToString(),
        		_root.getLanguageByCode(10239),
        		level.ToString(),
        		_root.getLanguageByCode(10240),
        		title,
        		_root.getLanguageByCode(10241),
        		(level+1).ToString(),
        		_root.getLanguageByCode(10242)
        	)
		);
	}
	
	/// <summary>
	/// Sends 36-24 with the chosen type; Php_36_24 handles the reply.
	/// </summary>
	private void onUpgradeConfirm(){
		JSONNode _d = new JSONClass();
		_d["code"] = "36-24";
		_d["data"] = new JSONClass();
		_d["data"]["type"] = updateTemp;
		
		_root.NetProxyInc.send_to_socket_php(_d,true);
	}
	
	public void on_close_click(){
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["Home"]);
	}
	
	private void on_notice_click(){
		// Only ranked members may edit the notice; the input screen gets the current announcement
		// text and the value 1.
		if(0 < rank)
		{
			C_GuildInput c_GuildInput = new C_GuildInput();
			_root.MVCManagerInc.add_control("C_GuildInput", c_GuildInput);
			c_GuildInput.Modeler.setInfo(Viewer.Announcement.text,1);
		}
	}
	
	private void on_message_click(){
		C_GuildMessage c_GuildMessage = new C_GuildMessage();
		_root.MVCManagerInc.add_control("C_GuildMessage", c_GuildMessage);		
	}
	
	private void on_otherGuilds_click(){
		C_GuildCreate c = new C_GuildCreate();
		_root.MVCManagerInc.add_control("C_GuildCreate", c);
		c.Modeler.setTag(0);
		
		Viewer.gameObject.SetActive(false);
		initBtnMenu(false);
	}
	
	private void on_manager_click(){
		// Refreshes the cached rank from GuildInfo before checking it, so a rank changed by a push
		// is honoured.
		rank = _root.GuildInfo["teammemberinfo"]["rank"].AsInt;
		
		if(rank < 1)
		{
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10243));
			return;
		}
		
		C_GuildManager c = new C_GuildManager();
		_root.MVCManagerInc.add_control("C_GuildManager", c);
		
	}
	
	private void on_members_click(){
		// The dot is cleared on entry and comes back only when a later 36-2 reply reports new
		// members.
		BtnMenu.MembersRedPoint.SetActive(false);
		
		C_GuildMember c = new C_GuildMember();
		_root.MVCManagerInc.add_control("C_GuildMember", c);
		
		Viewer.gameObject.SetActive(false);
		initBtnMenu(false);
	}
	
	private void on_chat_click(){
		BtnMenu.ChatRedPoint.SetActive(false);
		
		C_Chat c = new C_Chat();
		_root.MVCManagerInc.add_control("C_Chat", c);
		c.Modeler.setTabTemp(2,string.Empty,false);
		
	}
	
	private void on_dynamic_click(){
		BtnMenu.DynamicRedPoint.SetActive(false);
		
		C_GuildMove c = new C_GuildMove();
		_root.MVCManagerInc.add_control("C_GuildMove", c);
		
		Viewer.gameObject.SetActive(false);
		initBtnMenu(false);
	}
	
	private void Php_36_4(EventData _v){
		//解散工会
		int code = (_v.Data as JSONNode)["code"].AsInt;
		
		// On success the guild is dropped locally: GuildInfo is nulled and team_id set to "0"
		// before returning home.
		if(code == 0){
			JSONNode content = (_v.Data as JSONNode)["content"];
			_root.GuildInfo = null;
			_root.UserInfo["team_id"] = "0";
			
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10244));
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["Home"]);
		}
		
	}
	
	/// <summary>
	/// Membership push from the server. Local state changes only for entries about the current
	/// user, or for a transfer seen by a rank-2 member.
	/// </summary>
	private void Socket_36_1(EventData _v){
		
		JSONNode content = (_v.Data as JSONNode)["content"];
		string teamaction = content["teamaction"];
		switch(teamaction){
		case "remove":
			JSONNode userinfo = content["userinfo"];
			int userId = userinfo["user_id"].AsInt;
			// When the current user is removed, team_id is cleared and the guild creation screen
			// opens with tag 1.
			if( userId == _root.UserInfo["id"].AsInt)
			{
				_root.UserInfo["team_id"] = "0";
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10245));
				_root.MVCManagerInc.add_control_json(_root.MVCConfig["GuildCreate"]);
				(_root.MVCManagerInc.get_model("C_GuildCreate") as M_GuildCreate).setTag(1);
			}
			break;
		case "appoint":
		case "unset":
			userinfo = content["teammemberinfo"];
			userId = userinfo["user_id"].AsInt;
			if( userId == _root.UserInfo["id"].AsInt)
			{
				_root.GuildInfo["teammemberinfo"] = content["teammemberinfo"];
				_root.GuildInfo["teaminfo"] = content["teaminfo"];
				initData(_root.GuildInfo);
			}
			break;
		case "transfer":
			userinfo = content["teammemberinfo"];
			userId = userinfo["user_id"].AsInt;
			if( userId == _root.UserInfo["id"].AsInt)
			{
				_root.GuildInfo["teammemberinfo"] = content["teammemberinfo"];
				_root.GuildInfo["teaminfo"] = content["teaminfo"];
				initData(_root.GuildInfo);
			}else if(_root.GuildInfo["teammemberinfo"]["rank"].AsInt == 2)
			{
				_root.GuildInfo["teammemberinfo"]["rank"] = "0";
				_root.GuildInfo["teaminfo"] = content["teaminfo"];
				initData(_root.GuildInfo);
			}
			break;
		}
	}
	
	/**
	 * 打开我的工会界面返回信息
	 **/
	private void Php_36_2(EventData _v){
		int code = (_v.Data as JSONNode)["code"].AsInt; 
		if(code == 0)
		{
			JSONNode content = (_v.Data as JSONNode)["content"];
			
			// The whole reply becomes the shared GuildInfo that initBtnMenu and the upgrade
			// handlers read.
			_root.GuildInfo = content;
			teamupdate = content["teamupdate"];
			
			initData(content);
			
			// A counter above zero shows its dot; zero or a missing value leaves the dot as it
			// was, so dots are never hidden here.
			if(0 < teamupdate["member"].AsInt){
				memberRedPoint = teamupdate["member"].AsInt;
				BtnMenu.MembersRedPoint.SetActive(true);
			}
			if(0 < teamupdate["log"].AsInt){
				BtnMenu.DynamicRedPoint.SetActive(true);
			}
			if(0 < teamupdate["chat"].AsInt){
				BtnMenu.ChatRedPoint.SetActive(true);
			}
		}
	}
    
	private void Php_36_24(EventData _v){
		int code = (_v.Data as JSONNode)["code"].AsInt;
		if(code == 0)
		{
			JSONNode content = (_v.Data as JSONNode)["content"];
			// Only teaminfo changes after an upgrade; teammemberinfo is kept, and the screen is
			// redrawn.
			_root.GuildInfo["teaminfo"] = content["teaminfo"];
			initData(_root.GuildInfo);
		}
	}
	
	private void sendCode(){
		JSONNode _d = new JSONClass();
		_d["code"] = "36-2";
		_d["data"] = new JSONClass();
		
		_root.NetProxyInc.send_to_socket_php(_d,true);
	}
	
	private void initData(JSONNode _data){
		// Null data means the player has no guild, so the screen closes to home instead of
		// drawing.
		if( null == _data ){
			on_close_click();
			return;
		}
		rank = _data["teammemberinfo"]["rank"].AsInt;
		
		// rank must be set first because initBtnMenu uses it; initBtnMenu reads _root.GuildInfo
		// rather than _data, and each caller here passes or stores that same node.
		initBtnMenu(true);
		
		JSONNode teaminfo = _data["teaminfo"];
		JSONNode teammemberinfo = _data["teammemberinfo"];
		
		refreshteaminfo(teaminfo);
		refreshteammemberinfo(teammemberinfo);
	}
	
	public void refreshteaminfo(JSONNode teaminfo)
   {
		Viewer.Announcement.text	= (string)teaminfo["notice"]; 
		// Name and level are joined straight from the JSON, so level 3 gives "name Lv.3".
		Viewer.GuildName.text		= (string)teaminfo["name"] + " Lv." + (string)teaminfo["level"];
		Viewer.GuildNum.text		= (string)teaminfo["members"] + "/" + (string)teaminfo["maxmembers"];
		Viewer.GuildExp.text		= (string)teaminfo["exp"];
	}
	
	public void refreshteammemberinfo(JSONNode teammemberinfo)
	{
		Viewer.PersonalContribution.text = (string)teammemberinfo["worth"];
	}
	
	/// <summary>
	/// If the member screen is already open (status 3), only its tab is switched. Otherwise it
	/// opens on tab 2 and the main view is hidden.
	/// </summary>
	public void OnAuditClick(){
		
		if(guildStatus == 3){
			(_root.MVCManagerInc.get_model("C_GuildMember") as M_GuildMember).setTab(2);
			return;
		}
		
		C_GuildMember c = new C_GuildMember();
		_root.MVCManagerInc.add_control("C_GuildMember", c);
		c.Modeler.setTab(2);
		
		Viewer.gameObject.SetActive(false);
		initBtnMenu(false);
	}
	
	/// <summary>
	/// Hides the upgrade, announcement and manager buttons, then shows them again only for ranked
	/// members; _isMain decides whether close is shown and which row spacing is used.
	/// </summary>
	private void initBtnMenu(bool _isMain){
		int btnLength = Viewer.ModuleBtns.Length;
		for (int i = 0; i < btnLength; i++) {
			Viewer.UpgradeBtns[i].gameObject.SetActive(false);
		}
		Viewer.AnnouncementBtn.gameObject.SetActive(false);
		BtnMenu.ManagerBtn.gameObject.SetActive(false);
		
		
		JSONNode teaminfo = _root.GuildInfo["teaminfo"];
		int _exp	= teaminfo["exp"].AsInt;
		int _Cl		= teaminfo["level"].AsInt;
		int _Gl		= teaminfo["tasklevel"].AsInt;
		int _Tl		= teaminfo["templelevel"].AsInt;
		int _Sl		= teaminfo["storelevel"].AsInt;
		int _Copyl	= teaminfo["copylevel"].AsInt;
		
		// Labels follow button order: guild, temple, store, task level, copy.
		Viewer.Levels[0].text = "Lv." + _Cl;
		Viewer.Levels[1].text = "Lv." + _Tl;
		Viewer.Levels[2].text = "Lv." + _Sl;
		Viewer.Levels[3].text = "Lv." + _Gl;
		Viewer.Levels[4].text = "Lv." + _Copyl;
		
		if(0 < rank){
			Viewer.AnnouncementBtn.gameObject.SetActive(true);
			BtnMenu.ManagerBtn.gameObject.SetActive(true);
			
			JSONNode data = _root.getData("sg_levelup",levelUpIds[0]);
			// A button appears when guild exp covers the next level's cost and the level is below
			// 20. At level 19 needing 5000, it shows at exp 5000; at level 20 it never shows.
			if(_exp >= data["lv" + (_Cl+1)].AsInt && _Cl < 20){
				Viewer.UpgradeBtns[0].gameObject.SetActive(true);
			}
			
			data = _root.getData("sg_levelup",levelUpIds[1]);
			if(_exp >= data["lv" + (_Tl+1)].AsInt && _Tl < 20){
				Viewer.UpgradeBtns[1].gameObject.SetActive(true);
			}
			
			data = _root.getData("sg_levelup",levelUpIds[2]);
			if(_exp >= data["lv" + (_Sl+1)].AsInt && _Sl < 20){
				Viewer.UpgradeBtns[2].gameObject.SetActive(true);
			}
			
				// Slot 3 never gets an upgrade button.
				Viewer.UpgradeBtns[3].gameObject.SetActive(false);
			data = _root.getData("sg_levelup",levelUpIds[4]);
			if(_exp >= data["lv" + (_Copyl+1)].AsInt && _Copyl < 20){
				Viewer.UpgradeBtns[4].gameObject.SetActive(true);
			}
		}
		if(_isMain) {
			BtnMenu.CloseBtn.gameObject.SetActive(true);
		} else {
			BtnMenu.CloseBtn.gameObject.SetActive(false);
		}

		// Start x and step depend on the view and on rank. The main view with rank gives x = -250,
		// -125, 0, 125, 250; without rank the hidden manager slot still takes -334.
		int	_x = 0,_w = 0;
		if(_isMain){
			if(0 < rank){
				_x = -250;
				_w = 125;
			}else{
				_x = -334;
				_w = 134;
			}
		}else{
			if(0 < rank){
				_x = -200;
				_w = 134;
			}else{
				_x = -300;
				_w = 150;
			}
		}
		// Positions go on each button's parent, in the fixed order manager, members, dynamic,
		// chat, close.
		BtnMenu.ManagerBtn.transform.parent.localPosition = new Vector3(_x,50,0);_x += _w;
		BtnMenu.MembersBtn.transform.parent.localPosition = new Vector3(_x,50,0);_x += _w;
		BtnMenu.DynamicBtn.transform.parent.localPosition = new Vector3(_x,50,0);_x += _w;
		BtnMenu.ChatBtn.transform.parent.localPosition = new Vector3(_x,50,0);_x += _w;
		BtnMenu.CloseBtn.transform.parent.localPosition = new Vector3(_x,50,0);
	}
	
	/// <summary>
	/// Returns early for the same status; otherwise it deletes the controller tied to the old
	/// status (1 build, 2 visits, 3 member, 4 move, 5 create, 6 shop, 7 copy) and records the new
	/// one.
	/// </summary>
	public void refrashGuildStatus(int _status){
		if(guildStatus == _status){return;}
		switch(guildStatus){
		case 0:
			break;
		case 1:
			_root.MVCManagerInc.del_control("C_GuildBuild");
			break;
		case 2:
			_root.MVCManagerInc.del_control("C_GuildVisitsGuangong");
			break;
		case 3:
			_root.MVCManagerInc.del_control("C_GuildMember");
			break;
		case 4:
			_root.MVCManagerInc.del_control("C_GuildMove");
			break;
		case 5:
			_root.MVCManagerInc.del_control("C_GuildCreate");
		break;
		case 6:
			_root.MVCManagerInc.del_control("C_GuildShop");
		break;
		case 7:
			_root.MVCManagerInc.del_control("C_GuildCopy");
		break;
		}
		guildStatus = _status;
	}
	//帮战规则
	private void on_GangFightBtn_click(EventData e){
		// With the teamfight module off, the click only shows a tip.
		if(!_root.Modules["teamfight"].AsBool)
		{
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
			return;
		}
		// The listener is added per click and removed by Php_46_1 on the first reply, so each
		// request handles one reply.
		EventCenter.instance().asyn_add(this,"Php_46_1");
		JSONNode _d = new JSONClass();
		_d["code"] = "46-1";
		_d["data"] = string.Empty;
		
		_root.NetProxyInc.send_to_socket_php(_d,true);
	}
	public void Php_46_1(EventData e)
	{
		EventCenter.instance().remove(this,"Php_46_1");
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["GangFight"]);
		// After opening the gang-fight screen, the same reply is rebroadcast under the same event
		// name; this model's own listener has already been removed.
		EventCenter.instance().asyn_send(this,"Php_46_1",e.Data);
	}
	/// <summary>
	/// Undoes init: drops the four event registrations, unhooks the countdown and destroys the
	/// separately created button bar.
	/// </summary>
	public void Destroy(){
		EventCenter.instance().remove(this,"Php_36_2");
		EventCenter.instance().remove(this,"Php_36_24");
		EventCenter.instance().remove(this,"Php_36_4");
		EventCenter.instance().remove(this,"Socket_36_1");
		
		M_PeopleInfo model = _root.MVCManagerInc.get_model("C_PeopleInfo") as M_PeopleInfo;
		if(model != null){
			model.ArmyFightTime -= amryCountDown;
		}
		
		Object.Destroy(BtnMenu.gameObject);
	}
}
