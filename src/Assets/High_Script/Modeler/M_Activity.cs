/*
 * Drives the activity hub. init binds each activity button, subscribes to the 34-1 and 41-1
 * replies, fills the top bar from _root.UserInfo and sets red markers from _root.RedModeulesInfo.
 * Most buttons follow one pattern: show a tip and stop when their flag in _root.Modules is off,
 * otherwise open the screen configured in _root.MVCConfig if checkSystemOpen passes, usually
 * hiding the red marker. The PK and camp battle buttons instead send a request and open a screen
 * only when the reply comes back. Destroy must be called to drop the two subscriptions.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class M_Activity:ModelBase
{
	public V_Activity Viewer;
	public C_Activity Controller;

	private static Dictionary<string,int> gq;
	#region MVC标准函数
	//[Invoked when script is loaded]
	public void init()
	{
		//事件
		Viewer.PlunderBtn.onClick.Add(new EventDelegate(this,"on_PlunderBtn_click",new EventData(this))); //Handle the user clicking your Button.
		Viewer.ArenaBtn.onClick.Add(new EventDelegate(this,"on_ArenaBtn_click",new EventData(this))); //Handle the user clicking your Button.
		Viewer.MineBtn.onClick.Add(new EventDelegate(this,"on_MineBtn_click",new EventData(this))); //Handle the user clicking your Button.
		Viewer.BloodyPalaceBtn.onClick.Add(new EventDelegate(this,"on_BloodyPalaceBtn_click",new EventData(this))); //Handle the user clicking your Button.
		Viewer.FightingBtn.onClick.Add(new EventDelegate(this,"on_FightingBtn_click",new EventData(this))); //Handle the user clicking your Button.
		Viewer.AttackOnMonsterBtn.onClick.Add(new EventDelegate(this,"on_AttackOnMonsterBtn_click",new EventData(this))); //Handle the user clicking your Button.

		Viewer.LeiTaiPKBtn.onClick.Add(new EventDelegate(this,"on_LeiTaiPKBtn_click",new EventData(this))); //Handle the user clicking your Button.
		Viewer.EliteCopyBtn.onClick.Add(new EventDelegate(this,"on_EliteCopyBtn_click",new EventData(this))); //Handle the user clicking your Button.
		Viewer.ActivityCopyBtn.onClick.Add(new EventDelegate(this,"on_ActivityCopyBtn_click",new EventData(this))); //Handle the user clicking your Button.
		Viewer.CampBattleBtn.onClick.Add(new EventDelegate(this,"on_CampBattleBtn_click",new EventData(this))); //Handle the user clicking your Button.


		Viewer.CrossServerFightBtn.onClick.Add(new EventDelegate(this,"on_CrossServerFightBtn_click",new EventData(this))); //Handle the user clicking your Button.

        // Registered before any request can be sent from a button, so the replies reach Php_34_1
        // and Php_41_1.
        EventCenter.instance().asyn_add(this, "Php_34_1");
        EventCenter.instance().asyn_add(this, "Php_41_1");

		initTopBar();
		setRedInfo();
	}

	public void Destroy()
	{
        EventCenter.instance().remove(this, "Php_34_1");
        EventCenter.instance().remove(this, "Php_41_1");
    }

	void setRedInfo()
	{

		// A SimpleJSON node for a missing key compares equal to null, so each check means the key
		// exists. A missing key leaves the marker as the view had it. A present key shows it only
		// above zero, e.g. "3" shows and "0" hides.
		JSONNode redModuleInfo = _root.RedModeulesInfo;
		bool red;
		if (redModuleInfo["arena"] != null)
		{
			red = redModuleInfo["arena"].AsInt > 0;
			Viewer.ArenaRed.SetActive(red);
		}

		if (redModuleInfo["assault"] != null)
		{
			red = redModuleInfo["assault"].AsInt > 0;
			Viewer.FightingRed.SetActive(red);
		}

		if (redModuleInfo["tower"] != null)
		{
			red = redModuleInfo["tower"].AsInt > 0;
			Viewer.BloodyPalaceRed.SetActive(red);
		}

		if (redModuleInfo["flying"] != null)
		{
			red = redModuleInfo["flying"].AsInt > 0;
			Viewer.MineRed.SetActive(red);
		}

		if (redModuleInfo["championship"] != null)
		{
			red = redModuleInfo["championship"].AsInt > 0;
			Viewer.LeiTaiPKRed.SetActive(red);
		}


		if (redModuleInfo["bossfight"] != null)
		{
			red = redModuleInfo["bossfight"].AsInt > 0;
			Viewer.AttackOnMonsterRed.SetActive(red);
		}

		if (redModuleInfo["elitecopy"] != null)
		{
			red = redModuleInfo["elitecopy"].AsInt > 0;
			Viewer.EliteCopyRed.SetActive(red);
		}

		if (redModuleInfo["activitycopy"] != null)
		{
			red = redModuleInfo["activitycopy"].AsInt > 0;
			Viewer.ActivityCopyRed.SetActive(red);
		}

		if (redModuleInfo["campfight"] != null)
		{
			red = redModuleInfo["campfight"].AsInt > 0;
			Viewer.CampBattleRed.SetActive(red);
		}
	}


	/// <summary>
	/// 发送PHP消息34-1擂台PK信息
	/// </summary>
	public void RequestPKInfo()
	{
        JSONNode json = new JSONClass();
		json["code"] = "34-1";
		json["data"] = string.Empty;
        // Php_34_1, registered in init, handles the reply and picks the championship screen.
        _root.NetProxyInc.send_to_socket_php(json, true);
	}

	public void send_to_Php_41_1()
	{
        JSONNode json = new JSONClass();
		json["code"] = "41-1";
		json["data"] = string.Empty;
        // Php_41_1 decides from the reply code whether the camp battle screen opens.
        _root.NetProxyInc.send_to_socket_php(json, true);
	}


	#endregion

	#region  精英副本
	public void on_EliteCopyBtn_click(EventData e)
	{
		// With the module flag off, tip text 10024 is shown and the system-open check is never
		// reached.
		if(_root.Modules["elitecopy"].AsBool == false)
		{
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10024));
			return;
		}
		if(SceneConfig.instance().checkSystemOpen(SystemType.EliteCopy, true))
		{
			// The screen is opened first so the C_Duplicate model exists when its starting tab is
			// set. This handler picks tab 0; the activity copy button opens the same screen on tab
			// 2.
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["DuplicateOther"], false);
            (_root.MVCManagerInc.get_model("C_Duplicate") as M_Duplicate).setInitSelectTab(0);
			EventCenter.instance().asyn_send(this, "checkNextNode", null);
			Viewer.EliteCopyRed.SetActive(false);
		}



	}
	#endregion

	#region  活动副本
	public void on_ActivityCopyBtn_click(EventData e)
	{
		if(_root.Modules["activitycopy"].AsBool == false)
		{
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10024));
			return;
		}
		if(SceneConfig.instance().checkSystemOpen(SystemType.ActivityCopy, true))
		{
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["DuplicateOther"], false);
            (_root.MVCManagerInc.get_model("C_Duplicate") as M_Duplicate).setInitSelectTab(2);
			Viewer.ActivityCopyRed.SetActive(false);
		}



	}
	#endregion

	#region 夺宝事件
	public void on_PlunderBtn_click()
	{
		if(_root.Modules["snatch"].AsBool == false)
		{
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10024));
			return;
		}
		if(SceneConfig.instance().checkSystemOpen(SystemType.RobTreasure, true))
		{
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["Treasure"]);

			EventCenter.instance().asyn_send(this, "checkNextNode", null);

		}
	}
	#endregion


	#region 竞技场事件
	public void on_ArenaBtn_click()
	{
		if(_root.Modules["arena"].AsBool == false)
		{
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10024));
			return;
		}
		if(SceneConfig.instance().checkSystemOpen(SystemType.Arena, true))
		{
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["Arena"]);
			EventCenter.instance().asyn_send(this, "checkNextNode", null);
			// Also zeroes the arena count in the shared red info, so a later setRedInfo keeps the
			// marker hidden; other handlers only hide the marker.
			_root.RedModeulesInfo["arena"].AsInt = 0;
			Viewer.ArenaRed.SetActive(false);
		}
	}
	#endregion

	#region 矿区事件
	public void on_MineBtn_click()
	{
		// The module key is "minearea", but MineRed is driven by the red info key "flying".
		if(_root.Modules["minearea"].AsBool == false)
		{
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10024));
			return;
		}
		if(SceneConfig.instance().checkSystemOpen(SystemType.Resources, true))
		{
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["Mineral"]);
			EventCenter.instance().asyn_send(this, "checkNextNode", null);
			Viewer.MineRed.SetActive(false);
		}
	}
	#endregion


	#region 龙珠之战事件
	public void on_DragonPearlBtn_click()
	{
		// Only shows the maintenance tip; no screen is opened from this handler.
		SceneConfig.instance ().show_systemTips (StringUtil.maintenanceCode);
	}
	#endregion

	#region 试练塔（鲜血战殿）事件
	public void on_BloodyPalaceBtn_click()
	{
		// "tower" is both the module key and the red info key for this button.
		if(_root.Modules["tower"].AsBool == false)
		{
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10024));
			return;
		}
		if(SceneConfig.instance().checkSystemOpen(SystemType.PracticeTower, true))
		{
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["TrialTower"]);
			Viewer.BloodyPalaceRed.SetActive(false);

		}

	}
	#endregion

	#region 战斗场（航海）事件
	public void on_FightingBtn_click()
	{
		// Guarded by the "assault" flag and the Contest system type; setRedInfo reads its marker
		// from the "assault" key.
		if(_root.Modules["assault"].AsBool == false)
		{
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10024));
			return;
		}
		if(SceneConfig.instance().checkSystemOpen(SystemType.Contest, true))
		{
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["Contest"]);
			Viewer.FightingRed.SetActive(false);
		}

	}
	#endregion

	#region 怪物攻城事件
	public void on_AttackOnMonsterBtn_click()
	{
		// Module flag and red info key are both "bossfight".
		if(_root.Modules["bossfight"].AsBool == false)
		{
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10024));
			return;
		}
		if(SceneConfig.instance().checkSystemOpen(SystemType.BossFight, true))
		{
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["BossFight"]);
			Viewer.AttackOnMonsterRed.SetActive(false);

		}
	}
	#endregion

	#region 擂台PK(天下会武)事件
	public void on_LeiTaiPKBtn_click()
	{
		if(_root.Modules["championship"].AsBool == false)
		{
			// Uses tip 10536 rather than the 10024 shown by the other disabled modules.
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10536));
			return;
		}
		// Below level 55 the player gets tip 10042; at exactly 55 the request is sent.
		if(_root.UserInfo["level"].AsInt < 55)
		{
			SceneConfig.instance ().show_systemTips (_root.getLanguageByCode (10042));
			return;
		}
		// No screen opens here; the 34-1 reply opens it, and the marker is hidden before that
		// reply arrives.
		RequestPKInfo();
		Viewer.LeiTaiPKRed.SetActive(false);

	}

	#endregion


    public void Php_41_1(EventData e)
    {
        // Codes 4101 and 1017 each show the tip text with that same code. 0 opens the camp battle
        // screen and hides its marker. Any other code does nothing visible.
        int code = (e.Data as JSONNode)["code"].AsInt;
        if (code == 4101)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(4101));
            return;
        }
        else if (code == 1017)
        {
             SceneConfig.instance().show_systemTips(_root.getLanguageByCode(1017));
            return;
        }
        else if (code == 0)
        {
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["CampBattle"]);
            Viewer.CampBattleRed.SetActive(false);
        }
    }

	#region 阵营战事件
	public void on_CampBattleBtn_click()
	{
        // Off shows tip 1744; there is no checkSystemOpen call, so access rests on the server's
        // 41-1 reply.
        if (!_root.Modules["campfight"].AsBool)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(1744));
            return;
        }
        send_to_Php_41_1();

	}
	#endregion

	#region 跨服战事件
	public void on_CrossServerFightBtn_click()
	{
		// Opens the prepare screen with no module flag or system-open check.
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["CrossServerFightPrepare"]);
	}
	#endregion

	public void initTopBar()
	{
		// Copies three fields from the shared user info as strings; "strength" goes into the label
		// named FightValue.
		JSONNode mine = _root.UserInfo;
		Viewer.SilverValue.text = mine["copper"];
		Viewer.GoldValue.text = mine["gold"];
		Viewer.FightValue.text = mine["strength"];
	}

	public void Php_34_1(EventData e)
	{
		// Reads content.championshipinfo.status and maps the stage to a screen. For example
		// "final08" opens PKDetail and "final32" opens PKSignup, while an unlisted or absent
		// status opens nothing.
		JSONNode info = (e.Data as JSONNode) ["content"]["championshipinfo"];

		string status = info["status"];
		switch(status)
		{
		case "final02":
		case "final01":
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["PKOver"]);
			break;
		case "prepare":
		case "end":
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["PKPrepare"]);
			break;
		case "final32":
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["PKSignup"]);
			break;
		case "final16":
		case "final08":
		case "final04":
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["PKDetail"]);
			break;
		}
	}
}
