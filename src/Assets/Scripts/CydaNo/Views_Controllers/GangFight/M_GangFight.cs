/*
 * Drives the gang-fight screen. init binds the view's buttons and the server event keys, then
 * getInitInfo asks for the fight state, and Php_46_1 and the pushed Socket_46_1 move the screen
 * between the prepare, inprogress, completed and finished phases. The preparation, game-end,
 * revive and box-reward countdowns run as once-a-second InvokeRepeating callbacks; each works from
 * a realtimeSinceStartup snapshot taken when the server's seconds arrived and cancels itself when
 * its flag changes. Ranking, target, result and reward rows are rebuilt by destroying the old item
 * controllers and building new ones from JSON arrays, and battle logs become panel text plus
 * scrolling messages spread over five lanes. init must run before any other member, and Destroy
 * releases the rows and event subscriptions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;
using Holoville.HOTween;
using Holoville.HOTween.Core;

/// <summary>
/// All widget access goes through Viewer, so it must be assigned before init or any handler runs.
/// </summary>
public class M_GangFight : ModelBase {
    // 用户ID（将对应服务器唯一id）
    private string MyUserId = string.Empty;
    //团队ID
    private string MyTeamId = string.Empty;
    /// <summary>
    /// Read from _root.Config in init and used in the player-state label, the score lines and
    /// nowhere else.
    /// </summary>
    private string NickName = string.Empty;
    // 自己阵营（防守方/进攻方）
    private string CampStateStr = string.Empty;
    /// <summary>
    /// Raw camp type taken from userteamfight: camp_state maps "1" and "2" to labels and icons, and
    /// refresh_army_list ignores army entries that have this same type, so only the other camp
    /// reaches the target list.
    /// </summary>
    private string CampState = string.Empty;
    // 帮派大战冠军头衔
    private string ChampionTitle = string.Empty;

    public V_GangFight Viewer;
    public C_GangFight Controller;
    public string PrepareLeftTime;
    private int GangFightState;

    private List<C_GangFightItem> gfItemList;
    private List<C_GangEnemyItem> gfSEItemList;
    private List<C_GangOverItem> overGangList;
    private List<C_GangFightRewardItem> rewardPlayerList;

    private SimpleJSON.JSONArray gangList = new JSONArray();

    /// <summary>
    /// The ranking arrays start empty so Count and indexing work before the first 46-6 reply. Each
    /// setter re-renders the rows only when its own tab is showing (rank_click_state 0 gang, 1
    /// player, 2 alliance), so a background refresh never swaps the visible tab.
    /// </summary>
    public JSONArray GangList {
        get { return gangList; }
        set {
            gangList = value;
            if (rank_click_state == 0) {
                init_rank_list(gangList);
            }
        }
    }

    private JSONArray playerList = new JSONArray();

    public JSONArray PlayerList {
        get { return playerList; }
        set {
            playerList = value;
            if (rank_click_state == 1) {
                init_rank_list(playerList);
            }
        }
    }

    private JSONArray allianceRankList = new JSONArray();
    public JSONArray AllianceRankList {
        get { return allianceRankList; }
        set {
            allianceRankList = value;
            if (rank_click_state == 2) {
                init_rank_list(allianceRankList);
            }
        }
    }
    /// <summary>
    /// Latest fight-wide and per-user nodes from 46-1 or the push; userteamfight may be absent, so
    /// the code checks it for null before reading it.
    /// </summary>
    private SimpleJSON.JSONNode teamfightinfo;
    private SimpleJSON.JSONNode userteamfight;

    private SimpleJSON.JSONArray logList = new SimpleJSON.JSONArray();
    // 战斗详情
    private string AllLogText;
    /// <summary>
    /// Filled by set_BI_info, which puts each new entry in front, so the panel lists the newest
    /// first; both start null, which string concatenation treats as empty.
    /// </summary>
    private string MyLogText;

    /// <summary>
    /// Each *CurTime is the realtimeSinceStartup value taken when the matching remaining-seconds
    /// count arrived; the countdowns subtract the whole seconds elapsed since then from that count.
    /// </summary>
    private double ReviveCurTime;
    private double GameCurTime;
    private double PrepareCurTime;

    // 死亡后复活时间
    private int Remainseconds;

    // 准备时间
    private double PrepareRemainseconds;

    //游戏结束倒计时
    private double Gameremainseconds;

    //宝箱领取时间
    private double Boxremainseconds;

    /// <summary>
    /// Pairs with Boxremainseconds, which comes from the server's endremainseconds once the fight
    /// is completed.
    /// </summary>
    private double BoxCurTime;

    private SimpleJSON.JSONArray armyList = new SimpleJSON.JSONArray();

    private bool isPrepare;
    private bool isDead;
    private bool isMainPanelFirstInit;
    private bool isSEPanelInited;
    private bool isGameOver;
    private bool isBoxRewardFinished;
    /// <summary>
    /// Which ranking tab is showing: 0 gang, 1 player, 2 alliance. The list setters and the tab
    /// handlers read it.
    /// </summary>
    private int rank_click_state;
    private SimpleJSON.JSONNode userinfo;

    //帮派珍宝奖励
    private string _rewarddata = string.Empty;
    private string rewarddata {
        get { return _rewarddata; }
        set {
            _rewarddata = value;
            refresh_reward_text();
        }
    }

    // 防守方
    private string DefGangName = string.Empty;
    // 血量
    private string MaxHp = string.Empty;
    private string CurHp = string.Empty;
    // 伤害值
    private string _scores = string.Empty;

    public string scores {
        get { return _scores; }
        set {
            _scores = value;
            refresh_scores_text();
        }
    }

    private bool isOverPanelListNull = true;
    // 战斗状态
    private string GameState = string.Empty;

    // 宝箱数量
    private string Boxnums = "0";

    /// <summary>
    /// Five scrolling-message lanes: each ArrayList is a first-in-first-out queue of pending
    /// strings, and the matching isCanFly flag is false while that lane's tween is running.
    /// </summary>
    private System.Collections.ArrayList NoticeArrOne;
    private System.Collections.ArrayList NoticeArrTwo;
    private System.Collections.ArrayList NoticeArrThree;
    private System.Collections.ArrayList NoticeArrFour;
    private System.Collections.ArrayList NoticeArrFive;
    private bool isCanFlyOne = true;
    private bool isCanFlyTwo = true;
    private bool isCanFlyThree = true;
    private bool isCanFlyFour = true;
    private bool isCanFlyFive = true;
    /// <summary>
    /// Lane that DanMu fills next; it goes 0,1,2,3,4 and back to 0.
    /// </summary>
    private int Cycling;
    /// <summary>
    /// Upper bound on the seconds used in the revive gold cost; it is reset to Remainseconds
    /// whenever the server reports a revive timer.
    /// </summary>
    private int revive_num = 30;

    /// <summary>
    /// Must run once before anything else, because it creates the item lists and notice queues that
    /// the handlers and Destroy use. Buttons are bound by handler-method name, and the registered
    /// event keys match the public handler names below.
    /// </summary>
    public void init() {
        #region 事件监听
        Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_CloseBtn_click", new EventData(this, null)));
        Viewer.ChatBtn.onClick.Add(new EventDelegate(this, "on_ChatBtn_click", new EventData(this, null)));
        Viewer.HitBtn.onClick.Add(new EventDelegate(this, "on_HitBtn_click", new EventData(this, null)));
        Viewer.InfoBtn.onClick.Add(new EventDelegate(this, "on_InfoBtn_click", new EventData(this, null)));
        Viewer.BattleInfoBtn.onClick.Add(new EventDelegate(this, "on_BattleInfoBtn_click", new EventData(this, null)));
        Viewer.MainPanelTabBtn[0].eventTrigger.onClick.Add(new EventDelegate(this, "on_MyGangRankInfoBtn_click", new EventData(this, null)));
        Viewer.MainPanelTabBtn[1].eventTrigger.onClick.Add(new EventDelegate(this, "on_PlayerRankInfoBtn_click", new EventData(this, null)));
        Viewer.MainPanelTabBtn[2].eventTrigger.onClick.Add(new EventDelegate(this, "on_AllGangRankInfoBtn_click", new EventData(this, null)));
        Viewer.BIPanelTabBtn[0].eventTrigger.onClick.Add(new EventDelegate(this, "on_AllBIInfo_click", new EventData(this, null)));
        Viewer.BIPanelTabBtn[1].eventTrigger.onClick.Add(new EventDelegate(this, "on_MyBIInfo_click", new EventData(this, null)));
        Viewer.ReadyCloseBtn.onClick.Add(new EventDelegate(this, "on_ReadyCloseBtn_click", new EventData(this, null)));
        Viewer.ReadyGoBtn.onClick.Add(new EventDelegate(this, "on_ReadyGoBtn_click", new EventData(this, null)));
        Viewer.ReviveBtn.onClick.Add(new EventDelegate(this, "on_ReviveBtn_click", new EventData(this, null)));
        Viewer.FAQPanelQuitBtn.onClick.Add(new EventDelegate(this, "on_FAQPannelQuitBtn_click", new EventData(this, null)));
        Viewer.MyResultComfirmBtn.onClick.Add(new EventDelegate(this, "on_MyResultComfirmBtn_click", new EventData(this, null)));
        Viewer.OverPanelCloseBtn.onClick.Add(new EventDelegate(this, "on_OverPanelCloseBtn_click", new EventData(this, null)));
        Viewer.RewardCloseBtn.onClick.Add(new EventDelegate(this, "on_RewardCloseBtn_click", new EventData(this, null)));
        Viewer.QuitConfirmBtn.onClick.Add(new EventDelegate(this, "on_QuitConfirmBtn_click", new EventData(this, null)));
        Viewer.QuitCancelBtn.onClick.Add(new EventDelegate(this, "on_QuitCancelBtn_click", new EventData(this, null)));
        Viewer.SECloseBtn.onClick.Add(new EventDelegate(this, "on_SECloseBtn_click", new EventData(this, null)));
        Viewer.BICloseBtn.onClick.Add(new EventDelegate(this, "on_BICloseBtn_click", new EventData(this, null)));

        // 推送
        EventCenter.instance().asyn_add(this, "Socket_46_1");

        // 获取帮派大战信息
        EventCenter.instance().asyn_add(this, "Php_46_1");
        // 退出帮派大战
        EventCenter.instance().asyn_add(this, "Php_46_2");
        // 获取可以攻击目标点
        EventCenter.instance().asyn_add(this, "Php_46_3");
        // 重制冷却时间
        EventCenter.instance().asyn_add(this, "Php_46_4");
        // 获取排行
        EventCenter.instance().asyn_add(this, "Php_46_6");
        // 领取宝箱
        EventCenter.instance().asyn_add(this, "Php_46_7");
        #endregion

        userinfo = _root.UserInfo;
        // Appending string.Empty turns each casted value into a plain string for the copper, gold
        // and strength labels.
        setUserInfo((string)userinfo["copper"] + string.Empty, (string)userinfo["gold"] + string.Empty, (string)userinfo["strength"] + string.Empty);

        gfItemList = new List<C_GangFightItem>();
        gfSEItemList = new List<C_GangEnemyItem>();
        overGangList = new List<C_GangOverItem>();
        rewardPlayerList = new List<C_GangFightRewardItem>();
        teamfightinfo = new JSONClass();
        MyUserId = _root.Config["UserId"].Value;
        NickName = _root.Config["NickName"].Value;
        // team_id is compared with the defending, champion and army ids to decide the camp label,
        // the result title and the log entries.
        MyTeamId = (string)_root.UserInfo["team_id"];

        NoticeArrOne = new System.Collections.ArrayList();
        NoticeArrTwo = new System.Collections.ArrayList();
        NoticeArrThree = new System.Collections.ArrayList();
        NoticeArrFour = new System.Collections.ArrayList();
        NoticeArrFive = new System.Collections.ArrayList();
    }

    // 获取信息
    public void getInitInfo() {
        JSONNode _json = new JSONClass();
        _json["code"] = "46-1";
        _json["data"] = string.Empty;
        _root.NetProxyInc.send_to_socket_php(_json);
    }

    /// <summary>
    /// Handles the full state reply. The logs are turned into battle-info text first, then the
    /// status picks the screen: prepare shows the ready panel and its countdown, inprogress starts
    /// the game timer and rank polling, completed hides the fight widgets and opens the result
    /// panel, and finished only refreshes damage and the main panel.
    /// </summary>
    public void Php_46_1(EventData e) {
        JSONNode _json = (e.Data as JSONNode)["content"];
        logList = _json["loglist"] as JSONArray;
        init_battle_info();

        teamfightinfo = _json["teamfightinfo"];
        userteamfight = _json["userteamfight"];

        string status = (string)teamfightinfo["status"];
        ChampionTitle = (string)teamfightinfo["championname"];
        GameState = status;
        switch (status) {
            case "prepare":
                isPrepare = true;
                Viewer.ReadyPanel.SetActive(true);
                // The countdown shows startremainseconds minus the whole seconds elapsed since
                // PrepareCurTime.
                PrepareRemainseconds = teamfightinfo["startremainseconds"].AsDouble;
                PrepareCurTime = Time.realtimeSinceStartup;

                DefGangName = (string)teamfightinfo["defendteaminfo"]["name"];
                init_prepare_panel();
                init_main_panel();
                Viewer.ReadyWelcomeText.text = string.Format(_root.getLanguageByCode(10582), ChampionTitle);
                break;
            case "inprogress":
                isPrepare = false;
                getRankList();
                Viewer.ReadyPanel.SetActive(false);
                // In this phase the game-end countdown is seeded from boxremainseconds. The timer
                // is cancelled before it restarts so a repeated reply never stacks two timers.
                Gameremainseconds = teamfightinfo["boxremainseconds"].AsDouble;

                DefGangName = (string)teamfightinfo["defendteaminfo"]["name"];
                GameCurTime = Time.realtimeSinceStartup;
                if (IsInvoking("refresh_game_left_time"))
                    CancelInvoke("refresh_game_left_time");
                InvokeRepeating("refresh_game_left_time", 0, 1);

                if (userteamfight != null) {
                    Remainseconds = userteamfight["remainseconds"].AsInt;
                    ReviveCurTime = Time.realtimeSinceStartup;
                    revive_num = Remainseconds;
                    // A positive remaining revive time means the player is still cooling down, so
                    // target selection is hidden and the revive panel's timers start.
                    if (Remainseconds > 0) {
                        isDead = true;
                        Viewer.SelectEnemyPanel.SetActive(false);
                        init_revive_panel();
                    }
                    CampState = (string)_json["userteamfight"]["type"];
                    camp_state(CampState);
                    Viewer.SECurState.text = string.Format(_root.getLanguageByCode(10583), CampStateStr);

                    if (teamfightinfo != null) {
                        init_main_panel();
                    }
                    // Rankings are re-requested every 30 seconds on top of the immediate
                    // getRankList call above.
                    InvokeRepeating("getRankList", 0, 30);
                }
                break;
            case "completed":
                isPrepare = false;
                getRankList();
                DefGangName = (string)teamfightinfo["defendteaminfo"]["name"];
                Viewer.GameOverTips.SetActive(true);
                Viewer.FightBtnObj.SetActive(false);
                Viewer.HPBarObj.SetActive(false);
                Viewer.SEPanelNode.gameObject.SetActive(false);
                Viewer.BattleInfoPanel.gameObject.SetActive(false);
                Viewer.FAQPanel.gameObject.SetActive(false);
                Viewer.SelectEnemyPanel.gameObject.SetActive(false);
                // In the completed phase endremainseconds seeds the box-reward window, which both
                // refresh_over_list and refresh_reward_time read.
                Boxremainseconds = teamfightinfo["endremainseconds"].AsDouble;
                BoxCurTime = Time.realtimeSinceStartup;
                init_over_panel();
                init_main_panel();
                // isGameOver makes the close button leave directly and stops the revive panel from
                // opening.
                isGameOver = true;
                break;
            case "finished":
                userteamfight = _json["userteamfight"];
                if (userteamfight != null) {
                    scores = userteamfight["damage"].ToString();
                }
                init_main_panel();
                isGameOver = true;
                break;
        }
    }

    private void refresh_scores_text() {
        // The bracketed hex codes are NGUI color tags: a green nickname, a white label and a red
        // damage value.
        Viewer.MyResult.text = "[00ff00]" + NickName + "[ffffff]" + _root.getLanguageByCode(10584) + "：[ff0000]" + scores;
        Viewer.MyHitValue.text = _root.getLanguageByCode(10585) + "[ff0000]" + scores;
    }

    //初始化主界面
    private void init_main_panel() {
        // The camp label depends only on whether the defending team's id equals MyTeamId;
        // camp_state may overwrite it later from the user's own type.
        if (teamfightinfo != null) {
            string outstatus = (string)teamfightinfo["outstatus"];
            string attackerUserTeamID = (string)teamfightinfo["defendteaminfo"]["id"];
            if (attackerUserTeamID.Equals(MyTeamId)) {
                CampStateStr = _root.getLanguageByCode(10586);
            } else {
                CampStateStr = _root.getLanguageByCode(10587);
            }

            // "normal" shows the outer HP pool with the robot visible. Any other value shows the
            // inner pool, hides the robot and moves and scales the background. For example outhp
            // 250 and outmaxhp 1000 set the bar to 0.25.
            if (outstatus.Equals("normal")) {
                MaxHp = (string)teamfightinfo["outmaxhp"];
                CurHp = (string)teamfightinfo["outhp"];
                Viewer.BossName.text = string.Format(_root.getLanguageByCode(10588), DefGangName);
                Viewer.HPSpriteBar.value = teamfightinfo["outhp"].AsFloat / teamfightinfo["outmaxhp"].AsFloat;
                Viewer.RobotObj.SetActive(true);
            } else {
                MaxHp = (string)teamfightinfo["inmaxhp"];
                CurHp = (string)teamfightinfo["inhp"];
                Viewer.BossName.text = string.Format(_root.getLanguageByCode(10589), DefGangName);
                Viewer.HPSpriteBar.value = teamfightinfo["inhp"].AsFloat / teamfightinfo["inmaxhp"].AsFloat;
                Viewer.RobotObj.SetActive(false);
                Viewer.BgObj.transform.localPosition = new Vector3(9, -147, 0);
                Viewer.BgObj.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            }

            Viewer.HPValue.text = CurHp + " / " + MaxHp;
            Viewer.PlayerState.text = CampStateStr + " : " + NickName;
        }
        if (userteamfight != null) {
            // Assigning through the scores property also rewrites both score labels.
            scores = (string)userteamfight["damage"];
        }
    }

    //退出帮派大战
    public void exitGangFight() {
        JSONNode _json = new JSONClass();
        _json["code"] = "46-2";
        _json["data"] = string.Empty;
        _root.NetProxyInc.send_to_socket_php(_json);
    }

    public void Php_46_2(EventData e) {
    }

    //获取敌人列表
    public void getSEListInfo() {
        JSONNode _json = new JSONClass();
        _json["code"] = "46-3";
        _json["data"] = string.Empty;
        _root.NetProxyInc.send_to_socket_php(_json);
    }

    //重置冷却时间
    public void resetCoolingTime() {
        JSONNode _json = new JSONClass();
        _json["code"] = "46-4";
        _json["data"] = string.Empty;
        _root.NetProxyInc.send_to_socket_php(_json);
    }

    public void Php_46_4(EventData e) {
        JSONNode _json = (e.Data as JSONNode)["content"];
        setUserInfo((string)_json["purse"]["copper"] + string.Empty, (string)_json["purse"]["gold"] + string.Empty, (string)_json["purse"]["strength"] + string.Empty);
        Viewer.RevivePanel.SetActive(false);
        SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10590));
    }

    //获取排行榜信息
    public void getRankList() {
        JSONNode _json = new JSONClass();
        _json["code"] = "46-6";
        _json["data"] = string.Empty;
        _root.NetProxyInc.send_to_socket_php(_json, false);
    }

    public void Php_46_6(EventData e) {
        JSONNode _json = (e.Data as JSONNode)["content"];
        // Each setter re-renders only if its tab is the active one; the lists are stored even when
        // they are not shown.
        GangList = _json["gangfightranklist"] as JSONArray;
        PlayerList = _json["fightranklist"] as JSONArray;
        AllianceRankList = _json["gangranklist"] as JSONArray;
        userteamfight = _json["userteamfight"];

        // Missing fields keep the previous reward text and box count instead of clearing them.
        if (_json["rewarddata"] != null) {
            rewarddata = (string)_json["rewarddata"];
        }

        if (_json["boxnums"] != null) {
            Boxnums = (string)_json["boxnums"];
        }

        // The first reply always shows the gang ranking and selects tab 0; later replies follow
        // whichever tab the player picked.
        if (!isMainPanelFirstInit) {
            init_rank_list(GangList);
            rank_click_state = 0;
            isMainPanelFirstInit = true;
        }
        // After completion every ranking reply also rebuilds the top-three result rows and may
        // reveal the reward button.
        if (GameState.Equals("completed")) {
            refresh_over_list();
        }
    }

    //领取宝箱接口
    public void getRewardList(string _id) {
        // Sends 46-7 with the given user id; the reply lands in Php_46_7.
        JSONNode _json = new JSONClass();
        _json["code"] = "46-7";
        _json["data"] = new JSONClass();
        _json["data"]["user_id"] = _id;
        _root.NetProxyInc.send_to_socket_php(_json);
    }

    /// <summary>
    /// The tip shows only when the count differs from the last one stored from 46-6 or 46-7. For
    /// example, Boxnums "2" and a reply of "1" show the tip and store "1"; a second reply of "1"
    /// shows no tip.
    /// </summary>
    public void Php_46_7(EventData e) {
        Viewer.RewardPanel.SetActive(true);
        JSONNode _json = (e.Data as JSONNode)["content"];
        string Boxnum = (string)_json["boxnums"];
        if (!Boxnum.Equals(Boxnums)) {
            Boxnums = Boxnum;
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10591));
        }
        Viewer.BoxNum.text = string.Format(_root.getLanguageByCode(10592), Boxnum);
    }

    /// <summary>
    /// Server push. The main panel refreshes on every push before the status is checked, so HP and
    /// score stay current in any phase. The revive state, camp, logs and army deltas are then
    /// applied in that order.
    /// </summary>
    public void Socket_46_1(EventData e) {
        JSONNode _json = (e.Data as JSONNode)["content"];

        teamfightinfo = _json["teamfightinfo"];
        userteamfight = _json["userteamfight"];
        logList = _json["loglist"] as JSONArray;
        init_main_panel();

        if (teamfightinfo != null) {
            string status = (string)teamfightinfo["status"];

            // A damage field in the push means standings changed, so rankings are re-requested.
            if (teamfightinfo["damage"] != null) {
                getRankList();
            }

            GameState = status;
            switch (status) {
                case "inprogress":
                    isGameOver = false;
                    isPrepare = false;
                    Gameremainseconds = teamfightinfo["boxremainseconds"].AsDouble;
                    GameCurTime = Time.realtimeSinceStartup;
                    if (IsInvoking("refresh_game_left_time"))
                        CancelInvoke("refresh_game_left_time");
                    InvokeRepeating("refresh_game_left_time", 0, 1);
                    break;
                case "completed":
                    isPrepare = false;
                    // The isGameOver guard makes the completed-phase teardown happen only once,
                    // however many completed pushes arrive.
                    if (!isGameOver) {
                        Viewer.GameOverTips.SetActive(true);
                        Viewer.FightBtnObj.SetActive(false);
                        Viewer.HPBarObj.SetActive(false);
                        Viewer.SEPanelNode.gameObject.SetActive(false);
                        Viewer.BattleInfoPanel.gameObject.SetActive(false);
                        Viewer.FAQPanel.gameObject.SetActive(false);
                        Viewer.SelectEnemyPanel.gameObject.SetActive(false);

                        if (IsInvoking("refresh_game_left_time"))
                            CancelInvoke("refresh_game_left_time");
                        Boxremainseconds = teamfightinfo["endremainseconds"].AsDouble;
                        BoxCurTime = Time.realtimeSinceStartup;
                        Viewer.GameLeftTime.text = "00:00:00";
                        init_over_panel();
                        isGameOver = true;
                    }
                    break;
                case "finished":
                    isPrepare = false;
                    isGameOver = true;
                    // A finished push sends the player back to the Guild screen.
                    _root.MVCManagerInc.add_control_json(_root.MVCConfig["Guild"]);
                    if (IsInvoking("refresh_game_left_time"))
                        CancelInvoke("refresh_game_left_time");
                    Viewer.GameLeftTime.text = "00:00:00";
                    break;
                default:
                    break;
            }
        }

        if (userteamfight != null) {
            Remainseconds = userteamfight["remainseconds"].AsInt;
            ReviveCurTime = Time.realtimeSinceStartup;
            revive_num = Remainseconds;
            if(Remainseconds > 0){
                isDead = true;
                Viewer.SelectEnemyPanel.SetActive(false);
                init_revive_panel();
            }

            // The camp type is re-read on each push with userteamfight, before the army deltas
            // below filter on it.
            CampState = (string)_json["userteamfight"]["type"];
            camp_state(CampState);
        }

        if (logList != null) {
            // Each log entry feeds both the text logs and one scrolling lane.
            foreach (JSONNode list in logList) {
                set_BI_info(list);
                DanMu(list);
            }
        }

        // armylist carries insert and delete deltas for the target list and is applied to the
        // stored armyList.
        JSONNode armyListInfo = _json["armylist"];
        if (armyListInfo != null) {
            refresh_army_list(armyListInfo as JSONArray);
        }
    }

    /// <summary>
    /// Does nothing once the game is over. Both revive timers are cancelled and restarted together
    /// so they share the same ReviveCurTime basis.
    /// </summary>
    public void init_revive_panel() {
        if (!isGameOver) {
            Viewer.RevivePanel.SetActive(true);
            if (IsInvoking("refresh_revive_time"))
                CancelInvoke("refresh_revive_time");
            if(IsInvoking("refresh_revive_gold"))
                CancelInvoke("refresh_revive_gold");
            InvokeRepeating("refresh_revive_time", 0, 1);
            InvokeRepeating("refresh_revive_gold", 0, 1);
        }
    }

    /// <summary>
    /// Counts down from Remainseconds by whole elapsed seconds. With Remainseconds 30, the label
    /// reaches 00:00:00 while 30 to 31 seconds have passed; after 31 seconds the value is -1, so
    /// the panel hides and isDead clears, which also stops refresh_revive_gold on its next tick.
    /// </summary>
    private void refresh_revive_time() {
        if (!isDead) {
            CancelInvoke("refresh_revive_time");
            return;
        }
        if (Remainseconds - (int)(Time.realtimeSinceStartup - ReviveCurTime) > -1) {
            int _time = Remainseconds - (int)(Time.realtimeSinceStartup - ReviveCurTime);
            int hours = (int)(_time / 3600);
            int min = (int)(_time - hours * 3600) / 60;
            int second = (int)(_time - hours * 3600 - min * 60);
            Viewer.CurCoolingTime.text = formatTime(hours, min, second);
        } else {
            Viewer.RevivePanel.SetActive(false);
            isDead = false;
        }
    }

    private void refresh_revive_gold() {
        if (!isDead) {
            CancelInvoke("refresh_revive_gold");
            return;
        }
        if (Remainseconds - (int)(Time.realtimeSinceStartup - ReviveCurTime) > -1) {
            int _time = Remainseconds - (int)(Time.realtimeSinceStartup - ReviveCurTime);
            // Cost is the remaining seconds, capped by revive_num and floored at 0, divided by 6
            // in whole numbers, plus 2. For example 25 seconds left with revive_num 30 gives
            // 25/6=4, so 6 gold; at 0 seconds it is 2.
            int num = (int)Mathf.Floor(Mathf.Max(0, Mathf.Min(revive_num, _time)) / 6) + 2;
            Viewer.CostGoldNum.text = string.Format(_root.getLanguageByCode(10593), num);
        } else {
            isDead = false;
        }
    }

    //刷新游戏剩余时间
    private void refresh_game_left_time() {
        if (isGameOver) {
            CancelInvoke("refresh_game_left_time");
            return;
        }
        if (Gameremainseconds - (int)(Time.realtimeSinceStartup - GameCurTime) > -1) {
            // For example 3725 seconds left gives 1 hour, (3725-3600)/60 = 1 minute and 5 seconds,
            // shown as 01:01:05.
            double _time = Gameremainseconds - (int)(Time.realtimeSinceStartup - GameCurTime);
            int hours = (int)(_time / 3600);
            int min = (int)(_time - hours * 3600) / 60;
            int second = (int)(_time - hours * 3600 - min * 60);
            Viewer.GameLeftTime.text = formatTime(hours, min, second);
        } else {
            isGameOver = true;
        }
    }

    //初始化准备界面
    public void init_prepare_panel() {
        if (IsInvoking("refresh_prepare_time"))
            CancelInvoke("refresh_prepare_time");
        Viewer.ReadyDefName.text = _root.getLanguageByCode(10594) + DefGangName;
        InvokeRepeating("refresh_prepare_time", 0, 1);
    }

    private void refresh_prepare_time() {
        if (!isPrepare) {
            CancelInvoke("refresh_prepare_time");
            return;
        }
        if (PrepareRemainseconds - (int)(Time.realtimeSinceStartup - PrepareCurTime) > -1) {
            double _time = PrepareRemainseconds - (int)(Time.realtimeSinceStartup - PrepareCurTime);
            int hours = (int)(_time / 3600);
            int min = (int)(_time - hours * 3600) / 60;
            int second = (int)(_time - hours * 3600 - min * 60);
            Viewer.ReadyLeftTime.text = formatTime(hours, min, second);
        } else {
            // When preparation runs out, the full state is requested again so the server's new
            // status can move the screen on.
            isPrepare = false;
            getInitInfo();
            return;
        }
    }

    //初始化排行榜信息
    public void init_rank_list(SimpleJSON.JSONArray _list) {
        for (int i = 0; i < gfItemList.Count; i++) {
            C_GangFightItem tmp = gfItemList[i];
            tmp.Destroy();
        }
        gfItemList.Clear();

        JSONNode _json = new JSONClass();
        if (_list != null) {
            int cnt = 0;
            for (int i = 0; i < _list.Count; i++) {
                _json = _list[i];
                C_GangFightItem C_GFitem = new C_GangFightItem();
                C_GFitem.Build(Viewer.MainPanelNode, new Vector3(0, -48 * cnt + 26, 0), _json, i);
                gfItemList.Add(C_GFitem);
                cnt++;
            }
        }

        Viewer.RankScrollView.ResetPosition();
    }

    /// <summary>
    /// Shows at most three alliance rows (y 50, 22, -6) and three player rows (y 45, 19, -7), each
    /// built with its 1-based rank. All of them share overGangList, so one loop destroys the old
    /// set.
    /// </summary>
    public void refresh_over_list() {
        for (int i = 0; i < overGangList.Count; i++) {
            C_GangOverItem tmp = overGangList[i];
            tmp.Destroy();
        }
        overGangList.Clear();
        int topLength = AllianceRankList.Count;
        if (topLength > 3) {
            topLength = 3;
        }
        JSONNode _json = new JSONClass();
        for (int i = 0; i < topLength; i++) {
            _json = AllianceRankList[i];
            C_GangOverItem item = new C_GangOverItem();
            item.Build(Viewer.OverPanelTopNode, new Vector3(0, -28 * i + 50, 0), _json, i + 1);
            overGangList.Add(item);
        }
        int bottomLength = PlayerList.Count;
        if (bottomLength > 3) {
            bottomLength = 3;
        }
        for (int i = 0; i < bottomLength; i++) {
            _json = PlayerList[i];
            C_GangOverItem item = new C_GangOverItem();
            item.Build(Viewer.OverPanelBottomNode, new Vector3(0, -26 * i + 45, 0), _json, i + 1);
            overGangList.Add(item);
        }
        // The reward button appears only while boxes remain and the reward window has not yet
        // expired.
        if (check_caption() && Boxremainseconds > 0) {
            Viewer.MyResultComfirmBtnObj.SetActive(true);
        }
    }

    //初始化奖励界面
    private void init_reward_panel() {
        Viewer.BoxNum.text = string.Format(_root.getLanguageByCode(10592), Boxnums);
        for (int i = 0; i < GangList.Count; i++) {
            JSONNode _json = GangList[i];
            C_GangFightRewardItem C_GFitem = new C_GangFightRewardItem();
            C_GFitem.Build(Viewer.RewardPanelNode, new Vector3(0, -55 * i + 135, 0), _json, i + 1);
            rewardPlayerList.Add(C_GFitem);
        }
        if (IsInvoking("refresh_reward_time"))
            CancelInvoke("refresh_reward_time");
        InvokeRepeating("refresh_reward_time", 0, 1);
        Viewer.RewardPanel.SetActive(true);
    }

    //刷新奖励领取剩余时间
    private void refresh_reward_time() {
        if (isBoxRewardFinished) {
            CancelInvoke("refresh_reward_time");
            return;
        }
        // Here the test is > 0 rather than > -1, so at zero the label is written as 00:00:00
        // directly, the panel closes and isBoxRewardFinished stops the timer for good.
        if (Boxremainseconds - (int)(Time.realtimeSinceStartup - BoxCurTime) > 0) {
            double _time = Boxremainseconds - (int)(Time.realtimeSinceStartup - BoxCurTime);
            int hours = (int)(_time / 3600);
            int min = (int)(_time - hours * 3600) / 60;
            int second = (int)(_time - hours * 3600 - min * 60);
            Viewer.RewardReleaseLeftTime.text = formatTime(hours, min, second);
        } else {
            Viewer.RewardReleaseLeftTime.text = "00:00:00";
            Viewer.RewardPanel.SetActive(false);
            isBoxRewardFinished = true;
        }
    }

    // 获取可以攻击的目标点
    public void Php_46_3(EventData e) {
        // The reply replaces the whole stored armyList, which later push deltas then edit.
        armyList = (e.Data as JSONNode)["content"]["armylist"] as JSONArray;
        init_SE_list(armyList);
    }

    //初始化攻击界面
    private void init_SE_list(SimpleJSON.JSONArray _list) {
        for (int i = 0; i < gfSEItemList.Count; i++) {
            C_GangEnemyItem tmp = gfSEItemList[i];
            tmp.Destroy();
        }
        gfSEItemList.Clear();

        JSONNode _json = new JSONClass();
        for (int i = 0, cnt = _list.Count; i < cnt; i++) {
            _json = _list[i];
            C_GangEnemyItem item = new C_GangEnemyItem();

            item.Build(Viewer.SEPanelNode, new Vector3(0, -51 * i + 152, 0), _json, cnt);
            gfSEItemList.Add(item);
        }
    }

    /// <summary>
    /// Skips entries for the current user and for the player's own camp, applies delete and insert
    /// to armyList, then always rebuilds the rows from armyList.
    /// </summary>
    private void refresh_army_list(SimpleJSON.JSONArray _armyList) {
        int _armysize = _armyList.Count;
        JSONNode armyInfo;
        string actionStr;
        string curUserId = (string)_root.Config["UserId"];
        for (int i = 0; i < _armysize; i++) {
            armyInfo = _armyList[i];

            if (armyInfo["id"].Value != curUserId && armyInfo["type"].Value != CampState) {
                actionStr = (string)armyInfo["action"];
                switch (actionStr) { 
                    case "delete":
                        string deleteUserId = (string)armyInfo["id"];
                        delete_SE_list(deleteUserId);
                        break;
                    case "insert":
                        insert_SE_list(armyInfo);
                        break;
                }
            }
        }
        init_SE_list(armyList);
    }

    /// <summary>
    /// Matches entries by their id string.
    /// </summary>
    private void delete_SE_list(string _userId) {
        for (int i = 0; i < armyList.Count; i++) {
            string userID = (string)armyList[i]["id"];
            if (userID.Equals(_userId)) {
                armyList.Remove(armyList[i]);
            }
        }
    }

    /// <summary>
    /// Adds the entry only if no existing entry has the same id, so a repeated insert push creates
    /// no duplicate row.
    /// </summary>
    private void insert_SE_list(JSONNode userInfo) {
        bool isSelfMan = false;
        string selfUerId = (string)userInfo["id"];
        for (int i = 0; i < armyList.Count; i++) {
            string userID = (string)armyList[i]["id"];
            if (userID.Equals(selfUerId)) {
                isSelfMan = true;
            }
        }
        if (!isSelfMan) {
            armyList.Add(userInfo);
        }
    }

    public void Socket_46_error(EventData _v) {
    }

    //关闭按钮
    private void on_CloseBtn_click(EventData _v) {
        if (isGameOver) {
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["Guild"]);
        } else {
            Viewer.QuitPanel.SetActive(true);
        }
    }

    //聊天按钮
    private void on_ChatBtn_click(EventData _v) {
        // When the chat module flag is off, a tip is shown and no chat controller is created.
        if (!_root.Modules["chat"].AsBool) {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
            return;
        }
        C_Chat c_chat = new C_Chat();
        _root.MVCManagerInc.add_control("C_Chat", c_chat);
    }

    //点击攻击按钮
    private void on_HitBtn_click(EventData _v) {
        // The panel opens at once and is filled when the 46-3 reply reaches Php_46_3.
        Viewer.SelectEnemyPanel.SetActive(true);
        getSEListInfo();
    }

    //规则说明按钮
    private void on_InfoBtn_click(EventData _v) {
        Viewer.FAQPanel.SetActive(true);
    }

    //战况详情按钮
    private void on_BattleInfoBtn_click(EventData _v) {
        Viewer.BattleInfoPanel.SetActive(true);
        Viewer.BattleInfoText.text = AllLogText;
    }

    //帮派排行按钮
    private void on_MyGangRankInfoBtn_click(EventData _v) {
        Viewer.RankName.text = _root.getLanguageByCode(10595);
        // The state is switched before rendering so later ranking replies keep refreshing this
        // tab.
        rank_click_state = 0;
        switchTab(Viewer.MainPanelTabBtn, 0);
        init_rank_list(GangList);
    }

    //个人排行按钮
    private void on_PlayerRankInfoBtn_click(EventData _v) {
        Viewer.RankName.text = _root.getLanguageByCode(10595);
        rank_click_state = 1;
        switchTab(Viewer.MainPanelTabBtn, 1);
        init_rank_list(PlayerList);
    }

    //联盟排行按钮
    private void on_AllGangRankInfoBtn_click(EventData _v) {
        Viewer.RankName.text = _root.getLanguageByCode(10596);
        rank_click_state = 2;
        switchTab(Viewer.MainPanelTabBtn, 2);
        init_rank_list(AllianceRankList);
    }

    //前往界面按钮
    private void on_ReadyGoBtn_click(EventData _v) {
        // Go does nothing until the prepare countdown has ended; after that it hides the ready
        // panel and requests the current state.
        if (!isPrepare) {
            Viewer.ReadyPanel.SetActive(false);
            getInitInfo();
        }
    }

    //点击关闭准备界面
    private void on_ReadyCloseBtn_click(EventData _v) {
        // Closing during preparation leaves for the Guild screen; afterwards it only hides the
        // ready panel.
        if (isPrepare) {
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["Guild"]);
        } else {
            Viewer.ReadyPanel.SetActive(false);
        }
    }

    //奖励界面关闭按钮
    public void on_RewardCloseBtn_click(EventData _v) {
        Viewer.RewardPanel.SetActive(false);
    }

    //点击复活按钮
    public void on_ReviveBtn_click(EventData _v) {
        // The purse update and the panel hide happen in Php_46_4 when the reply arrives.
        resetCoolingTime();
    }

    //规则说明界面关闭按钮
    private void on_FAQPannelQuitBtn_click(EventData _v) {
        Viewer.FAQPanel.SetActive(false);
    }

    //最终结果界面关闭按钮
    public void on_OverPanelCloseBtn_click(EventData _v) {
        Viewer.OverPanel.SetActive(false);
    }

    //前往领取奖励
    public void on_MyResultComfirmBtn_click(EventData _v) {
        init_reward_panel();
    }

    /// <summary>
    /// The result title uses language code 0 when the player's team defends and is champion, or
    /// when the champion is not the defending team; otherwise it uses code 1. For example, if
    /// MyTeamId is an attacker and the defender stays champion, the title uses code 1.
    /// </summary>
    public void init_over_panel() {
        JSONNode attackerschampionteaminfo = teamfightinfo["championteaminfo"];
        JSONNode defendteaminfo = teamfightinfo["defendteaminfo"];
        string championteamID = (string)attackerschampionteaminfo["id"];
        string defendteamID = (string)defendteaminfo["id"];
        string resultStr = string.Empty;
        if (defendteamID.Equals(MyTeamId)) {
            if (championteamID.Equals(MyTeamId)) {
                resultStr = _root.getLanguageByCode(0);
            } else {
                resultStr = _root.getLanguageByCode(1);
            }
        } else if (defendteamID.Equals(championteamID)) {
            resultStr = _root.getLanguageByCode(1);
        } else {
            resultStr = _root.getLanguageByCode(0);
        }
        Viewer.ResultTitle.text = resultStr;
        refresh_over_list();
        // The final-winner line takes the champion team's name, its captain and the championship
        // title from 46-1.
        Viewer.FinalWinner.text = string.Format(_root.getLanguageByCode(10597), attackerschampionteaminfo["name"].Value, attackerschampionteaminfo["captain"].Value, ChampionTitle);
        Viewer.OverPanel.SetActive(true);
    }

    private bool check_caption() {
        // Boxnums is kept as a string, so only the exact text "0" counts as having no boxes.
        if (Boxnums.Equals("0")) {
            return false;
        }
        return true;
    }

    private void refresh_reward_text() {
        Viewer.MyResultReward.text = _root.getLanguageByCode(10598) + "[00ff00] " + get_reward_format_data(rewarddata);
    }

    /// <summary>
    /// The reward string is a comma list of pipe-separated fields. Only entries whose first field
    /// is "1" and whose second field is 0 to 7 are printed, as the amount followed by that type's
    /// language text. For example "1|0|500,1|3|2" gives "500" plus text 10014, then "2" plus text
    /// 10017. An empty string gives an empty result.
    /// </summary>
    private string get_reward_format_data(string rewardstr) {
        string[] rewards = rewardstr.Split(","[0]);
        int cnt = rewards.Length;
        string rewardOutputStr = string.Empty;
        for (int i = 0; i < cnt; i++) {
            string[] statusInfos;
            string einzelReward = rewards[i];
            statusInfos = einzelReward.Split("|"[0]);
            if (statusInfos[0] == "1") {
                switch (statusInfos[1]) {
                    case "0":
                        rewardOutputStr += statusInfos[2] + _root.getLanguageByCode(10014);
                        break;
                    case "1":
                        rewardOutputStr += statusInfos[2] + _root.getLanguageByCode(10015);
                        break;
                    case "2":
                        rewardOutputStr += statusInfos[2] + _root.getLanguageByCode(10161);
                        break;
                    case "3":
                        rewardOutputStr += statusInfos[2] + _root.getLanguageByCode(10017);
                        break;
                    case "4":
                        rewardOutputStr += statusInfos[2] + _root.getLanguageByCode(10018);
                        break;
                    case "5":
                        rewardOutputStr += statusInfos[2] + _root.getLanguageByCode(10055);
                        break;
                    case "6":
                        rewardOutputStr += statusInfos[2] + _root.getLanguageByCode(10056);
                        break;
                    case "7":
                        rewardOutputStr += statusInfos[2] + _root.getLanguageByCode(10041);
                        break;
                }
            }
        }
        return rewardOutputStr;
    }

    public void on_QuitCancelBtn_click(EventData _v) {
        Viewer.QuitPanel.SetActive(false);
    }

    public void on_QuitConfirmBtn_click(EventData _v) {
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["Guild"]);
    }

    public void on_SECloseBtn_click(EventData _v) {
        Viewer.SelectEnemyPanel.SetActive(false);
    }

    public void on_BICloseBtn_click(EventData _v) {
        Viewer.BattleInfoPanel.SetActive(false);
    }

    public void on_AllBIInfo_click(EventData _v) {
        // The two tabs swap between the all-player log and the player's own log, both kept up to
        // date by set_BI_info.
        switchTab(Viewer.BIPanelTabBtn, 0);
        Viewer.BattleInfoText.text = AllLogText;
    }

    public void on_MyBIInfo_click(EventData _v) {
        switchTab(Viewer.BIPanelTabBtn, 1);
        Viewer.BattleInfoText.text = MyLogText;
    }

    /// <summary>
    /// Rebuilds the log text from the full loglist of a 46-1 reply; pushed entries are added one at
    /// a time in Socket_46_1.
    /// </summary>
    public void init_battle_info() {
        JSONNode _json = new JSONClass();
        for (int i = 0; i < logList.Count; i++) {
            _json = logList[i];
            set_BI_info(_json);
        }
    }

    public void set_BI_info(JSONNode _json) {
        string winnerUserID = (string)_json["winner_user_id"];
        string attackersUserID = (string)_json["attacker_user_id"];
        string attackersNickname = (string)_json["attacker_nickname"];
        string defendUserID = (string)_json["defender_user_id"];
        string defendNickname = (string)_json["defender_nickname"];
        string type = (string)_json["type"];
        int hurt = _json["damage"].AsInt;
        int deathdamage = _json["deathdamage"].AsInt;
        string infomationStr = string.Empty;
        // A positive deathdamage marks a one-hit kill and uses the kill templates; otherwise the
        // entry is worded by who won and by type.
        if (deathdamage > 0) {
            // 秒杀BOSS
            infomationStr = string.Format(_root.getLanguageByCode(10610), attackersNickname, defendNickname, deathdamage) + "\n";
            AllLogText = infomationStr + AllLogText;
            // Only entries where the player is the attacker or the defender go into MyLogText.
            if (MyUserId == attackersUserID || MyUserId == defendUserID) {
                if (MyUserId == attackersUserID) {
                    // 秒杀BOSS
                    infomationStr = string.Format(_root.getLanguageByCode(10609), defendNickname, defendNickname, hurt) + "\n";
                    MyLogText = infomationStr + MyLogText;
                } else if (MyUserId == defendUserID) {
                    // XX秒杀了您的BOSS
                    infomationStr = string.Format(_root.getLanguageByCode(10608), attackersNickname, attackersNickname, deathdamage) + "\n";
                    MyLogText = infomationStr + MyLogText;
                }
            }

        } else {
            // An attacker who is also the winner is reported as dealing damage; otherwise type "0"
            // uses the boss-attack template and any other type uses the player-attack template.
            if (winnerUserID == attackersUserID) {
                // 对角色造成伤害攻击他人
                infomationStr = string.Format(_root.getLanguageByCode(10601), attackersNickname, defendNickname, hurt) + "\n";
            } else {
                if (type.Equals("0")) {
                    // 角色受到BOSS攻击
                    infomationStr = string.Format(_root.getLanguageByCode(10607), defendNickname, attackersNickname, attackersNickname, defendNickname, hurt) + "\n";
                } else {
                    // 角色受到角色攻击
                    infomationStr = string.Format(_root.getLanguageByCode(10601), defendNickname, attackersNickname, hurt) + "\n";
                }
            }
            AllLogText = infomationStr + AllLogText;

            if (MyUserId == attackersUserID || MyUserId == defendUserID) {
                if (MyUserId == attackersUserID) {
                    infomationStr = string.Format(_root.getLanguageByCode(10606), defendNickname, hurt);
                    MyLogText = infomationStr + MyLogText;
                } else if (MyUserId == defendUserID) {
                    infomationStr = string.Format(_root.getLanguageByCode(10605), attackersNickname, hurt);
                    MyLogText = infomationStr + MyLogText;
                }
            }
        }
    }

    /// <summary>
    /// Builds the same kind of message as set_BI_info, but with the scrolling templates, and hands
    /// it to lane Cycling before advancing it. For example, three entries after a fresh start go to
    /// lanes one, two and three, and the next DanMu call uses lane four.
    /// </summary>
    private void DanMu(JSONNode _json) {
        string winnerUserID = (string)_json["winner_user_id"];
        string attackersUserID = (string)_json["attacker_user_id"];
        string attackersNickname = (string)_json["attacker_nickname"];
        string defendUserID = (string)_json["defender_user_id"];
        string defendNickname = (string)_json["defender_nickname"];
        int hurt = _json["damage"].AsInt;
        int deathdamage = _json["deathdamage"].AsInt;
        string type = (string)_json["type"];
        string infomationStr = string.Empty;

        if (deathdamage > 0) {
            // 秒杀BOSS
            infomationStr = string.Format(_root.getLanguageByCode(10604), attackersNickname, defendNickname, hurt);
            if (Cycling == 0) {
                flyTextOne(infomationStr + string.Empty);
                Cycling = 1;
            } else if (Cycling == 1) {
                flyTextTwo(infomationStr + string.Empty);
                Cycling = 2;
            } else if (Cycling == 2) {
                flyTextThree(infomationStr + string.Empty);
                Cycling = 3;
            } else if (Cycling == 3) {
                flyTextFour(infomationStr + string.Empty);
                Cycling = 4;
            } else if (Cycling == 4) {
                flyTextFive(infomationStr + string.Empty);
                Cycling = 0;
            }
        } else {
            if (winnerUserID == attackersUserID) {
                // 对角色造成伤害攻击他人
                infomationStr = string.Format(_root.getLanguageByCode(10603), defendNickname, attackersNickname, hurt);
            } else {
                if (type.Equals("0")) {
                    // 角色受到BOSS攻击
                    infomationStr = string.Format(_root.getLanguageByCode(10602), defendNickname, attackersNickname, attackersNickname, defendNickname, hurt);
                } else {
                    // 角色受到角色攻击
                    infomationStr = string.Format(_root.getLanguageByCode(10601), defendNickname, attackersNickname, hurt);
                }
            }
            if (Cycling == 0) {
                flyTextOne(infomationStr + string.Empty);
                Cycling = 1;
            } else if (Cycling == 1) {
                flyTextTwo(infomationStr + string.Empty);
                Cycling = 2;
            } else if (Cycling == 2) {
                flyTextThree(infomationStr + string.Empty);
                Cycling = 3;
            } else if (Cycling == 3) {
                flyTextFour(infomationStr + string.Empty);
                Cycling = 4;
            } else if (Cycling == 4) {
                flyTextFive(infomationStr + string.Empty);
                Cycling = 0;
            }
        }
    }

    private void setUserInfo(string copper, string gold, string power) {
        Viewer.Copper.text = copper;
        Viewer.Gold.text = gold;
        Viewer.Power.text = power;
    }

    private void camp_state(string _str) {
        // "1" gets the attacker icon, and "2" gets the same label text that init_main_panel gives
        // the defending team. Any other value leaves the label and icon unchanged.
        if (_str == "1") {
            CampStateStr = _root.getLanguageByCode(10587);
            Viewer.PlayerStateIcon.spriteName = "gong";
            Viewer.HandTitle.text = _root.getLanguageByCode(10599);
        } else if (_str == "2") {
            CampStateStr = _root.getLanguageByCode(10586);
            Viewer.PlayerStateIcon.spriteName = "gong2";
            Viewer.HandTitle.text = _root.getLanguageByCode(10600);
        }
    }

    /// <summary>
    /// The selected tab gets sprite ban_028 for both its background and its normal button state,
    /// and every other tab gets ban_027.
    /// </summary>
    public void switchTab(TabButton[] _tab, int tabId) {
        for (int i = 0, len = _tab.Length; i < len; i++) {
            if (i == tabId) {
                _tab[i].bgSprite.spriteName = "ban_028";
                _tab[i].button.normalSprite = "ban_028";
            } else {
                _tab[i].bgSprite.spriteName = "ban_027";
                _tab[i].button.normalSprite = "ban_027";
            }
        }
    }

    /// <summary>
    /// Pads each part to two digits only when it is below 10; hours of 100 or more are printed in
    /// full. For example 1, 1, 5 gives 01:01:05.
    /// </summary>
    public string formatTime(int hours, int min, int second) {
        string getHourStr;
        if (hours < 10) {
            getHourStr = "0" + hours;
        } else {
            getHourStr = hours + string.Empty;
        }

        string getMinStr;
        if (min < 10) {
            getMinStr = "0" + min;
        } else {
            getMinStr = min + string.Empty;
        }

        string getSecondStr;
        if (second < 10) {
            getSecondStr = "0" + second;
        } else {
            getSecondStr = second + string.Empty;
        }

        string formatTimeStr = getHourStr + ":" + getMinStr + ":" + getSecondStr;
        return formatTimeStr;
    }

    /// <summary>
    /// Queues the text, then tries to show it. If the lane is busy, the string waits until
    /// flyFinishedOne frees the lane.
    /// </summary>
    public void flyTextOne(string flyTextInfo) {
        string flyText = flyTextInfo + string.Empty;
        NoticeArrOne.Add(flyText);
        showNoticeOne();
    }
    public void flyTextTwo(string flyTextInfo) {
        string flyText = flyTextInfo + string.Empty;
        NoticeArrTwo.Add(flyText);
        showNoticeTwo();
    }
    public void flyTextThree(string flyTextInfo) {
        string flyText = flyTextInfo + string.Empty;
        NoticeArrThree.Add(flyText);
        showNoticeThree();
    }
    public void flyTextFour(string flyTextInfo) {
        string flyText = flyTextInfo + string.Empty;
        NoticeArrFour.Add(flyText);
        showNoticeFour();
    }
    public void flyTextFive(string flyTextInfo) {
        string flyText = flyTextInfo + string.Empty;
        NoticeArrFive.Add(flyText);
        showNoticeFive();
    }
    /// <summary>
    /// Moves the label from x 333 to past the left edge (-333 minus its width) at 120 units a
    /// second. For example, a width of 200 gives toX -533, a distance of 866 and about 7.2 seconds.
    /// The other lanes differ only in their y position and speed.
    /// </summary>
    private void showNoticeOne() {
        if (isCanFlyOne && NoticeArrOne.Count > 0) {
            isCanFlyOne = false;
            Viewer.FlyNoticeTextOne.transform.localPosition = new Vector3(333, 255, 0);
            Viewer.FlyNoticeTextOne.text = NoticeArrOne[0] + string.Empty;
            NoticeArrOne.RemoveAt(0);
            int toX = -333 - Viewer.FlyNoticeTextOne.width;
            float ti = Mathf.Abs(toX - 333) / 120f;
            HOTween.To(Viewer.FlyNoticeTextOne.transform, ti, new TweenParms().Prop("localPosition", new Vector3(toX, 255, 0)).Ease(EaseType.Linear).OnComplete(flyFinishedOne));
        }
    }

    private void showNoticeTwo() {
        if (isCanFlyTwo && NoticeArrTwo.Count > 0) {
            isCanFlyTwo = false;
            Viewer.FlyNoticeTextTwo.transform.localPosition = new Vector3(333, 225, 0);
            Viewer.FlyNoticeTextTwo.text = NoticeArrTwo[0] + string.Empty;
            NoticeArrTwo.RemoveAt(0);
            int toX = -333 - Viewer.FlyNoticeTextTwo.width;
            float ti = Mathf.Abs(toX - 333) / 105f;
            HOTween.To(Viewer.FlyNoticeTextTwo.transform, ti, new TweenParms().Prop("localPosition", new Vector3(toX, 225, 0)).Ease(EaseType.Linear).OnComplete(flyFinishedTwo));
        }
    }

    private void showNoticeThree() {
        if (isCanFlyThree && NoticeArrThree.Count > 0) {
            isCanFlyThree = false;
            Viewer.FlyNoticeTextThree.transform.localPosition = new Vector3(333, 195, 0);
            Viewer.FlyNoticeTextThree.text = NoticeArrThree[0] + string.Empty;
            NoticeArrThree.RemoveAt(0);
            int toX = -333 - Viewer.FlyNoticeTextThree.width;
            float ti = Mathf.Abs(toX - 333) / 90f;
            HOTween.To(Viewer.FlyNoticeTextThree.transform, ti, new TweenParms().Prop("localPosition", new Vector3(toX, 195, 0)).Ease(EaseType.Linear).OnComplete(flyFinishedThree));
        }
    }
    private void showNoticeFour() {
        if (isCanFlyFour && NoticeArrFour.Count > 0) {
            isCanFlyFour = false;
            Viewer.FlyNoticeTextFour.transform.localPosition = new Vector3(333, 167, 0);
            Viewer.FlyNoticeTextFour.text = NoticeArrFour[0] + string.Empty;
            NoticeArrFour.RemoveAt(0);
            int toX = -333 - Viewer.FlyNoticeTextFour.width;
            float ti = Mathf.Abs(toX - 333) / 105f;
            HOTween.To(Viewer.FlyNoticeTextFour.transform, ti, new TweenParms().Prop("localPosition", new Vector3(toX, 167, 0)).Ease(EaseType.Linear).OnComplete(flyFinishedFour));
        }
    }
    private void showNoticeFive() {
        if (isCanFlyFive && NoticeArrFive.Count > 0) {
            isCanFlyFive = false;
            Viewer.FlyNoticeTextFive.transform.localPosition = new Vector3(333, 137, 0);
            Viewer.FlyNoticeTextFive.text = NoticeArrFive[0] + string.Empty;
            NoticeArrFive.RemoveAt(0);
            int toX = -333 - Viewer.FlyNoticeTextFive.width;
            float ti = Mathf.Abs(toX - 333) / 50f;
            HOTween.To(Viewer.FlyNoticeTextFive.transform, ti, new TweenParms().Prop("localPosition", new Vector3(toX, 137, 0)).Ease(EaseType.Linear).OnComplete(flyFinishedFive));
        }
    }

    /// <summary>
    /// Frees the lane and shows the next queued string, so each lane plays its queue in order, one
    /// message at a time.
    /// </summary>
    public void flyFinishedOne() {
        isCanFlyOne = true;
        showNoticeOne();
    }

    public void flyFinishedTwo()
    {
        isCanFlyTwo = true;
        showNoticeTwo();
    }
    public void flyFinishedThree()
    {
        isCanFlyThree = true;
        showNoticeThree();
    }
    public void flyFinishedFour()
    {
        isCanFlyFour = true;
        showNoticeFour();
    }
    public void flyFinishedFive()
    {
        isCanFlyFive = true;
        showNoticeFive();
    }

    /// <summary>
    /// Sends the exit request unless the player is still in preparation, destroys all four sets of
    /// rows, and unregisters the event keys added in init.
    /// </summary>
    public void Destroy() {
        if (!isPrepare) {
            exitGangFight();
        }
        for (int i = 0; i < gfItemList.Count; i++) {
            C_GangFightItem tmp = gfItemList[i];
            tmp.Destroy();
        }
        for (int i = 0; i < gfSEItemList.Count; i++) {
            C_GangEnemyItem tmp = gfSEItemList[i];
            tmp.Destroy();
        }
        for (int i = 0; i < overGangList.Count; i++) {
            C_GangOverItem tmp = overGangList[i];
            tmp.Destroy();
        }
        for (int i = 0; i < rewardPlayerList.Count; i++) {
            C_GangFightRewardItem tmp = rewardPlayerList[i];
            tmp.Destroy();
        }

        EventCenter.instance().remove(this, "Socket_46_1");
        EventCenter.instance().remove(this, "Php_46_1");
        EventCenter.instance().remove(this, "Php_46_2");
        EventCenter.instance().remove(this, "Php_46_3");
        EventCenter.instance().remove(this, "Php_46_4");
        EventCenter.instance().remove(this, "Php_46_6");
        EventCenter.instance().remove(this, "Php_46_7");
    }
}
