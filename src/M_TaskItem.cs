/*
 * Model for one daily task row. setInfo reads the server entry and fills the row from the
 * sg_dailytask table, and goBtn opens the game module the task points to, after checking that the
 * module is enabled and the system is open.
 */
using System;
using System.Text;
using SimpleJSON;

public class M_TaskItem:ModelBase
{
	public V_TaskItem Viewer;
	public C_TaskItem Controler;
	// 每日任务Id
	public int dailytask_id;
	// 任务Id
	public string id;
	// 是否完成
	public string status;
	// 完成进度
	public int countPro;
	// 当前进度
	public int curPro;
	// 初始化
	public void init()
	{
		// Also subscribes to "Php_16_3", and Destroy removes that subscription; no handler for it
		// appears in this class.
		Viewer.goBtn.onClick.Add (new EventDelegate (this, "on_goBtn_click", new EventData (this)));

		EventCenter.instance ().asyn_add (this, "Php_16_3");
	}
	// 释放内存
	public void Destroy()
	{
		EventCenter.instance ().remove (this, "Php_16_3");
	}
	// 进入任务
	public void on_goBtn_click(EventData e)
	{
		// Branches on dailytask_id. Most branches return with tip 10071 when their _root.Modules
		// flag is false, then open the control only if checkSystemOpen passes. Ids 1, 2 and 5 skip
		// both checks; ids 10 and 12 skip checkSystemOpen. Any other id does nothing.
		if (dailytask_id == 11) {
			// 进入名将录
				if (!_root.Modules ["star"].AsBool) {
					SceneConfig.instance ().show_systemTips (_root.getLanguageByCode (10071));
					return;
				}
				if (SceneConfig.instance ().checkSystemOpen (SystemType.FamousGeneral, true)) {
					_root.MVCManagerInc.add_control_json (_root.MVCConfig ["FamousGeneral"], false);
				}
		}

		else if (dailytask_id == 12) {
			// 进入武魂锻造
				if (!_root.Modules ["equip"].AsBool) {
					SceneConfig.instance ().show_systemTips (_root.getLanguageByCode (10071));
					return;
				}
				// The bag type is set before the EquipBag control is added.
				BagParam.bagType = 1;
				_root.MVCManagerInc.add_control_json (_root.MVCConfig ["EquipBag"]);
		}

		else if (dailytask_id == 13) {
			// 进入军团
				if (!_root.Modules ["team"].AsBool) {
					SceneConfig.instance ().show_systemTips (_root.getLanguageByCode (10071));
					return;
				}
				if(SceneConfig.instance().checkSystemOpen(SystemType.Army, true)){
					// A team_id above 0 opens the guild itself; otherwise the create screen opens
					// and its model is tagged.
					var tid=_root.UserInfo["team_id"].AsInt;
					if (0<tid) {
						_root.MVCManagerInc.add_control_json(_root.MVCConfig["Guild"]);
					}else{
						_root.MVCManagerInc.add_control_json(_root.MVCConfig["GuildCreate"]);
						(_root.MVCManagerInc.get_model("C_GuildCreate") as M_GuildCreate).setTag(1);
					}
				}
		}
		
		else if (dailytask_id == 1) {
			// 进入精英副本
				_root.MVCManagerInc.add_control_json (_root.MVCConfig ["DuplicateOther"]);
				(_root.MVCManagerInc.get_model ("C_Duplicate") as M_Duplicate).setInitSelectTab (0);
		}
		
		else if (dailytask_id == 2) {
			// 进入挂机副本
				_root.MVCManagerInc.add_control_json (_root.MVCConfig ["Duplicate"], false);
		}
		
		else if (dailytask_id == 3) {
			// 进入聚宝盆
				if (!_root.Modules ["snatch"].AsBool) {
					SceneConfig.instance ().show_systemTips (_root.getLanguageByCode (10071));
					return;
				}
				if (SceneConfig.instance ().checkSystemOpen (SystemType.RobTreasure, true)) {
					_root.MVCManagerInc.add_control_json (_root.MVCConfig ["Treasure"]);
				}
		}
		
		else if (dailytask_id == 4) {
			// 进入竞技场
				if (!_root.Modules ["arena"].AsBool) {
					SceneConfig.instance ().show_systemTips (_root.getLanguageByCode (10071));
					return;
				}
				if (SceneConfig.instance ().checkSystemOpen (SystemType.Arena, true)) {
					_root.MVCManagerInc.add_control_json (_root.MVCConfig ["Arena"]);
				}
		}
		
		else if (dailytask_id == 5) {
			// 进入资源副本
				_root.MVCManagerInc.add_control_json (_root.MVCConfig ["DuplicateOther"], false);
				(_root.MVCManagerInc.get_model ("C_Duplicate") as M_Duplicate).setInitSelectTab (2);
		}
		
		else if (dailytask_id == 6) {
			// 进入星象
				if (!_root.Modules ["aster"].AsBool) {
					SceneConfig.instance ().show_systemTips (_root.getLanguageByCode (10071));
					return;
				}
				if (SceneConfig.instance ().checkSystemOpen (SystemType.Astral, true)) {
					_root.MVCManagerInc.add_control_json (_root.MVCConfig ["Astrology"]);
				}
		}
		
		else if (dailytask_id == 7) {
			// 进入战魂
				if (!_root.Modules ["fightsoul"].AsBool) {
					SceneConfig.instance ().show_systemTips (_root.getLanguageByCode (10071));
					return;
				}
				if (SceneConfig.instance ().checkSystemOpen (SystemType.WarSoul, true)) {
					_root.MVCManagerInc.add_control_json (_root.MVCConfig ["HunterSoul"]);
				}
		}
		
		else if (dailytask_id == 8) {
			// 进入试炼塔
				if (!_root.Modules ["tower"].AsBool) {
					SceneConfig.instance ().show_systemTips (_root.getLanguageByCode (10071));
					return;
				}
				if (SceneConfig.instance ().checkSystemOpen (SystemType.PracticeTower, true)) {
					_root.MVCManagerInc.add_control_json (_root.MVCConfig ["TrialTower"]);
				}
		}
		
		else if (dailytask_id == 9) {
			// 进入BOSS战
				if (!_root.Modules ["bossfight"].AsBool) {
					SceneConfig.instance ().show_systemTips (_root.getLanguageByCode (10071));
					return;
				}
				if (SceneConfig.instance ().checkSystemOpen (SystemType.BossFight, true)) {
					_root.MVCManagerInc.add_control_json (_root.MVCConfig ["BossFight"]);
				}
		}
		
		else if (dailytask_id == 10) {
			// 进入好友
				if (!_root.Modules ["friend"].AsBool) {
					SceneConfig.instance ().show_systemTips (_root.getLanguageByCode (10071));
					return;
				}
				_root.MVCManagerInc.add_control_json (_root.MVCConfig ["Friend"]);
		}
	}

	// 接收数据
	public void setInfo(SimpleJSON.JSONNode info,int i)
	{
		// int.Parse throws if dailytask_id is missing or not numeric. The progress label is built
		// as prefix + curPro + "/" + complete, so count 2 against complete 5 gives "…2/5".
		dailytask_id=int.Parse((string)info["dailytask_id"]);
		curPro=info["count"].AsInt;
		//获取每日任务资料
		string s = "SELECT * FROM sg_dailytask WHERE id IN (" + dailytask_id + ") ";
		SQLiteQuery qr = new SQLiteQuery(_root.ConnDBInc.DB, s);		
		while (qr.Step()) {
			Viewer.Rank.text=qr.GetString("name");
			Viewer.Map.spriteName=qr.GetString("icon");
			Viewer.getScore.text= qr.GetInteger("score") + string.Empty;
			Viewer.Infomation.text=qr.GetString("intro");
			countPro=qr.GetInteger("complete");
			Viewer.Progress.text=_root.getLanguageByCode(10484) + curPro+"/"+countPro ;
		}
		qr.Release ();

		id=(string)info["id"];
		status=(string)info["status"];
		// Any status other than "inprogress" or "finished" leaves the button and the finish mark
		// as they were.
		if (status=="inprogress") {
			Viewer.goBtn.gameObject.active=true;
			Viewer.Finish.active=false;
		}else if (status=="finished") {
			Viewer.Finish.active=true;
			Viewer.goBtn.gameObject.active=false;
		}
	}
}
