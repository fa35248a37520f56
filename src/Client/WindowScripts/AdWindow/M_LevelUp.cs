/*
 * Drives the level-up window. init binds the confirm button and three shortcut buttons, then
 * initInfo shows the new level, a lineup milestone tip and possibly a new fight speed, and sends
 * an 11-4 request. Each shortcut button first checks a module flag, then whether its system is
 * open. If checkNew holds, the button closes this window so the new system can be shown; otherwise
 * it opens the target window from MVCConfig.
 */
using UnityEngine;
using SimpleJSON;

public class M_LevelUp : ModelBase 
{
    public V_LevelUp Viewer;
    public C_LevelUp Controler;

    public void init()
    {
        Viewer.ConfirmBtn.onClick.Add(new EventDelegate(this, "on_ConfirmBtn_Click", new EventData(this, null)));
        Viewer.ArenaBtn.onClick.Add(new EventDelegate(this, "on_ArenaBtn_click", new EventData(this, null)));
        Viewer.FightingBtn.onClick.Add(new EventDelegate(this, "on_FightingBtn_click", new EventData(this, null)));
        Viewer.PlunderBtn.onClick.Add(new EventDelegate(this, "on_PlunderBtn_click", new EventData(this, null)));

        initInfo();
    }

    public void on_ConfirmBtn_Click(EventData e)
    {
        // Confirm closes the window, then lets SceneConfig show any newly unlocked system.
        _root.MVCManagerInc.del_control("C_LevelUp");
        SceneConfig.instance().checkShowNewSystem();
    }

    public void on_ArenaBtn_click()
    {
		// A false module flag shows the 10024 language text and stops before any other check.
		if(!_root.Modules["arena"].AsBool)
		{
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10024));
			return;
		}

        if (SceneConfig.instance().checkSystemOpen(SystemType.Arena,true))
        {
            // When checkNew is true, the level-up window closes for the new-system display instead
            // of opening Arena; the other two buttons follow the same pattern.
            if (SceneConfig.instance().checkNew())
            {
                _root.MVCManagerInc.del_control("C_LevelUp");
                SceneConfig.instance().checkShowNewSystem();
            }
            else
            {
                _root.MVCManagerInc.add_control_json(_root.MVCConfig["Arena"]);
            }
        }
    }

    public void on_FightingBtn_click()
    {
		if(!_root.Modules["assault"].AsBool)
		{
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10024));
			return;
		}

        if (SceneConfig.instance().checkSystemOpen(SystemType.Contest,true))
        {
            if (SceneConfig.instance().checkNew())
            {
                _root.MVCManagerInc.del_control("C_LevelUp");
                SceneConfig.instance().checkShowNewSystem();
            }
            else
            {
                _root.MVCManagerInc.add_control_json(_root.MVCConfig["Contest"]);
            }
        }
    }

    public void on_PlunderBtn_click()
    {
		if(!_root.Modules["snatch"].AsBool)
		{
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10024));
			return;
		}

        if (SceneConfig.instance().checkSystemOpen(SystemType.RobTreasure,true))
        {
            if (SceneConfig.instance().checkNew())
            {
                _root.MVCManagerInc.del_control("C_LevelUp");
                SceneConfig.instance().checkShowNewSystem();
            }
            else
            {
                _root.MVCManagerInc.add_control_json(_root.MVCConfig["Treasure"]);
            }
        }
    }

    void setLineupTips(int lineupNum)
    {
        Viewer.LineupTips.text = _root.getLanguageByCode(10256) + lineupNum;
    }

    void initInfo()
    {
        var level = _root.UserInfo["level"].AsInt;
        var lastLevel = _root.lastLevel;

        Viewer.Level.text = level.ToString();
        // Branches are tested lowest milestone first and only the first match runs, so a jump
        // across several milestones shows just the lowest. For example, lastLevel 4 and level 19
        // crosses both 5 and 18 but shows 3, not 4.
        if (lastLevel < 2 && level >= 2)
        {
            setLineupTips(2);
        }
        else if (lastLevel < 5 && level >= 5)
        {
            // Crossing level 5 also sets fight speed to 1.5.
            SceneConfig.instance().fightSpeed = 1.5f;
            setLineupTips(3);
        }
        else if (lastLevel < 18 && level >= 18)
        {
            setLineupTips(4);
        }
        else if (lastLevel < 24 && level >= 24)
        {
            setLineupTips(5);
        }
        else if (lastLevel < 30 && level >= 30)
        {
            setLineupTips(6);
        }
        else
        {
            // With no milestone crossed, the tip is hidden; fight speed becomes 2 only when the
            // level is exactly 40.
            Viewer.LineupTips.gameObject.SetActive(false);
            if (level == 40)
            {
                SceneConfig.instance().fightSpeed = 2;
            }
        }

        JSONNode node = new JSONClass();
        node["code"] = "11-4";
        node["data"] = "";
        _root.NetProxyInc.send_to_socket_php(node, false);
    }
}
