/*
 * Drives a cross-server tournament screen in which 32 players are split into four zones of eight,
 * and each zone's bracket is shown from eight entrants down to one zone winner. The 47-1 reply
 * fills the shared user list and match info. A stage-and-round switch then decides which cheer and
 * fight-detail buttons appear and whether a one-second countdown runs. The countdown's end, or a
 * finished round, triggers a short notice and a fresh 47-1 request. Click handlers read the same
 * stored match info, so they depend on a 47-1 reply having arrived first. A small cheer dialog
 * sends the 47-4 guess, and a description panel only closes itself.
 */
using SimpleJSON;
using System.Collections;
using System.Text;
using System.Collections.Generic;
using UnityEngine;

public class M_CrossServerFight : ModelBase
{
    public V_CrossServerFight Viewer;
    public C_CrossServerFight Controler;

    /// <summary>
    /// Four zone buckets of eight player nodes each, filled from the user list by Php_47_1 and
    /// drawn by player32Init.
    /// </summary>
    JSONArray classA;
    JSONArray classB;
    JSONArray classC;
    JSONArray classD;
    JSONNode tmpInfopkInfo;
    int mark = 1;
    private int refreshCoolTime = -1; // 刷新按钮上的文字显示冷却时间
    /// <summary>
    /// Full user list from the latest 47-1 reply; getPlayerInfoById and the id lookups in the click
    /// handlers search it by user_id.
    /// </summary>
    JSONArray userInfo;
    /// <summary>
    /// The matchinfo node of the latest 47-1 reply, holding the bracket arrays final32user,
    /// final16user, final08user and final04user.
    /// </summary>
    JSONNode tmpMatchinfoInfo;

    int curClassIndex; // 当前选中的分区索引号

    // 我这里维护着一个攻防队伍的ID列表
    int attackerId;
    int defenderId;
    JSONNode attackerInfo;
    JSONNode defenderInfo;
    string fightType;

    /// <summary>
    /// Holds the matchinfo id as an integer, the same value match_id keeps as a string.
    /// </summary>
    int championId;
    int winner;

    /// <summary>
    /// Tournament stage string from the server, such as final16, final08, final04, final02, final01
    /// or end; it drives both the button switch and how far the bracket redraw cascades.
    /// </summary>
    string pkStatus;
    int remainsTime;
    string match_id;
    /// <summary>
    /// Round number within the current stage and the seconds left in it; timerCount counts
    /// roundTime down once per second.
    /// </summary>
    int round;
    int roundTime;
    JSONNode rewardInfo;
    static Dictionary<string, int> hd;

    /// <summary>
    /// Each index button passes its index as a string in EventData, and the handlers parse it back
    /// from e.Name. Detail and cheer buttons 0-3 are the four first-round pairs of a zone, 4-5 the
    /// two second-round pairs, and 6 the zone's last match.
    /// </summary>
    public void init() {	//button event add here

        Viewer.ReturnBtn.onClick.Add(new EventDelegate(this, "on_ReturnBtn_click", new EventData(this, null)));
        Viewer.refreshBtn.onClick.Add(new EventDelegate(this, "on_refreshBtn_click", new EventData(this, null)));
        Viewer.PKRewardsBtn.onClick.Add(new EventDelegate(this, "on_PKRewardsBtn_click", new EventData(this, null)));
        Viewer.PKReportBtn.onClick.Add(new EventDelegate(this, "on_PKReportBtn_click", new EventData(this, null)));
        Viewer.personalRewardBtn.onClick.Add(new EventDelegate(this, "on_personalRewardBtn_click", new EventData(this, null)));
        Viewer.myPrizesBtn.onClick.Add(new EventDelegate(this, "on_myPrizes_click", new EventData(this, null)));

        for (int i = 0; i < 4; i++)
        {
            Viewer.TeamsBtn[i].onClick.Add(new EventDelegate(this, "on_TeamsBtn_click", new EventData(this, i.ToString())));
        }

        for (int i = 0; i < 7; i++)
        {
            Viewer.SeeFightDetails[i].onClick.Add(new EventDelegate(this, "on_SeeFightDetails_click", new EventData(this, i.ToString())));
        }

        for (int i = 0; i < 7; i++)
        {
            Viewer.zhuwei[i].onClick.Add(new EventDelegate(this, "on_ZhuWei_click", new EventData(this, i.ToString())));
        }


        // The zone arrays are created once here, so each later 47-1 reply writes into the same
        // four arrays.
        classA = new JSONArray();
        classB = new JSONArray();
        classC = new JSONArray();
        classD = new JSONArray();
        // Subscriptions are registered before the first request so the 47-1 reply finds its
        // handler; Destroy removes the same five names.
        EventCenter.instance().asyn_add(this, "Php_47_1");
        EventCenter.instance().asyn_add(this, "Php_47_4");
        EventCenter.instance().asyn_add(this, "Php_47_3");
        EventCenter.instance().asyn_add(this, "Php_47_8");
        EventCenter.instance().asyn_add(this, "Socket_34_4");
        RequestPKInfo(); // 发送赛区信息请求
    }

    // Click
    //回报
    public void on_ReturnBtn_click(EventData e)
    {
        // mark 的默认值为1；mark 的值为 1 时，说明是在赛区面板进入这个面板的，
        // 如果 mark 的值为0时，说明是在结束面板进入这个面板的；
        if (mark == 1)
        {
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["CrossServerFightPrepare"]);
        }
        else if (mark == 0)
        {
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["CrossServerFightOver"]);
        }
    }

    //刷新匹配信息
    public void on_refreshBtn_click(EventData e)
    {
        // Asks the server for fresh match info for the stored match_id; match_id is empty until
        // the first 47-1 reply.
        JSONNode jsonNode = new SimpleJSON.JSONClass();
        jsonNode["code"] = "47-3";
        jsonNode["data"]["match_id"] = match_id;
        _root.NetProxyInc.send_to_socket_php(jsonNode, true);
    }

    public void Php_47_3(EventData e)
    {
    }

    //查看战报
    public void Php_47_8(EventData e)
    {
        // Reply to the 47-8 request built in on_SeeFightDetails_click: it opens the round-detail
        // panel with the fight content, the stored match info and the user list, and passes type 0
        // with the current zone.
        JSONNode jsonNode = e.Data as JSONNode;

        JSONNode _content = jsonNode["content"];

        C_CrossServerRoundDetail tmpMode = new C_CrossServerRoundDetail();
        _root.MVCManagerInc.add_control("C_CrossServerRoundDetail", tmpMode);
        tmpMode.Modeler.SetNeededInfo(_content, tmpMatchinfoInfo, userInfo);
        JSONClass tmpType = new JSONClass();
        tmpType["typevalue"].AsInt = 0;
        tmpType["curClassIndex"].AsInt = curClassIndex;
        tmpMode.Modeler.SetClickTypePage(tmpType);
    }

    //查看奖励
    public void on_PKRewardsBtn_click(EventData e)
    {
        // The reward panel receives the rewarddata node stored from the last 47-1 reply.
        C_CrossServerReward tmpMode = new C_CrossServerReward();
        _root.MVCManagerInc.add_control("C_CrossServerReward", tmpMode);
        tmpMode.Modeler.SetRewardInfo(rewardInfo);
        tmpMode.Modeler.SetItemData();
    }

    //查看战斗记录
    public void on_PKReportBtn_click(EventData e)
    {
        // The report panel gets the match info, match id and type 4 with the current zone before
        // it sends its own request.
        C_CrossServerFightReoprt tmpMode = new C_CrossServerFightReoprt();
        _root.MVCManagerInc.add_control("C_CrossServerFightReoprt", tmpMode);
        tmpMode.Modeler.SetNeedInfo(tmpMatchinfoInfo);
        tmpMode.Modeler.Setmatch_id(match_id);
        tmpMode.Modeler.SetType(4, curClassIndex);
        tmpMode.Modeler.ReportInfoRequest();
    }

    //查看个人奖励
    public void on_myPrizes_click(EventData e)
    {
        // The prize panel gets the user list and match info, with type 2 and the current zone,
        // then sends its own request.
        C_CrossServerFightPrizes tmpMode = new C_CrossServerFightPrizes();
        _root.MVCManagerInc.add_control("C_CrossServerFightPrizes", tmpMode);
        tmpMode.Modeler.SetUserInfo(userInfo, tmpMatchinfoInfo, null);
        tmpMode.Modeler.SetType(2, curClassIndex);
        tmpMode.Modeler.PrizesInfoRequest();
    }

    //分区  // evt.Name;    
    public void on_TeamsBtn_click(EventData e)
    {
        setPage(int.Parse(e.Name));
    }

    /// <summary>
    /// Only pages 0-3 are handled by the switch. curClassIndex is set in each case, and
    /// setTeamSeleted indexes TeamsBtn directly, so a value outside 0-3 reaches that array before
    /// the switch ignores it.
    /// </summary>
    public void setPage(int _page)
    {
        setTeamSeleted(_page.ToString());

        switch (_page)
        {
            case 0:
                curClassIndex = 0;
                player32Init(this.classA);
                break;
            case 1:
                curClassIndex = 1;
                player32Init(this.classB);
                break;
            case 2:
                curClassIndex = 2;
                player32Init(this.classC);
                break;
            case 3:
                curClassIndex = 3;
                player32Init(this.classD);
                break;
        }
    }

    // 查看战况
    public void on_SeeFightDetails_click(EventData e)
    {
        // Bracket arrays are flat across zones: final32user has 8 ids per zone, final16user 4,
        // final08user 2 and final04user 1.
        JSONNode _tmpUser32Info = tmpMatchinfoInfo["final32user"];
        JSONNode _tmpUser16Info = tmpMatchinfoInfo["final16user"];
        JSONNode _tmpUser08Info = tmpMatchinfoInfo["final08user"];
        JSONNode _tmpUser04Info = tmpMatchinfoInfo["final04user"];
        int index = int.Parse(e.Name);
        if (index >= 0 && index <= 3) // '点击16进8'的按钮
        {
            // Pair index maps to two neighbouring entrants. For example, zone 2 with button 3
            // reads final32user[22] and [23], and the advancer is checked against final16user[11].
            attackerId = _tmpUser32Info[curClassIndex * 8 + index * 2].AsInt;
            defenderId = _tmpUser32Info[curClassIndex * 8 + index * 2 + 1].AsInt;
            fightType = "final16";

            // winner is 0 when the left entrant of the pair appears as the recorded advancer,
            // otherwise 1.
            if (attackerId == _tmpUser16Info[curClassIndex * 4 + index].AsInt) // 16强的胜者保存到'final16user'中去了，这些进入16强的选手id作为攻方
            {
                winner = 0;
            }
            else {
                winner = 1;
            }
        }
        else if (index == 4 || index == 5) // '点击8进4'的按钮
        {
            // Button 4 or 5 picks the first or second pair of the zone's four advancers. For
            // example, zone 1 with button 5 reads final16user[6] and [7] and checks
            // final08user[3].
            attackerId = _tmpUser16Info[curClassIndex * 4 + (index - 4) * 2].AsInt;
            defenderId = _tmpUser16Info[curClassIndex * 4 + (index - 4) * 2 + 1].AsInt;
            fightType = "final08";

            if (attackerId == _tmpUser08Info[curClassIndex * 2 + index - 4].AsInt) // 8强的胜者保存到'final08user'中去了，这些进入8强的选手id作为攻方
            {
                winner = 0;
            }
            else {
                winner = 1;
            }
        }
        else if (index == 6) // '点击4进2'按钮
        {
            // Button 6 pairs the zone's two remaining players, final08user[zone*2] and [zone*2+1],
            // and checks final04user[zone].
            attackerId = _tmpUser08Info[curClassIndex * 2 + index - 6].AsInt;
            defenderId = _tmpUser08Info[curClassIndex * 2 + index - 5].AsInt;
            fightType = "final04";

            if (attackerId == _tmpUser04Info[curClassIndex].AsInt) // 4强的胜者保存到'final04user'中去了，这些进入4强的选手id作为攻方
            {
                winner = 0;
            }
            else {
                winner = 1;
            }
        }

        // 还需要把攻防双方的具体信息找出来
        for (int i = 0; i < userInfo.Count; i++)
        {
            if (attackerId == userInfo[i]["user_id"].AsInt)
            {
                attackerInfo = userInfo[i];
            }

            if (defenderId == userInfo[i]["user_id"].AsInt)
            {
                defenderInfo = userInfo[i];
            }
        }

        // Only the left entrant's id is sent as race_user_id; the reply is handled by Php_47_8.
        JSONNode jsonNode = new SimpleJSON.JSONClass();
        jsonNode["code"] = "47-8";
        jsonNode["data"]["match_id"] = match_id;
        jsonNode["data"]["race"] = fightType;
        jsonNode["data"]["race_user_id"] = attackerId.ToString();
        _root.NetProxyInc.send_to_socket_php(jsonNode, true);
    }

    //个人奖励
    public void on_personalRewardBtn_click()
    {
        // Opens the personal reward panel and hands it the match id and user list before it
        // requests its data.
        C_CrossServerFightReward ctrl = new C_CrossServerFightReward();
        _root.MVCManagerInc.add_control("C_CrossServerFightReward", ctrl);
        ctrl.Modeler.Setmatch_id(match_id);
        ctrl.Modeler.SetNeedInfo(userInfo, null);
        ctrl.Modeler.FightRewardRequest();
    }

    // 点击'助威'按钮进入助威界面
    public void on_ZhuWei_click(EventData e)
    {
        // Uses the same index-to-pair mapping as on_SeeFightDetails_click but records no winner,
        // because the match is still to be fought.
        JSONNode _tmpUser32Info = tmpMatchinfoInfo["final32user"];
        JSONNode _tmpUser16Info = tmpMatchinfoInfo["final16user"];
        JSONNode _tmpUser08Info = tmpMatchinfoInfo["final08user"];
        JSONNode _tmpUser04Info = tmpMatchinfoInfo["final04user"];
        int index = int.Parse(e.Name);
        if (index >= 0 && index <= 3) // '点击16进8'的按钮
        {
            attackerId = _tmpUser32Info[curClassIndex * 8 + index * 2].AsInt;
            defenderId = _tmpUser32Info[curClassIndex * 8 + index * 2 + 1].AsInt;
            fightType = "final16";
        }
        else if (index == 4 || index == 5) // '点击8进4'的按钮
        {
            attackerId = _tmpUser16Info[curClassIndex * 4 + (index - 4) * 2].AsInt;
            defenderId = _tmpUser16Info[curClassIndex * 4 + (index - 4) * 2 + 1].AsInt;
            fightType = "final08";
        }
        else if (index == 6) // '点击4进2'按钮
        {
            attackerId = _tmpUser08Info[curClassIndex * 2 + index - 6].AsInt;
            defenderId = _tmpUser08Info[curClassIndex * 2 + index - 5].AsInt;
            fightType = "final04";
        }

        // 还需要把攻防双方的具体信息找出来
        for (int i = 0; i < userInfo.Count; i++)
        {
            if (attackerId == userInfo[i]["user_id"].AsInt)
            {
                attackerInfo = userInfo[i];
            }

            if (defenderId == userInfo[i]["user_id"].AsInt)
            {
                defenderInfo = userInfo[i];
            }
        }

        // The cheer dialog receives both players' nodes, the stage string and the match id
        // converted to a string.
        C_CrossServerFightCheer tmpMode = new C_CrossServerFightCheer();
        _root.MVCManagerInc.add_control("C_CrossServerFightCheer", tmpMode);
        tmpMode.Modeler.setInfo(attackerInfo, defenderInfo, fightType, tmpMatchinfoInfo["id"]);
    }

    public void RequestPKInfo()
    {
        JSONNode jsonNode = new SimpleJSON.JSONClass();
        jsonNode["code"] = "47-1";
        // The 47-1 request carries no data; the server replies with the user list and match info
        // consumed by Php_47_1.
        jsonNode["data"] = string.Empty;
        _root.NetProxyInc.send_to_socket_php(jsonNode, true);
    }

    public void Php_47_1(EventData e)
    {
        JSONNode jsonNode = e.Data as JSONNode;

        // 赛区信息请求的响应
        JSONNode _matchinfo = jsonNode["content"];
        // Replaces all shared state in one pass; every later click and redraw reads these fields.
        JSONArray _userlist = _matchinfo["userlist"] as JSONArray;
        userInfo = _userlist;
        tmpMatchinfoInfo = _matchinfo["matchinfo"];
        championId = _matchinfo["matchinfo"]["id"].AsInt;
        match_id = _matchinfo["matchinfo"]["id"];
        round = _matchinfo["matchinfo"]["round"].AsInt;
        roundTime = _matchinfo["matchinfo"]["roundremainseconds"].AsInt;
        rewardInfo = _matchinfo["matchinfo"]["rewarddata"];
        // Entries 0-31 are split in order into four zones of eight; for example, entry 13 becomes
        // classB[5]. The first reply fills the empty arrays in order, and later replies overwrite
        // the same indexes.
        for (int i = 0; i < 32; i++)
        {
            // 按分区分配选手
            if (0 <= i && i < 8)
            {
                classA[i] = _userlist[i];
            }
            else if (8 <= i && i < 16)
            {
                classB[i - 8] = _userlist[i];
            }
            else if (16 <= i && i < 24)
            {
                classC[i - 16] = _userlist[i];
            }
            else if (24 <= i && i < 32)
            {
                classD[i - 24] = _userlist[i];
            }
        }


        remainsTime = _matchinfo["matchinfo"]["remainseconds"].AsInt;
        pkStatus = _matchinfo["matchinfo"]["status"];
        // For each stage, round 1 with time left shows cheer buttons for the upcoming matches, and
        // a later round shows detail buttons for matches already fought. Other cases start
        // BringResult, which re-requests info after two seconds.
        switch (pkStatus)
        {
            case "final16":
                Viewer.CompeteNow.text = string.Format(_root.getLanguageByCode(10624), 16);

                // The BringResult branch below is reached only when round is at most 1 and the
                // round-1 timed branch failed, for example round 1 with roundTime 0 or -1.
                if (round == 1 && roundTime > 0)
                {
                    for (int i = 0; i < Viewer.zhuwei.Length; i++)
                    {
                        if (i < 4)
                        {
                            Viewer.zhuwei[i].gameObject.SetActive(true);
                        }
                    }
                }
                else if (round > 1)
                {
                    for (int i = 0; i < Viewer.SeeFightDetails.Length; i++)
                    {
                        if (i < 4)
                        {
                            Viewer.SeeFightDetails[i].gameObject.SetActive(true);
                        }
                    }
                }
                else if (round < 4 && roundTime <= 0)
                {
                    // BringResult ends with another 47-1 request, so while the server keeps
                    // returning the same state the screen repeats this cycle every two seconds.
                    StartCoroutine(BringResult());
                }
                break;
            case "final08":
                Viewer.CompeteNow.text = string.Format(_root.getLanguageByCode(10624), 8);
                if (round == 1 && roundTime > 0)
                { // 16强赛阶段
                    // In the second stage the four first-round results can already be viewed while
                    // the two second-round matches are open for cheering.
                    for (int i = 0; i < Viewer.SeeFightDetails.Length; i++)
                    {
                        if (i < 4)
                        {
                            Viewer.SeeFightDetails[i].gameObject.SetActive(true);
                        }
                    }

                    for (int i = 0; i < Viewer.zhuwei.Length; i++)
                    {
                        if (i == 4 || i == 5)
                        {
                            Viewer.zhuwei[i].gameObject.SetActive(true);
                        }
                    }
                }
                else if (round > 1)
                {
                    for (int i = 0; i < Viewer.SeeFightDetails.Length; i++)
                    {
                        if (i < 6)
                        {
                            Viewer.SeeFightDetails[i].gameObject.SetActive(true);
                        }
                    }
                }
                else if (round < 4 && roundTime == 0)
                {
                    StartCoroutine(BringResult());
                }
                break;
            case "final04":
                Viewer.CompeteNow.text = string.Format(_root.getLanguageByCode(10624), 4);
                if (round == 1 && roundTime > 0)
                {
                    for (int i = 0; i < Viewer.SeeFightDetails.Length; i++)
                    {
                        // All earlier matches, buttons 0-5, become viewable, and only the zone's
                        // last match is open for cheering.
                        if (i != 6)
                        {
                            Viewer.SeeFightDetails[i].gameObject.SetActive(true);
                        }
                    }
                    for (int i = 0; i < Viewer.zhuwei.Length; i++)
                    {
                        if (i == 6)
                        {
                            Viewer.zhuwei[i].gameObject.SetActive(true);
                        }
                    }
                }
                else if (round > 1)
                {
                    for (int i = 0; i < Viewer.SeeFightDetails.Length; i++)
                    {
                        Viewer.SeeFightDetails[i].gameObject.SetActive(true);
                    }
                }
                else if (round < 4 && roundTime == 0)
                {
                    StartCoroutine(BringResult());
                }

                // In this stage the timer is started here as well. The check after the switch then
                // sees it running and skips its own block.
                if (roundTime > 0)
                {
                    if (!IsInvoking("timerCount"))
                    {
                        InvokeRepeating("timerCount", 0f, 1.0f);
                    }
                }
                else if (round > 1 || roundTime < 0)
                {
                    StartCoroutine(BringResult());
                }
                break;
            case "final02":
            case "final01":
                // Every match in the zone is finished, so all seven detail buttons are shown.
                for (int i = 0; i < Viewer.SeeFightDetails.Length; i++)
                {
                    Viewer.SeeFightDetails[i].gameObject.SetActive(true);
                }
                //如果是冠军诞生且是第一轮，进入结束界面
                if (pkStatus == "final02" && round == 1)
                {
                    // The end panel opens at most once per final02 round-1 reply; this panel keeps
                    // updating its own labels afterwards.
                    _root.MVCManagerInc.add_control_json(_root.MVCConfig["CrossServerFightOver"]);
                }
                Viewer.CompeteNow.gameObject.SetActive(false);
                Viewer.CompeteContinue.gameObject.SetActive(false);
                ((Viewer.CompeteOver.transform.GetComponent("UILabel")) as UILabel).text = _root.getLanguageByCode(10386);
                Viewer.CompeteOver.gameObject.SetActive(true);
                break;
            case "end":
                // Same finished layout as final02 and final01 but with a different localized
                // notice.
                for (int i = 0; i < Viewer.SeeFightDetails.Length; i++)
                {
                    Viewer.SeeFightDetails[i].gameObject.SetActive(true);
                }
                Viewer.CompeteNow.gameObject.SetActive(false);
                Viewer.CompeteContinue.gameObject.SetActive(false);
                ((Viewer.CompeteOver.transform.GetComponent("UILabel")) as UILabel).text = _root.getLanguageByCode(10901);
                Viewer.CompeteOver.gameObject.SetActive(true);
                break;
            default:
                break;
        }
        // 只要处于倒计时状态，就要进行倒计时
        if (!IsInvoking("timerCount") && roundTime > 0)
        {
            if (pkStatus == "final16" || pkStatus == "final08" || pkStatus == "final04")
            {
                InvokeRepeating("timerCount", 0f, 1.0f);
                Viewer.CompeteContinue.gameObject.SetActive(true); // 在状态为倒计时时，将显示第几轮继续比赛
            }
        }
        // 请求结束之后，更新分区按钮的样式和选手头像的状态
        setPage(curClassIndex);
    }

    public void Php_47_4(EventData e)
    {
        JSONNode jsonNode = e.Data as JSONNode;
        // Applies the purse from a 47-4 reply, the request sent when a cheer is confirmed.
        _root.RefreshPurse(jsonNode["content"]["purse"]); // 刷新钱财信息
    }

    public void Php_34_5(EventData e)
    {
    }

    /// <summary>
    /// Shows a localized notice in place of the countdown, hides it after two seconds and then
    /// re-requests match info.
    /// </summary>
    IEnumerator BringResult()
    {
        Viewer.CompeteContinue.gameObject.SetActive(false);
        ((Viewer.CompeteOver.transform.GetComponent("UILabel")) as UILabel).text = _root.getLanguageByCode(10388);
        Viewer.CompeteOver.gameObject.SetActive(true);
        yield return new WaitForSeconds(2); // 等待2s重新刷新信息
        Viewer.CompeteOver.gameObject.SetActive(false);
        RequestPKInfo();
    }

    /// <summary>
    /// 全部战报请求
    /// 类型【34-5】
    /// </summary>
    public void allReportRequest()
    {
        // Sends a 34-5 request with no data.
        JSONNode jsonNode = new SimpleJSON.JSONClass();
        jsonNode["code"] = "34-5";
        jsonNode["data"] = string.Empty;
        _root.NetProxyInc.send_to_socket_php(jsonNode, true);
    }

    /// <summary>
    /// 个人战报请求
    /// 类型【34-6】
    /// </summary>
    public void ownReportRequest()
    {
        // Sends a 34-6 request with no data.
        JSONNode jsonNode = new SimpleJSON.JSONClass();
        jsonNode["code"] = "34-6";
        jsonNode["data"] = string.Empty;
        _root.NetProxyInc.send_to_socket_php(jsonNode, true);
    }

    /// <summary>
    /// Runs once per second. It shows the current value and then decrements, so a roundTime of 3
    /// displays 3, 2, 1, 0, and on the next tick -1 stops the timer and starts BringResult.
    /// </summary>
    private void timerCount()
    {
        if (roundTime < 0)
        {
            // CancelInvoke with no arguments stops every Invoke scheduled on this component, not
            // only timerCount.
            CancelInvoke();
            StartCoroutine(BringResult());
        }
        else if (roundTime >= 0)
        {
            Viewer.LeftTime.text = StringUtil.getFormatTime(roundTime);
            roundTime--;
        }
    }

    // 用户点击了某个分区按钮，重置其它分区按钮的选中状态
    public void setTeamSeleted(string _index)
    {
        // 将所有分区按钮的状态设置为'未选中'
        for (int i = 0; i < 4; i++)
        {
            (Viewer.TeamsBtn[i].gameObject.GetComponent("UISprite") as UISprite).spriteName = "ban_027";
        }

        // 当前分区按钮设置为'选中'状态
        (Viewer.TeamsBtn[int.Parse(_index)].gameObject.GetComponent("UISprite") as UISprite).spriteName = "ban_028";
    }

    // 设置分区界面 : 显示当前分区的8个选手的头像信息
    public void player32Init(JSONArray _class)
    {
        // Slots 0-7 hold the zone's eight entrants in bracket order, so slots 2j and 2j+1 form
        // first-round pair j.
        for (int i = 0; i < 8; i++)
        {
            Viewer.PlayersName[i].text = _class[i]["nickname"];
            Viewer.PlayersLevel[i].text = _root.getLanguageByCode(10906) + _class[i]["strength"];
            Viewer.PlayersHead[i].spriteName = LoadHeadPicByHeroID(_class[i]["hero_id"].AsInt);
        }
        // In any stage after the first, the redraw cascades into player16Init, which may continue
        // into player8Init and player4Init. Before the first reply pkStatus is null and only the
        // entrants are drawn.
        if (pkStatus == "final08" || pkStatus == "final04" || pkStatus == "final02" || pkStatus == "final01" || pkStatus == "end")
        {
            player16Init();
        }
    }

    // 设置分区界面 : 16强胜者出炉后更新界面
    public void player16Init()
    {

        // Needs tmpMatchinfoInfo from a 47-1 reply; this method is only reached once pkStatus
        // shows a later stage.
        JSONNode _user = tmpMatchinfoInfo["final32user"];
        JSONNode _userA = tmpMatchinfoInfo["final16user"];

        int i = curClassIndex;
        for (int j = 0; j < 4; j++)
        {
            // The left entrant of pair j is the winner when it equals the zone's j-th advancer.
            // For example, zone 1 with j = 2 compares final32user[12] with final16user[6]; the
            // loser's head is tinted blue and the win and lose marks are swapped to match.
            if (_user[i * 8 + 2 * j].AsInt == _userA[i * 4 + j].AsInt)
            {
                Viewer.PlayersHead[2 * j + 1].color = new Color(0, 0, 1f, 1); //失败者
                Viewer.PlayersHead[2 * j].color = Color.white; //胜者

                Viewer.PlayersLose[2 * j].active = false;
                Viewer.PlayersWin[2 * j + 1].active = false;

                Viewer.PlayersWin[2 * j].active = true;
                Viewer.PlayersLose[2 * j + 1].active = true;
            }
            else
            {
                Viewer.PlayersHead[2 * j].color = new Color(0, 0, 1f, 1); //失败者
                Viewer.PlayersHead[2 * j + 1].color = Color.white; //胜者

                Viewer.PlayersLose[2 * j + 1].active = false;
                Viewer.PlayersWin[2 * j].active = false;

                Viewer.PlayersWin[2 * j + 1].active = true;
                Viewer.PlayersLose[2 * j].active = true;
            }

            // The four bracket lines are reset to the same sprite and colour on every pass of the
            // outer loop.
            for (int n = 0; n < 4; n++)
            {
                Viewer.line[n].spriteName = "leitai_0001";
                Viewer.line[n].color = Color.white;
            }
        }

        if (pkStatus == "final04" || pkStatus == "final02" || pkStatus == "final01" || pkStatus == "end")
        {
            player8Init();
        }
    }

    // 设置分区界面 : 8强胜者出炉后更新界面
    public void player8Init()
    {
        // Slots 8 and 9 show the zone's two second-round winners, final08user[zone*2] and
        // [zone*2+1], looked up in the user list by id.
        JSONNode _user = tmpMatchinfoInfo["final08user"];
        for (int i = 0; i < 2; i++)
        {
            int _index = _user[curClassIndex * 2 + i].AsInt;
            JSONNode _tmpInfor = getPlayerInfoById(_index);

            Viewer.PlayersHead[8 + i].spriteName = LoadHeadPicByHeroID(_tmpInfor["hero_id"].AsInt);
            Viewer.PlayersName[8 + i].text = _tmpInfor["nickname"];
            Viewer.PlayersLevel[8 + i].text = _root.getLanguageByCode(10906) + _tmpInfor["strength"];
            Viewer.PlayersHead[8 + i].transform.active = true;
        }
        if (pkStatus == "final02" || pkStatus == "final01" || pkStatus == "end")
        {

            player4Init();
        }
    }

    // 设置分区界面 : 4强胜者出炉后更新界面
    public void player4Init()
    {
        JSONNode _user = tmpMatchinfoInfo["final08user"];
        JSONNode _userA = tmpMatchinfoInfo["final04user"];

        int i = curClassIndex;

        // The zone's left finalist in slot 8 won when it equals final04user[zone]; otherwise slot
        // 9 won, and the tint and marks are swapped accordingly.
        if (_user[i * 2].AsInt == _userA[i].AsInt)
        {
            Viewer.PlayersHead[9].color = new Color(0, 0, 1f, 1);//失败者
            Viewer.PlayersHead[8].color = Color.white;
            Viewer.PlayersLose[8].active = false;
            Viewer.PlayersWin[9].active = false;
            Viewer.PlayersWin[8].active = true;
            Viewer.PlayersLose[9].active = true;
        }
        else
        {
            Viewer.PlayersHead[8].color = new Color(0, 0, 1f, 1);
            Viewer.PlayersHead[9].color = Color.white;
            Viewer.PlayersLose[9].active = false;
            Viewer.PlayersWin[8].active = false;
            Viewer.PlayersWin[9].active = true;
            Viewer.PlayersLose[8].active = true;
        }

        // Slot 10 shows the zone winner taken from final04user.
        int _index = _userA[i].AsInt;
        JSONNode _tmpInfor = getPlayerInfoById(_index);
        Viewer.PlayersHead[10].spriteName = LoadHeadPicByHeroID(_tmpInfor["hero_id"].AsInt);
        Viewer.PlayersName[10].text = _tmpInfor["nickname"];
        Viewer.PlayersLevel[10].text = _root.getLanguageByCode(10906) + _tmpInfor["strength"];
        Viewer.PlayersHead[10].transform.active = true;
    }

    /// <summary>
    /// Scans only the first 32 user entries and returns the first whose user_id matches, or null if
    /// none does.
    /// </summary>
    JSONNode getPlayerInfoById(int _id)
    {
        for (int i = 0; i < 32; i++)
        {
            JSONNode _item = userInfo[i];
            if (_item["user_id"].AsInt == _id)
            {
                return _item;
            }
        }
        return null;
    }

    /// <summary>
    /// Records which panel this screen was entered from, which on_ReturnBtn_click uses to pick the
    /// panel to go back to.
    /// </summary>
    public void setMark(int _mark) { mark = _mark; }

    /// <summary>
    /// Sets the zone without redrawing; the next setPage(curClassIndex) at the end of Php_47_1
    /// draws it.
    /// </summary>
    public void setCurrentPage(int _page) { curClassIndex = _page; }

    public void Destroy()
    {
        EventCenter.instance().remove(this, "Php_47_1");
        EventCenter.instance().remove(this, "Php_47_4");
        EventCenter.instance().remove(this, "Php_47_3");
        EventCenter.instance().remove(this, "Php_47_8");
        EventCenter.instance().remove(this, "Socket_34_4");
    }

    /// <summary>
    /// Looks up a hero row by id in the local SQLite database and returns its headpic column. With
    /// several rows the last one wins, and with none the result is an empty string; the query is
    /// released before returning.
    /// </summary>
    public string LoadHeadPicByHeroID(int hero_id)
    {
        string str = string.Empty;
        string QueryString = "SELECT * FROM sg_hero WHERE id = " + hero_id;
        SQLiteQuery qHero = new SQLiteQuery(_root.ConnDBInc.DB, QueryString);
        while (qHero.Step())
        {
            str = qHero.GetString("headpic");
        }
        qHero.Release();
        return str;
    }

} // M_CrossServerFight

/// <summary>
/// Cheer dialog for one upcoming match. It shows both players, lets the user pick one with two
/// radio buttons and sends the pick as a 47-4 request on confirm.
/// </summary>
public class M_CrossServerFightCheer : ModelBase
{
    public V_CrossServerFightCheer Viewer;
    public C_CrossServerFightCheer Controler;

    JSONNode JsonData;

    int typeValue;
    int winner;
    int reportType;

    int detailPage;

    JSONNode tmpLeft;
    JSONNode tmpRight;
    string fightType;
    string match_id;
    /// <summary>
    /// User id of the picked player, sent as guesswinner; setInfo presets it to the right-hand
    /// player.
    /// </summary>
    string guessID;
    public void init()
    {
        Viewer.close.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this, null)));
        Viewer.cancel.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this, null)));
        Viewer.confirm.onClick.Add(new EventDelegate(this, "on_Confirm_click", new EventData(this, null)));

        for (int i = 0; i < 2; ++i)
        {
            // Radio button 0 stands for the left player and 1 for the right; the index travels as
            // the EventData name.
            Viewer.choicePoint[i].onClick.Add(new EventDelegate(this, "on_choicePoint_click", new EventData(this, i.ToString())));
        }
        EventCenter.instance().asyn_add(this, "Php_47_4");
    }

    public void Destroy()
    {
        EventCenter.instance().remove(this, "Php_47_4");
    }

    public void Php_47_4(EventData e)
    {
        JSONNode jsonNode = (e.Data as JSONNode)["content"];
    }

    public void on_close_click(EventData e) { _root.MVCManagerInc.del_control("C_CrossServerFightCheer"); }

    public void on_Confirm_click(EventData e)
    {

        JSONNode jsonNode = new SimpleJSON.JSONClass();
        jsonNode["code"] = "47-4";
        jsonNode["data"]["match_id"] = match_id;
        jsonNode["data"]["race"] = fightType;
        jsonNode["data"]["guesswinner"] = guessID;
        _root.NetProxyInc.send_to_socket_php(jsonNode, true);
        // The dialog closes as soon as the request is sent, without waiting for the 47-4 reply.
        _root.MVCManagerInc.del_control("C_CrossServerFightCheer");
    }

    public void on_choicePoint_click(EventData e)
    {
        // Any name other than "0" selects the right player.
        if (e.Name == "0")
        {
            Viewer.choicePoint[0].gameObject.GetComponent<UISprite>().spriteName = "radio_s";
            Viewer.choicePoint[1].gameObject.GetComponent<UISprite>().spriteName = "radio_n";
            guessID = tmpLeft["user_id"];
        }
        else
        {
            Viewer.choicePoint[1].gameObject.GetComponent<UISprite>().spriteName = "radio_s";
            Viewer.choicePoint[0].gameObject.GetComponent<UISprite>().spriteName = "radio_n";
            guessID = tmpRight["user_id"];
        }
    }

    public void setInfo(JSONNode leftInfo, JSONNode rightInfo, string rece, string _match_id)
    {
        tmpLeft = leftInfo;
        tmpRight = rightInfo;
        fightType = rece; // 应该是final16/final08/final04/final02/final01中的一个
        match_id = _match_id;
        // Set before the object check, so confirming without touching the radio buttons bets on
        // the right player, even when the display below is skipped.
        guessID = rightInfo["user_id"];
        // The labels are filled only when both nodes are JSON objects; otherwise the dialog keeps
        // its default labels.
        if (leftInfo.AsObject != null && rightInfo.AsObject != null)
        {
            Viewer.headPic[0].spriteName = LoadHeadPicByHeroID(leftInfo["hero_id"].AsInt);
            Viewer.headPic[1].spriteName = LoadHeadPicByHeroID(rightInfo["hero_id"].AsInt);
            Viewer.name[0].text = leftInfo["nickname"];
            Viewer.name[1].text = rightInfo["nickname"];
            Viewer.level[0].text = "lv." + leftInfo["level"];
            Viewer.level[1].text = "lv." + rightInfo["level"];
            Viewer.strength[0].text = leftInfo["strength"];
            Viewer.strength[1].text = rightInfo["strength"];
            Viewer.serverID[0].text = leftInfo["areaname"];
            Viewer.serverID[1].text = rightInfo["areaname"];
            // Figures scale with the local user's level. At level 40 the shown gain is 40 × 50000
            // = 2000000 and the cost is 40 × 2500 = 100000, while getShengwang always shows 1000.
            Viewer.getMoney.text = (_root.UserInfo["level"].AsInt * 50000).ToString();
            Viewer.getShengwang.text = (1000).ToString();
            Viewer.costMoney.text = (_root.UserInfo["level"].AsInt * 2500).ToString();
        }
    }


    /// <summary>
    /// Same hero-table lookup as in M_CrossServerFight: the last matching row's headpic is
    /// returned, or an empty string when no row matches.
    /// </summary>
    public string LoadHeadPicByHeroID(int hero_id)
    {
        string str = string.Empty;
        string QueryString = "SELECT * FROM sg_hero WHERE id = " + hero_id;
        SQLiteQuery qHero = new SQLiteQuery(_root.ConnDBInc.DB, QueryString);
        while (qHero.Step())
        {
            str = qHero.GetString("headpic");
        }
        qHero.Release();
        return str;
    }
}

/// <summary>
/// Close-only panel: its single button removes the C_CrossServerFightDescription controller, and
/// Destroy has nothing to release.
/// </summary>
public class M_CrossServerFightDescription : ModelBase
{
    public V_CrossServerFightDescription Viewer;
    public C_CrossServerFightDescription Controler;
    public void init()
    {
        Viewer.closeBtn.onClick.Add(new EventDelegate(this, "on_CloseBtn_click", new EventData(this, null)));

    }

    public void on_CloseBtn_click(EventData e)
    {
        _root.MVCManagerInc.del_control("C_CrossServerFightDescription");

    }

    // 实现ModelBase接口

    public void Destroy()
    {

    }
} // M_CrossServerFightDescription
