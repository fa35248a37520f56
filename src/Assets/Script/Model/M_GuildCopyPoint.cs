/*
 * Runs a guild copy point screen in one of two modes, chosen by Viewer.IsCaptain: a list of the
 * teams at one copy point, or the room of a single team. init wires the buttons and registers
 * handler methods with EventCenter by name, and Destroy removes the same names. Buttons build
 * {code, data} JSON requests and send them through NetProxyInc. Replies and pushes come back to
 * the Php_ and Socket_ handlers, which rebuild a pooled item list, open child controllers or close
 * this control. memberType, teamcopyId and teamData are shared state, written by initData or
 * catationInitData and read by the button handlers.
 */
using UnityEngine;
using System;
using SimpleJSON;
using System.Collections.Generic;

public class M_GuildCopyPoint : ModelBase
{
    public V_GuildCopyPoint Viewer;
    public C_GuildCopyPoint Controler;
    /// <summary>
    /// The sg_teamcopy config row loaded by initNodeBasicData, or null when the lookup finds
    /// nothing; on_viewdrop_click reads its dropinfo.
    /// </summary>
    private JSONNode nodeData;
    private string teamcopy_id;
    /// <summary>
    /// Id that every request sends. initData fills it from the selected node's id, and
    /// catationInitData fills it from the team info's id.
    /// </summary>
    private string teamcopyId;

    /// <summary>
    /// Taken from the config row's minplayer value.
    /// </summary>
    private int playerNumLimit;

    /// <summary>
    /// Count of fightuserlist entries in the last team data shown.
    /// </summary>
    private int nowPlayerNum;

    private int memberType = 1;//1(team member),2(captain)

    /// <summary>
    /// Last content passed to catationInitData; on_orderTeam_click reads its fight user list.
    /// </summary>
    private JSONNode teamData;
    /// <summary>
    /// Pool of row controllers. Rows are hidden and reused rather than destroyed, and the pool only
    /// grows.
    /// </summary>
    private List<C_GuildCopyPointItem> itemList;


    /// <summary>
    /// Set by on_createTeam_click so the next Socket_43_1 is swallowed once instead of reopening
    /// the screen.
    /// </summary>
    private bool refreshFlag = false;

    private int itemNum;

    /// <summary>
    /// Team count shown in the list view. Php_43_3 and Php_43_5 pass it on.
    /// </summary>
    private int teamsNum;
    
    public M_GuildCopyPoint()
    {
    }

    public int getPlayerNumLimit()
    {
        return playerNumLimit;
    }

    public int getNowPlayerNum()
    {
        return nowPlayerNum;
    }

    public string getTeamcopyId()
    {
        return teamcopyId;
    }
    
    public void init()
    {
        itemList = new List<C_GuildCopyPointItem>();
        Viewer.ReturnBtn.onClick.Add(new EventDelegate(this, "on_return_click", new EventData(this, null)));
        Viewer.ChatBtn.onClick.Add(new EventDelegate(this, "on_chat_click", new EventData(this, null)));
        Viewer.ViewDropBtn.onClick.Add(new EventDelegate(this, "on_viewdrop_click", new EventData(this, null)));
        // The branch chosen here must match the one in Destroy, so IsCaptain must not change
        // between init and Destroy or some handlers stay registered.
        if (Viewer.IsCaptain)
        {
            Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_return_click", new EventData(this, null)));
            Viewer.InvitationBtn.onClick.Add(new EventDelegate(this, "on_invitation_click", new EventData(this, null)));
            Viewer.OrderBtn.onClick.Add(new EventDelegate(this, "on_orderTeam_click", new EventData(this, null)));
            Viewer.AutoSelectBtn.onClick.Add(new EventDelegate(this, "on_AutoSelect_click", new EventData(this, null)));
            Viewer.HireBtn.onClick.Add(new EventDelegate(this, "on_Hire_click", new EventData(this, null)));

            // Each registered name matches a method of this class of the same name.
            EventCenter.instance().asyn_add(this, "Php_43_10");
            EventCenter.instance().asyn_add(this, "Php_43_7");
            EventCenter.instance().asyn_add(this, "Php_43_17");
            EventCenter.instance().asyn_add(this, "Php_43_4");
            EventCenter.instance().asyn_add(this, "Php_43_6");
            EventCenter.instance().asyn_add(this, "Php_43_11");
            EventCenter.instance().asyn_add(this, "Php_43_12");
            EventCenter.instance().asyn_add(this, "Php_43_15");
            EventCenter.instance().asyn_add(this, "Php_43_9");
            EventCenter.instance().asyn_add(this, "Php_43_18");
            EventCenter.instance().asyn_add(this, "Php_43_19");
            EventCenter.instance().asyn_add(this, "Socket_43_4");
            EventCenter.instance().asyn_add(this, "Socket_43_2");
            EventCenter.instance().asyn_add(this, "Socket_43_3");
        }
        else
        {
            Viewer.CreateTeamBtn.onClick.Add(new EventDelegate(this, "on_createTeam_click", new EventData(this, null)));

            EventCenter.instance().asyn_add(this, "Php_43_5");
            EventCenter.instance().asyn_add(this, "Php_43_3");
            EventCenter.instance().asyn_add(this, "Socket_43_1");
        }

    }


    void Socket_43_1(EventData _v)
    {
        // Example: creating a team sets the flag, the first Socket_43_1 only clears it, and any
        // later Socket_43_1 reopens the copy point.
        if (refreshFlag)
        {
            refreshFlag = false;
            return;
        }
        JSONNode jsoNode = _v.Data as JSONNode;
        (_root.MVCManagerInc.get_model("C_GuildCopy") as M_GuildCopy).OnCopyPointOpen(jsoNode["content"]["teamcopy_id"]);
    }

    void Socket_43_4(EventData _v)
    {
        //box
        Transform box = Instantiate(Viewer.TipsPanel) as Transform;
        box.parent = SceneConfig.instance().NGUIRoot;
        box.localScale = new Vector3(1, 1, 1);
        box.localPosition = new Vector3(0, 0, 0);
        TipPanel pageBox = box.GetComponent<TipPanel>();
        pageBox.setType(1);
        pageBox.confirm = on_Confirm_dissolve;
        pageBox.init("提示", "您的队伍已解散!");
    }

    void on_Confirm_dissolve()
    {
        _root.MVCManagerInc.del_control("C_GuildCopyPoint_Captain");
    }

    void Socket_43_2(EventData _v)
    {
        // Requests code 43-12 for the current team; Php_43_12 is the handler registered for that
        // code's result.
        JSONNode getData = new JSONClass();
        getData["code"] = "43-12";
        JSONNode getParam = new JSONClass();
        getParam["team_copy_team_id"] = this.teamcopyId;
        getData["data"] = getParam;
        _root.NetProxyInc.send_to_socket_php(getData, true);
    }

    void Socket_43_3(EventData _v)
    {
        // Same request shape as Socket_43_2, but with code 43-15.
        JSONNode getData = new JSONClass();
        getData["code"] = "43-15";
        JSONNode getParam = new JSONClass();
        getParam["team_copy_team_id"] = this.teamcopyId;
        getData["data"] = getParam;
        _root.NetProxyInc.send_to_socket_php(getData, true);
    }

    void Php_43_9(EventData _v)
    {
        Debug.Log(_v.Data);
        JSONNode jsoNode = _v.Data as JSONNode;
        // Rebuilds the room from the returned content.
        catationInitData(jsoNode["content"], 1, 1);
    }

    void Php_43_15(EventData _v)
    {
        Debug.Log(_v.Data);
        JSONNode jsoNode = _v.Data as JSONNode;
        // Hands the whole reply to a new fight controller parented under this screen's viewer.
        C_GuildCopyFight controller = new C_GuildCopyFight();
        _root.MVCManagerInc.add_control("C_GuildCopyFight", controller);
        controller.Build(Viewer.gameObject.transform, jsoNode);
    }

    public void fight()
    {
        // Sends code 43-11 with the current team id.
        JSONNode getData = new JSONClass();
        getData["code"] = "43-11";
        JSONNode getParam = new JSONClass();
        getParam["team_copy_team_id"] = this.teamcopyId;
        getData["data"] = getParam;
        _root.NetProxyInc.send_to_socket_php(getData, true);
    }

    private void on_return_click()
    {
        // In the captain view, leaving needs confirmation. The text depends on memberType, and
        // on_Confirm_Click sends the matching request. The list view closes directly under a
        // different control name.
        if (Viewer.IsCaptain)
        {
            Transform box = Instantiate(Viewer.TipsPanel) as Transform;
            box.parent = SceneConfig.instance().NGUIRoot;
            box.localScale = new Vector3(1, 1, 1);
            box.localPosition = new Vector3(0, 0, 0);
            TipPanel pageBox = box.GetComponent<TipPanel>();
            pageBox.confirm = on_Confirm_Click;
            if (memberType==1)
            {
                pageBox.init("退出队伍", "确定要退出队伍吗？");
            }
            else
            {
                pageBox.init("解散队伍", "确定要解散队伍吗？");
            }
        }
        else
        {
            _root.MVCManagerInc.del_control("C_GuildCopyPoint");
        }
    }

    private void on_Hire_click()
    {
        JSONNode getData = new JSONClass();
        getData["code"] = "43-17";
        JSONNode getParam = new JSONClass();
        getParam["team_copy_team_id"] = this.teamcopyId;
        getData["data"] = getParam;
        _root.NetProxyInc.send_to_socket_php(getData, true);
    }

    private void on_Confirm_Click()
    {
        JSONNode getData = new JSONClass();
        // memberType 1 sends 43-6 and memberType 2 sends 43-4. Either way the captain control is
        // closed right after sending, without waiting for a reply.
        if (memberType == 1)
        {
            getData["code"] = "43-6";
        }
        else
        {
            getData["code"] = "43-4";
        }
        JSONNode getParam = new JSONClass();
        getParam["team_copy_team_id"] = this.teamcopyId;
        getData["data"] = getParam;
        _root.NetProxyInc.send_to_socket_php(getData, true);

        _root.MVCManagerInc.del_control("C_GuildCopyPoint_Captain");
    }

    private void on_viewdrop_click()
    {
        // The reward window always opens with its title. Its info is filled only when a config row
        // is loaded.
        Transform item = Instantiate(Viewer.RewardWindow) as Transform;
        item.parent = SceneConfig.instance().NGUIRoot;
        item.localPosition = Vector3.zero;
        item.localScale = Vector3.one;
        C_RewardWindow controller = new C_RewardWindow();
        _root.MVCManagerInc.add_control("C_RewardWindow", controller);
        controller.Build(item.gameObject, transform);
        controller.Modeler.setTitle("胜利概率掉落");
        if (null != nodeData)
        {
            var str = (string)nodeData["dropinfo"];
            var _info = new System.Text.StringBuilder(String.Empty);
            // Each parsed entry contributes only its first field, as an int, formatted as a reward
            // token. Example: entries starting with 101 and 205 give "3|101|1,3|205|1," and the
            // Substring drops the final comma.
            var _parameter = StringUtil.str2Array(str);
            foreach (string[] _item in _parameter)
            {
                _info.Append(string.Format("3|{0}|1,", int.Parse(_item[0])));
            }
            var pin = _info.ToString();
            controller.Modeler.setInfo(pin.Substring(0, pin.Length - 1));
        }
    }

    private void on_AutoSelect_click()
    {
        // Only the captain (memberType 2) gets past this check.
        if (memberType == 1)
        {
            SceneConfig.instance().show_systemTips("只有队长可以勾选自动开战");
            return;
        }

        JSONNode getData = new JSONClass();
        getData["code"] = "43-10";
        JSONNode getParam = new JSONClass();
        getParam["team_copy_team_id"] = this.teamcopyId;
        // Asks for the opposite of what is shown: "0" when the tick is visible and "1" when it is
        // hidden.
        getParam["autofight"] = Viewer.AutoSelected.activeSelf ? "0" : "1";
        getData["data"] = getParam;
        _root.NetProxyInc.send_to_socket_php(getData, true);

        // Toggles the tick locally right after sending, without waiting for the server's answer.
        Viewer.AutoSelected.SetActive(!Viewer.AutoSelected.activeSelf);
    }

    private void on_createTeam_click()
    {
        refreshFlag = true;
        JSONNode getData = new JSONClass();
        getData["code"] = "43-3";
        JSONNode getParam = new JSONClass();
        // Sends teamcopyId under team_copy_id; the other requests use team_copy_team_id.
        getParam["team_copy_id"] = this.teamcopyId;
        getData["data"] = getParam;
        _root.NetProxyInc.send_to_socket_php(getData, true);
    }

    private void on_chat_click()
    {
        C_Chat controller = new C_Chat();
        _root.MVCManagerInc.add_control("C_Chat", controller);
        // Opens the chat controller on tab 2 with an empty second argument.
        controller.Modeler.setTabTemp(2, string.Empty, false);
    }

    private void on_invitation_click()
    {
        JSONNode getData = new JSONClass();
        getData["code"] = "43-7";
        JSONNode getParam = new JSONClass();
        getParam["team_copy_team_id"] = this.teamcopyId;
        getData["data"] = getParam;
        _root.NetProxyInc.send_to_socket_php(getData, true);
    }

    private void on_orderTeam_click()
    {
        // Members (memberType 1) cannot reorder the team.
        if (memberType == 1)
        {
            return;
        }
        Transform item = Instantiate(Viewer.FightSortPanel) as Transform;
        item.parent = Viewer.transform;
        item.localPosition = Vector3.zero;
        item.localScale = Vector3.one;
        C_GuildCopyFightSort controller = new C_GuildCopyFightSort();
        _root.MVCManagerInc.add_control("C_GuildCopyFightSort", controller);
        controller.Build(item.gameObject, transform);
        // Gives the sort panel the fight user list from teamData, which catationInitData stores.
        controller.Modeler.initData(teamData["teamcopyteaminfo"]["fightuserlist"].AsArray);
    }


    /// <summary>
    /// Called with the reordered user ids and sends them as fight_user_ids under code 43-9.
    /// </summary>
    public void sendCodeChandeFightSort(JSONArray arr)
    {
        JSONNode getData = new JSONClass();
        getData["code"] = "43-9";
        JSONNode getParam = new JSONClass();
        getParam["team_copy_team_id"] = this.teamcopyId;
        getParam["fight_user_ids"] = arr;
        getData["data"] = getParam;
        _root.NetProxyInc.send_to_socket_php(getData, true);
    }

    void Php_43_12(EventData _v)
    {
        Debug.Log(_v.Data);
        JSONNode jsoNode = _v.Data as JSONNode;
        // Rebuilds the room with the latest content.
        catationInitData(jsoNode["content"], memberType, teamsNum);
    }

    void Php_43_11(EventData _v)
    {
        Debug.Log(_v.Data);
        
    }

    void Php_43_18(EventData _v)
    {
        // Closes the invitation/hire panel.
        _root.MVCManagerInc.del_control("C_GuildCopyInvitation");
    }

    void Php_43_19(EventData _v)
    {
        Debug.Log(_v.Data);
        JSONNode jsoNode = _v.Data as JSONNode;
        (_root.MVCManagerInc.get_model("C_GuildCopyInvitation") as M_GuildCopyInvitation).initData(jsoNode["content"]["teamcopyhirelist"].AsArray);
    }

    void Php_43_17(EventData _v)
    {
        Debug.Log(_v.Data);
        JSONNode _data = _v.Data as JSONNode;

        // Php_43_17 and Php_43_7 both add a control named C_GuildCopyInvitation. This one uses the
        // HireItem prefab and the hire list; Php_43_7 uses the InvitationItem prefab and the
        // invite list.
        Transform item = Instantiate(Viewer.HireItem) as Transform;
        item.parent = Viewer.transform;
        item.localPosition = Vector3.zero;
        item.localScale = Vector3.one;
        C_GuildCopyInvitation controller = new C_GuildCopyInvitation();
        _root.MVCManagerInc.add_control("C_GuildCopyInvitation", controller);
        controller.Build(item.gameObject, transform);
        controller.Modeler.initData(_data["content"]["teamcopyhirelist"].AsArray);
    }

    void Php_43_7(EventData _v)
    {
        Debug.Log(_v.Data);
        JSONNode _data = _v.Data as JSONNode;

        Transform item = Instantiate(Viewer.InvitationItem) as Transform;
        item.parent = Viewer.transform;
        item.localPosition = Vector3.zero;
        item.localScale = Vector3.one;
        C_GuildCopyInvitation controller = new C_GuildCopyInvitation();
        _root.MVCManagerInc.add_control("C_GuildCopyInvitation", controller);
        controller.Build(item.gameObject, transform);
        controller.Modeler.initData(_data["content"]["teamcopyinvitelist"].AsArray);
    }

    void Php_43_5(EventData _v)
    {
        Debug.Log(_v.Data);
        JSONNode jsoNode = _v.Data as JSONNode;
        (_root.MVCManagerInc.get_model("C_GuildCopy") as M_GuildCopy).OnCopyPoint_MemberOpen(teamsNum, jsoNode["content"]);
        _root.MVCManagerInc.del_control("C_GuildCopyPoint");
    }

    void Php_43_3(EventData _v)
    {
        Debug.Log(_v.Data);
        // A new team was created. The count is raised before it is passed on, so 3 teams are
        // reported as 4.
        teamsNum++;
        JSONNode jsoNode = _v.Data as JSONNode;
        (_root.MVCManagerInc.get_model("C_GuildCopy") as M_GuildCopy).OnCopyPoint_CaptainOpen(teamsNum, jsoNode["content"]);
        _root.MVCManagerInc.del_control("C_GuildCopyPoint");
    }


    private void hiddenItemList()
    {
        // Hides every pooled row, so rows beyond the new data count stay hidden after a rebuild.
        foreach (C_GuildCopyPointItem item in itemList)
        {
            item.Viewer.gameObject.SetActive(false);
        }
        // NoTeamTips is only touched when it is assigned.
        if (null!=Viewer.NoTeamTips)
        {
            Viewer.NoTeamTips.SetActive(false);
        }
        
    }

    /// <summary>
    /// Fills the team list view. Example: with 3 pooled rows and 5 teams, rows 0 to 2 are reused
    /// and 2 new ones are created. With 2 teams, only the first 2 rows are shown again.
    /// </summary>
    public void initData(JSONNode data, JSONNode selectNode)
    {
        hiddenItemList();
        this.teamcopyId = selectNode["id"];
        int teams = selectNode["teams"].AsInt;
        this.teamsNum = teams;
        initNodeBasicData(selectNode["teamcopy_id"], teamsNum);
        JSONArray arr = data["teamcopyteamlist"].AsArray;
        // With no teams, only the empty tip is shown and the list is left hidden.
        if (arr.Count==0)
        {
            Viewer.NoTeamTips.SetActive(true);
            return;
        }
        int itemCount = itemList.Count;
        int arrCount = arr.Count;

        Transform grid = Viewer.Grid.transform;
        for (int i = 0; i < arrCount; i++)
        {
            if (i < itemCount)
            {
                C_GuildCopyPointItem item = itemList[i];
                item.Viewer.gameObject.SetActive(true);
                // Rows get a 1-based rank and "0" as the third argument, where catationInitData
                // passes the captain's user id.
                item.Modeler.initData(arr[i], i + 1, "0");
            }
            else
            {
                //Inst a new one
                Transform tableItem = Instantiate(Viewer.PointItem) as Transform;
                tableItem.parent = grid;
                tableItem.localScale = Vector3.one;
                // New rows are named by index, i.e. "0", "1" and so on.
                tableItem.gameObject.name = i.ToString();
                C_GuildCopyPointItem item = new C_GuildCopyPointItem();
                item.Build(tableItem.gameObject, transform);
                item.Modeler.initData(arr[i], i + 1, "0");
                itemList.Add(item);
            }

        }
        // Asks the grid to lay out again after rows were shown or added.
        Viewer.Grid.repositionNow = true;
    }


    private void initNodeBasicData(string teamcopy_id, int teamsNum)
    {
        // Every field below is set only when the config row exists; otherwise the earlier values
        // stay.
        nodeData = _root.getData("sg_teamcopy", teamcopy_id);
        if (null != nodeData)
        {
            playerNumLimit = nodeData["minplayer"].AsInt;
            // Textures are loaded under the GuildCopyPoint group, which Destroy releases.
            Viewer.BossIcon.mainTexture = SceneConfig.instance().LoadTexture("FightHead/" + nodeData["icon"], "GuildCopyPoint");
            Viewer.BossIcon.MakePixelPerfect();
            Viewer.GainCoins.text = (string)nodeData["coins"];
            Viewer.CopyName.text = (string)nodeData["name"];
        }
        // The captain view clears the team count label; only the list view shows teamsNum.
        if (Viewer.IsCaptain)
        {
            Viewer.TeamNum.text = string.Empty;
        }
        else
        {
            Viewer.TeamNum.text = "部队数： " + teamsNum;
        }
    }


    /// <summary>
    /// Fills the team room from team data. The captain's user id is compared with the current
    /// user's to set memberType: a match gives 2, otherwise 1. The fight user list then fills the
    /// same row pool that initData uses.
    /// </summary>
    public void catationInitData(JSONNode data, int type,int teamsNum)
    {
        teamData = data;
        hiddenItemList();
        JSONNode teamcopyteaminfo = data["teamcopyteaminfo"];
        teamcopyId = teamcopyteaminfo["id"];
        teamcopy_id = teamcopyteaminfo["teamcopy_id"];
        string capterid = teamcopyteaminfo["user_id"];
        string userid = _root.UserInfo["user_id"];
        // The string comparison assumes both user ids are present in the data.
        memberType = capterid.Equals(userid) ? 2 : 1;
        JSONArray arr = teamcopyteaminfo["fightuserlist"].AsArray;

        int itemCount = itemList.Count;
        nowPlayerNum = arr.Count;
       
        Transform grid = Viewer.Grid.transform;
        for (int i = 0; i < nowPlayerNum ; i++)
        {
            if (i < itemCount)
            {
                C_GuildCopyPointItem item = itemList[i];
                item.Viewer.gameObject.SetActive(true);
                item.Modeler.initData(arr[i], i + 1, capterid);
            }
            else
            {
                //Inst a new one
                Transform tableItem = Instantiate(Viewer.PointItem) as Transform;
                tableItem.parent = grid;
                tableItem.localScale = Vector3.one;
                tableItem.gameObject.name = i.ToString();
                C_GuildCopyPointItem item = new C_GuildCopyPointItem();
                item.Build(tableItem.gameObject, transform);
                item.Modeler.initData(arr[i], i + 1, capterid);
                itemList.Add(item);
            }

        }
        Viewer.Grid.repositionNow = true;

        // Runs after the rows are filled and passes the member count as its second argument, which
        // the captain view does not display.
        initNodeBasicData(teamcopy_id, nowPlayerNum);


        // Must run after memberType is set above.
        initBtnsByType();
    }

    private void initBtnsByType()
    {
        // Only the member case changes the buttons: the order button is greyed and disabled, and
        // the return label is replaced. The captain case leaves the buttons as they are.
        if (memberType == 1)
        {
            Viewer.OrderBtn.gameObject.GetComponent<UISprite>().color = Color.blue;
            Viewer.OrderBtn.gameObject.GetComponent<UIButton>().enabled = false;
            Viewer.OrderBtn.gameObject.GetComponent<UIButton>().isEnabled = false;
            Viewer.ReturnBtnLabel.text = "退出队伍";
        }
    }

    /// <summary>
    /// Removes the same handler names as init for the current mode and releases the screen's
    /// texture group.
    /// </summary>
    public void Destroy()
    {
        if (Viewer.IsCaptain)
        {
            EventCenter.instance().remove(this, "Php_43_10");
            EventCenter.instance().remove(this, "Php_43_7");
            EventCenter.instance().remove(this, "Php_43_17");
            EventCenter.instance().remove(this, "Php_43_4");
            EventCenter.instance().remove(this, "Php_43_6");
            EventCenter.instance().remove(this, "Php_43_11");
            EventCenter.instance().remove(this, "Php_43_12");
            EventCenter.instance().remove(this, "Php_43_15");
            EventCenter.instance().remove(this, "Php_43_9");
            EventCenter.instance().remove(this, "Php_43_18");
            EventCenter.instance().remove(this, "Php_43_19");
            EventCenter.instance().remove(this, "Socket_43_4");
            EventCenter.instance().remove(this, "Socket_43_2");
            EventCenter.instance().remove(this, "Socket_43_3");
        }
        else
        {
            EventCenter.instance().remove(this, "Php_43_5");
            EventCenter.instance().remove(this, "Php_43_3");
            EventCenter.instance().remove(this, "Socket_43_1");
        }
        SceneConfig.instance().ReleaseTexture("GuildCopyPoint");
    }
}
