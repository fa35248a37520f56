/*
 * Model for the friend-battle loss screen. init binds eight buttons to on_click, each tagged with
 * its name, and listens for "Php_18_20". getFileContent must run before FriendTeam or Comfirm are
 * used. It takes the selected point data from the battle proxy model, stores the enemy id, and
 * shows the team and report buttons only for code "14-15". Viewing the enemy team is a
 * request/response pair guarded by viewOtherSquadListen. Destroy removes the listener.
 */
using SimpleJSON;


public class M_FriendPvPLost : ModelBase
{
	//查看战斗失败界面
	public V_FriendPvPLost Viewer;
	public C_FriendPvPLost Controler;
	private JSONNode SelectPointData;
	private int EnemyId;
	/// <summary>
	/// Set only by this screen's own request, so 18-20 responses it did not ask for are ignored.
	/// </summary>
	private bool viewOtherSquadListen;

	public void init()
	{
		Viewer.WeaponStrengthen.onClick.Add(new EventDelegate(this,"on_click", new EventData(this, "WeaponStrengthen")));
		Viewer.RoleStrengthen.onClick.Add(new EventDelegate(this,"on_click", new EventData(this, "RoleStrengthen")));
		Viewer.GetNewRole.onClick.Add(new EventDelegate(this,"on_click", new EventData(this, "GetNewRole")));
		Viewer.RaisePet.onClick.Add(new EventDelegate(this,"on_click", new EventData(this, "RaisePet")));
		Viewer.FriendTeam.onClick.Add(new EventDelegate(this,"on_click", new EventData(this, "FriendTeam")));
		Viewer.FightReport.onClick.Add(new EventDelegate(this,"on_click",new EventData(this, "FightReport")));
		Viewer.FightReplay.onClick.Add(new EventDelegate(this,"on_click",new EventData(this, "FightReplay")));
		Viewer.Comfirm.onClick.Add(new EventDelegate(this,"on_click",new EventData(this, "Comfirm")));
		
		EventCenter.instance().asyn_add(this,"Php_18_20");
		
	}
	public void getFileContent(JSONNode data)
	{
		// Reads the battle proxy's state; the data argument is not what drives this screen.
		SelectPointData = (_root.MVCManagerInc.get_model("C_BattleProxy") as M_BattleProxy).SelectPointData;
		SetInfo();
		switch (SelectPointData["code"]) 
		{
		case "14-15":
			Viewer.FriendTeam.gameObject.SetActive(true);
			Viewer.FightReport.gameObject.SetActive(true);
			break;
		default:
			Viewer.FriendTeam.gameObject.SetActive(false);
			Viewer.FightReport.gameObject.SetActive(false);
			break;
		}
	}
	public void SetInfo()
	{
		// A missing or non-positive id makes the FriendTeam button do nothing.
		EnemyId = SelectPointData["friend_user_id"].AsInt;
	}
	public void getFriendInfo()//view friend
	{
		//向 后台 胖服务器 获取好友信息  要求 获取 好友队伍。
		
		viewOtherSquadListen = true;
		JSONNode _data = new JSONClass();
		_data["code"] = "18-20";
		_data["data"] = new JSONClass();
		// The id is sent as a string.
		_data["data"]["user_id"] = EnemyId + string.Empty;
		_root.NetProxyInc.send_to_socket_php(_data,true);
	}
	public void Php_18_20(EventData e)	//胖服务器 返回 好友出战队伍
	{
		if(!viewOtherSquadListen)
		{
			return;
		}
		// Cleared before the squad view opens, so a second response does not open another one.
		viewOtherSquadListen = false;
		C_Squad control = new C_Squad();
		control.BuildViewOtherSquad();
		control.ViewOtherModeler.initData(e.Data as JSONNode);
		// On close the battle controller is re-added and this screen is shown again.
		control.ViewOtherModeler.confirm = onViewOtherSquadClose;	
	}
	private void onViewOtherSquadClose()
	{
		C_Battle control = new C_Battle();
		_root.MVCManagerInc.add_control("C_Battle", control);
		Viewer.Self.SetActive(true);
	}
	public void on_click(EventData e)
	{
		switch (e.Name) 
		{
		case "WeaponStrengthen":
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["Generals"]);
			break;
		case "RoleStrengthen":
			
			SceneConfig.instance().PlayMainAudio();
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["EquipBag"]);
			
			
			
			break;
		case "GetNewRole":
			if(SceneConfig.instance().checkSystemOpen(SystemType.FamousGeneral)) //檢查開放條件
			{
				SceneConfig.instance().PlayMainAudio();
				_root.MVCManagerInc.add_control_json(_root.MVCConfig["FamousGeneral"], false);
			}
			break;
		case "RaisePet":
			// The module switch is checked before the open condition. Only a successful open
			// clears the pet red dot.
			if(!_root.Modules["pet"].AsBool)
			{
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
				return;
			}
			
			
			if(SceneConfig.instance().checkSystemOpen(SystemType.Pet)) //檢查開放條件
			{
				_root.MVCManagerInc.add_control_json(_root.MVCConfig["PetMain"]);
				_root.RedModeulesInfo["pet"].AsInt = 0;
			}
			break;
		case "FriendTeam":
			
			if(EnemyId > 0)
			{
				getFriendInfo();
			}
			break;
		case "FightReport":
			
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10024));
			break;
		case "FightReplay":
			// The result screen is hidden before the existing battle model replays.
			Controler.hide();
			M_Battle battle = _root.MVCManagerInc.get_model("C_Battle") as M_Battle;
			battle.replay();
			break;
		case "Comfirm":
			SceneConfig.instance().PlayMainAudio();
			// Only codes "14-15", "46-5" and "36-30" lead anywhere. Other codes just play the
			// audio.
			switch (SelectPointData["code"]) 
			{
			case "14-15":
				_root.MVCManagerInc.add_control_json(_root.MVCConfig["Friend"]);
				break;
			case "46-5":
				_root.MVCManagerInc.add_control_json(_root.MVCConfig["GangFight"]);
				break;
			case "36-30":
				_root.MVCManagerInc.add_control_json(_root.MVCConfig["Guild"]);
				break;
				
			}
			break;
		}
	}
	
	public void Destroy()
	{
		EventCenter.instance().remove(this,"Php_18_20");
	}
}
