/*
 * Drives the trial tower screen. It asks the server for tower state with numbered "33-N" requests
 * and receives each reply through an EventCenter event whose name matches a handler method here.
 * The view is rebuilt from that reply plus rows of the local SQLite tables sg_tower and sg_vip.
 * init must run first: it registers the listeners before the opening 33-1 request goes out, then
 * wires the buttons, and Destroy removes the same listeners. Every state reply sets tag and
 * funnels into initData, which copies counters into fields, picks a marker rebuild or scroll
 * animation by tag, and refreshes the labels. Most button clicks open a TipPanel whose confirm
 * handler sends the next request, and the shared PointList of layer markers is read by the
 * animation and flag helpers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class M_TrialTower : ModelBase
{
    public V_TrialTower Viewer;

    public C_TrialTower Controler;
    /// <summary>
    /// Set by each Php_33_N handler just before initData, so its switch knows which reply is being
    /// applied; Php_33_11 leaves it unchanged.
    /// </summary>
    private int tag;                  //请求标记
    /// <summary>
    /// Holds the C_TrialRewardItem controllers created in Php_33_12; destroyRewardItem destroys and
    /// clears them when the reward window closes.
    /// </summary>
    private ArrayList controlerList = new ArrayList();  //奖励控制器集合
    private int currentLayer;         //当前层号
    /// <summary>
    /// Together with currentLayer it gives the one-click finish count maxLayer - currentLayer, and
    /// it is sent as max_tower_id in the sweep request.
    /// </summary>
    private int maxLayer;             //领先层号
    private Int32 FreeReset;          //免费重置
    private Int32 moneyRest;		  //花钱重置
    private Int32 FinishCoast;		  //一键通关消耗
    private Int32 challengeTimes;	  //挑战次数
    private Int32 buyChallengeTimes;  //购买挑战次数
    private TipPanel tips;			  //提示面板
    /// <summary>
    /// True whenever the last reply had a non-zero sweeptime; it gates the 30-second polling in
    /// sendSweepRequest.
    /// </summary>
    private bool isSweep;             //是否扫荡 	
    /// <summary>
    /// Remaining seconds, decremented once per second by TimerCount while the countdown runs.
    /// </summary>
    private int sweepCoolTime;	      //扫荡请求cd
    /// <summary>
    /// Each entry is an array read by position: [0] layer id, [3] progress and [4] id, as used when
    /// the mystery panel opens.
    /// </summary>
    private SimpleJSON.JSONArray mysteryData = new SimpleJSON.JSONArray();       //神秘层集合
    /// <summary>
    /// TrialMysteryItem controllers shown in the open mystery panel; both the close click and
    /// Php_33_7 destroy them and clear the list.
    /// </summary>
    private ArrayList trialMysteryItemList = new ArrayList();
    /// <summary>
    /// Name sent with a challenge. loadTower sets it to the current layer's name and
    /// setNextLayerInfo overwrites it with the next layer's name, so it holds whichever of them ran
    /// last.
    /// </summary>
    private string iconLayerName;	  //层名字
    /// <summary>
    /// Set when the reset dialog opens while only paid resets remain; it is cleared only by the
    /// tag-5 branch of initData, after the purse is refreshed.
    /// </summary>
    private bool ismoneyRest = false;
    private ArrayList getRewardItem = new ArrayList();
    private bool isInit = true;       //入层 动画
    
    private static Dictionary<string, int> jy;
    private static Dictionary<string, int> jz;
    private static Dictionary<string, int> ka;

    /// <summary>
    /// Layer markers on the scrolling background, lowest first. Index 0 is the marker with the
    /// battle state; hideBattleFlag, showBattleFlag and battleMove read it, so they need at least
    /// one entry.
    /// </summary>
    private List<Transform> PointList = new List<Transform>();
    /// <summary>
    /// True until initPoint first runs, so during sweep polling the first reply builds markers and
    /// later replies animate them instead.
    /// </summary>
    private bool isNeedInit = true;		//是否需要初始化奇点

    /// <summary>
    /// Remembers that the previous 33-1 reply was still sweeping, so the reply that ends the sweep
    /// plays one last scroll step.
    /// </summary>
    private bool isLastSweep;		//扫荡中断
    /// <summary>
    /// When true, the next non-sweeping 33-1 reply builds markers one layer below, animates up to
    /// the current layer, and then clears this flag.
    /// </summary>
    public bool isBattleReturn = false;

    public M_TrialTower()
    {
    }

    /// <summary>
    /// Order matters: the listeners are registered before 33-1 goes out, so its reply has a handler
    /// when it arrives.
    /// </summary>
    public void init()
    {
        addPhpListener();
        sendPHP33_1();
        addClickEvent();
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    void initData(EventData e)
    {
        // Every counter arrives as a string under content.usertower and is parsed with int.Parse.
        SimpleJSON.JSONNode node = e.Data as SimpleJSON.JSONNode;
        currentLayer = int.Parse((string)node["content"]["usertower"]["tower_id"]);
        maxLayer = int.Parse((string)node["content"]["usertower"]["max_tower_id"]);
        FreeReset = int.Parse((string)node["content"]["usertower"]["remainfreeresets"]);
        moneyRest = int.Parse((string)node["content"]["usertower"]["remainbuyresets"]);
        challengeTimes = int.Parse((string)node["content"]["usertower"]["stars"]);
        buyChallengeTimes = int.Parse((string)node["content"]["usertower"]["buystars"]);
        sweepCoolTime = int.Parse((string)node["content"]["usertower"]["sweepremainseconds"]);
        int sweepsTate= int.Parse((string)node["content"]["usertower"]["sweeptime"]);
        // A sweeptime of zero means no sweep is running; any other value marks one in progress.
        if (int.Parse((string)node["content"]["usertower"]["sweeptime"]) == 0)
        {
            isSweep = false;
        }
        else
        {
            isSweep = true;
        }
        // Only tags 1, 4 and 5 touch the layer markers; every other tag goes straight to the
        // shared refresh below.
        switch (tag)
        {
            case 1: 
                // While sweeping, the first reply builds markers (isNeedInit still true) and each
                // later poll advances them one step.
                if (isSweep)
                {
                    if (isNeedInit)
                    {
                        initPoint(currentLayer);
                    }
                    else
                    {
                        StartCoroutine(battleMove());
                    }
                    
                    isLastSweep = true;
                }
                else if (isLastSweep)
                {
                    // The sweep has just ended, so one final move brings the markers to the layer
                    // that was reached.
                    StartCoroutine(battleMove());
                    isLastSweep = false;
                }
                else if (isBattleReturn)
                {
                    // Example: with currentLayer 8 this builds markers 7, 8 and 9; battleMove then
                    // drops 7 and adds 10, leaving 8, 9 and 10.
                    initPoint(currentLayer-1);
                    StartCoroutine(battleMove());
                    isBattleReturn = false;
                }
                else
                {
                    // Plain refresh, e.g. the first reply after init when no sweep runs: markers
                    // for currentLayer, currentLayer+1 and currentLayer+2 with no animation.
                    initPoint(currentLayer);
                }
                break;
            case 2: break;
            case 3: break;
            case 4: 
                // Old markers are removed, new ones are drawn for currentLayer, and the background
                // scroll is put back to its start.
                destroyPoint();
                initPoint(currentLayer);
                resetBgPosition();
                break;
            case 5: 
                destroyPoint();
                resetBgPosition();
                initPoint(currentLayer);
                // ismoneyRest tells whether this reset was the paid kind; only then is the purse
                // from the reply applied.
                if (ismoneyRest)
                {
                    _root.RefreshPurse(node["content"]["purse"]);
                    ismoneyRest = false;
                }
                break;
            case 6: break;
            case 9: break;
        }

        #region 刷新挑战次数
        // Only the object whose index equals challengeTimes is shown. For example, challengeTimes
        // 1 shows index 1 and hides 0 and 2, and a value of 3 or more hides all three.
        for (int i = 0; i < 3; i++)
        {
            if (challengeTimes == i)
            {
                Viewer.ChallengeTimes[i].SetActive(true);
            }
            else
            {
                Viewer.ChallengeTimes[i].SetActive(false);
            }
        }
        #endregion
        
        #region 刷新扫荡请求
        if (isSweep)
        {
            // Both repeats are cancelled before being restarted, so repeated replies do not stack
            // extra TimerCount or sendSweepRequest calls.
            CancelInvoke("TimerCount");
            refreshCoolTime();
            Viewer.CancelSweepBtn.gameObject.SetActive(true);
            Viewer.SweepBtn.gameObject.SetActive(false);
            CancelInvoke("sendSweepRequest");
            // Each poll re-requests 33-1, whose reply comes back through Php_33_1 into this
            // method.
            InvokeRepeating("sendSweepRequest", 30f, 30f);   //30秒一次
            Viewer.SweepCoolTime.gameObject.SetActive(true);
        }
        else
        {
            Viewer.SweepCoolTime.gameObject.SetActive(false);
            Viewer.CancelSweepBtn.gameObject.SetActive(false);
            Viewer.SweepBtn.gameObject.SetActive(true);
        }
        #endregion
        #region 刷新重置和一键通关
        // For example, maxLayer 30 and currentLayer 12 give 18, the same figure the finish dialog
        // puts in place of $X$.
        FinishCoast = maxLayer - currentLayer;
        Viewer.FreeReset.text = _root.getLanguageByCode(10499) + FreeReset;
        Viewer.FinishCost.text = FinishCoast + "";
        #endregion
        #region 刷新神秘层信息
        mysteryData = node["content"]["usertower"]["mysterydata"] as SimpleJSON.JSONArray;
        // An empty array hides the mystery entry; otherwise its label shows how many entries there
        // are.
        if (mysteryData.Count <= 0)
        {
            Viewer.MysteryLayer.SetActive(false);
        }
        else
        {
            Viewer.MysteryLayer.SetActive(true);
            Viewer.MysteryLayerCount.text = mysteryData.Count + "";
        }
        #endregion

        // loadTower runs last, so the layer labels use the currentLayer just parsed.
        refreshUserInfo();
        loadTower();
    }
    /// <summary>
    /// 接收php数据
    /// </summary>
    void addPhpListener()
    {
        // Each event name matches a handler method of the same name in this class; the _error
        // names map to the empty error handlers.
        EventCenter.instance().asyn_add(this, "Php_33_1");
        EventCenter.instance().asyn_add(this, "Php_33_3");
        EventCenter.instance().asyn_add(this, "Php_33_4");
        EventCenter.instance().asyn_add(this, "Php_33_5");
        EventCenter.instance().asyn_add(this, "Php_33_6");
        EventCenter.instance().asyn_add(this, "Php_33_7");
        EventCenter.instance().asyn_add(this, "Php_33_9");
        //取消扫荡
        EventCenter.instance().asyn_add(this, "Php_33_11");
        EventCenter.instance().asyn_add(this, "Php_33_12");
        EventCenter.instance().asyn_add(this, "Php_33_1_error");
        EventCenter.instance().asyn_add(this, "Php_33_3_error");
        EventCenter.instance().asyn_add(this, "Php_33_4_error");
        EventCenter.instance().asyn_add(this, "Php_33_5_error");
        EventCenter.instance().asyn_add(this, "Php_33_6_error");
        EventCenter.instance().asyn_add(this, "Php_33_7_error");
        EventCenter.instance().asyn_add(this, "Php_33_9_error");
        //取消扫荡
        EventCenter.instance().asyn_add(this, "Php_33_11_error");
    }
    /// <summary>
    /// Removes the same names that addPhpListener registers; keep the two lists in step.
    /// </summary>
    public void Destroy()
    {
        EventCenter.instance().remove(this, "Php_33_1");
        EventCenter.instance().remove(this, "Php_33_3");
        EventCenter.instance().remove(this, "Php_33_4");
        EventCenter.instance().remove(this, "Php_33_5");
        EventCenter.instance().remove(this, "Php_33_6");
        EventCenter.instance().remove(this, "Php_33_7");
        EventCenter.instance().remove(this, "Php_33_9");
        EventCenter.instance().remove(this, "Php_33_11");
        EventCenter.instance().remove(this, "Php_33_12");
        EventCenter.instance().remove(this, "Php_33_1_error");
        EventCenter.instance().remove(this, "Php_33_3_error");
        EventCenter.instance().remove(this, "Php_33_4_error");
        EventCenter.instance().remove(this, "Php_33_5_error");
        EventCenter.instance().remove(this, "Php_33_6_error");
        EventCenter.instance().remove(this, "Php_33_7_error");
        EventCenter.instance().remove(this, "Php_33_9_error");
        EventCenter.instance().remove(this, "Php_33_11_error");
    }
    /// <summary>
    /// 绑定按钮事件
    /// </summary>
    public void addClickEvent()
    {
        //打开奖励界面
        Viewer.TowerRewardBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "towerReward")));
        //关闭通天塔奖励界面
        Viewer.TowerRewardCloseBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "closeTowerReward")));
        //打开试炼层奖励界面
        Viewer.RewardBoxBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "rewardBox")));
        //确认按钮
		Viewer.GetRewardConfirmBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "get_reward_confirm")));
        //关闭按钮
		Viewer.GetRwardCloseBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "get_reward_close")));
        //挑战
        Viewer.ChallengeBtn.onClick.Add(new EventDelegate(this, "challenge", new EventData(this, null)));
        // Both challenge buttons call challenge directly rather than going through on_click.
        Viewer.ChallengeBtn2.onClick.Add(new EventDelegate(this, "challenge", new EventData(this, null)));
        //一键通过
        Viewer.FinishBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "finishImedially")));
        //重置
        Viewer.ResetBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "reset")));
        //打开神秘层
        Viewer.MysteryLayerBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "clickMysteryLayer")));
        //关闭神秘层
        Viewer.MysteryLayerCloseBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "closeMysteryLayer")));
        //打开排行榜
        Viewer.RankingBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "openRanking")));
        //购买神秘层
        Viewer.BuyMysteryBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "buyMystery")));
        //扫荡
        Viewer.SweepBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "sweep")));
        //取消扫荡
        Viewer.CancelSweepBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "cancel_sweep")));
        //直接扫荡
		Viewer.SweepConfirmBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "sweepConfirm")));
        //关闭直接扫荡
		Viewer.SweepCancelBten.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "sweepCancel")));
		// The close button does the same as the cancel button: it only hides the sweep panel.
		Viewer.SweepCloseBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "sweepCancel")));
        
    }
    //排行榜窗口关闭
    void on_rank_close()
    {
        // Restores the battle state on the first marker, which openRanking hid.
        showBattleFlag();
    }
    void on_click(EventData e)
    {
        // e.Name is the string given when the button was wired, and it selects the action.
        switch (e.Name)
        {
            case "towerReward": 
                Viewer.TowerReward.SetActive(true);
                // Opening only sends 33-12; the reward rows are built when Php_33_12 answers.
                loadReward();
                break;
            case "closeTowerReward":
                Viewer.TowerReward.SetActive(false);
                destroyRewardItem();
                break;
            case "finishImedially":
                tips = showTipPanel();
                string finishString = _root.getLanguageByCode(10500).Replace("$X$",(maxLayer - currentLayer)+"" );
                tips.init(_root.getLanguageByCode(10059), finishString);
                // Confirm sends 33-4 through on_tipConfirm_click, while cancel and close only
                // dismiss the panel.
                tips.ConfirmBtn.onClick.Add(new EventDelegate(this, "on_tipConfirm_click", new EventData(this, "finish")));
                tips.CancelBtn.onClick.Add(new EventDelegate(this, "on_tipCancel_click", new EventData(this, "cancel")));
                tips.CloseBtn.onClick.Add(new EventDelegate(this, "on_tipCancel_click", new EventData(this, "cancel")));
                break;
            case "clickMysteryLayer":
                Viewer.MysteryLayerPanel.gameObject.SetActive(true);
                // Items are created on every open; the close case or Php_33_7 destroys them and
                // clears the list.
                for (int i = 0; i < mysteryData.Count; i++)
                {
                    Transform item = Instantiate(Viewer.MysteryLayerItem) as Transform;
                    item.parent = Viewer.MysteryLayerGrid.transform;
                    item.localScale = Vector3.one;
                    // The grid is repositioned after each item is added.
                    Viewer.MysteryLayerGrid.Reposition();

                    TrialMysteryItem controller = item.GetComponent<TrialMysteryItem>();
                    controller.root = _root;
                    // Fields are taken by array position and parsed from strings.
                    int layer_id = int.Parse((string)mysteryData[i][0]);
                    int id = int.Parse((string)mysteryData[i][4]);
                    int currentSchedule = int.Parse((string)mysteryData[i][3]);
                    controller.init();
                    controller.setInfo(layer_id,id,currentSchedule,i);
                    trialMysteryItemList.Add(controller);
                }
                break;
            case "closeMysteryLayer":
                Viewer.MysteryLayerPanel.gameObject.SetActive(false);
                for (int i = 0; i < trialMysteryItemList.Count; i++)
                {
                    TrialMysteryItem controller = trialMysteryItemList[i] as TrialMysteryItem;
                    controller.destroy();
                }
                trialMysteryItemList.Clear();
                break;
            case "reset":
                tips = showTipPanel();
                string resetString;
                // The paid price appears only when no free reset is left and a paid one is; e.g.
                // moneyRest 2 shows 200 * 2 = 400. In every other case, including both counts at
                // zero, the free-reset text is used.
                if (FreeReset == 0 && moneyRest != 0)
                {
                    resetString = _root.getLanguageByCode(10501) +
                        (200 * moneyRest) + _root.getLanguageByCode(10015);
                    // Marks the reset as paid before the user confirms; initData reads it when the
                    // 33-5 reply arrives.
                    ismoneyRest = true;
                }
                else
                {
                    resetString = _root.getLanguageByCode(10502);
                }
                tips.init(_root.getLanguageByCode(10059), resetString);
                tips.ConfirmBtn.onClick.Add(new EventDelegate(this, "on_tipConfirm_click", new EventData(this, "reset")));
                tips.CancelBtn.onClick.Add(new EventDelegate(this, "on_tipCancel_click", new EventData(this, "cancel")));
                tips.CloseBtn.onClick.Add(new EventDelegate(this, "on_tipCancel_click", new EventData(this, "cancel")));
                break;
            case "openRanking":
                C_RankingWindow Controller = new C_RankingWindow();
                // The ranking window is registered under its name and opened at type 5; its
                // OnClose callback brings back the battle flag hidden just below.
                _root.MVCManagerInc.add_control("C_RankingWindow", Controller);
                Controller.Modeler.setView(true);
                Controller.Modeler.setRankingType(5);
                Controller.Modeler.OnClose = on_rank_close;
                // Needs PointList to hold at least one marker.
                hideBattleFlag();
                break;
            case "buyMystery":
                tips = showTipPanel();
                SimpleJSON.JSONNode node = _root.UserInfo;
                // The VIP level from the cached user info selects the sg_vip row.
                int vip = int.Parse((string)node["vip"]);
                string vipsql = "SELECT * FROM sg_vip WHERE id=" + vip;
                SQLiteQuery vipquery = new SQLiteQuery(_root.ConnDBInc.DB, vipsql);
                int i1 = 0;
                int vipArena =0;
                // If several rows match, the last row's towerbuymysteries value is shown; with no
                // row the value stays 0.
                while (vipquery.Step())
                {
                    vipArena = vipquery.GetInteger("towerbuymysteries");
                    i1++;
                }
                vipquery.Release();
                string buyString = _root.getLanguageByCode(10503) +"\n"+
                    _root.getLanguageByCode(10504) + vip + 
                    _root.getLanguageByCode(10505) + vipArena + _root.getLanguageByCode(10255);
                tips.init(_root.getLanguageByCode(10059), buyString);
                tips.ConfirmBtn.onClick.Add(new EventDelegate(this, "on_tipConfirm_click", new EventData(this, "buyMystery")));
                tips.CancelBtn.onClick.Add(new EventDelegate(this, "on_tipCancel_click", new EventData(this, "cancel")));
                tips.CloseBtn.onClick.Add(new EventDelegate(this, "on_tipCancel_click", new EventData(this, "cancel")));
                break;
            case "sweep":
                Viewer.SweepPanel.SetActive(true);
                // The panel shows maxLayer, the same value the 33-3 request sends as max_tower_id.
                Viewer.SweepMaxLayer.text = maxLayer + "";
                break;
            case "sweepConfirm":
                SimpleJSON.JSONNode jsonNode = new SimpleJSON.JSONClass();
                jsonNode["code"] = "33-3";
                jsonNode["data"] = new SimpleJSON.JSONClass();
                jsonNode["data"]["max_tower_id"] = maxLayer + "";
                // The reply comes back as Php_33_3 with tag 3, which only refreshes counters,
                // sweep state and labels.
                _root.NetProxyInc.send_to_socket_php(jsonNode, true);
                Viewer.SweepPanel.SetActive(false);
                break;
            case "sweepCancel":
                Viewer.SweepPanel.SetActive(false);
                break;
            case "rewardBox":
                Viewer.GetRwardPanel.SetActive(true);
                // Reward icons are rebuilt only on layers that are a multiple of 5, such as 10 or
                // 15; on other layers the panel opens with whatever it already holds.
                if (currentLayer % 5 == 0)
                {
                    destroyGetReward();
                    string so = "SELECT  * FROM sg_tower WHERE id=" + currentLayer;
                    SQLiteQuery originalItem = new SQLiteQuery(_root.ConnDBInc.DB, so);
                    int i = 0;
                    string originalIcon = string.Empty;
                    // With no matching row the string stays empty, and Split then returns one
                    // empty element, so one icon is built with an empty reward string.
                    while (originalItem.Step())
                    {
                        originalIcon = originalItem.GetString("drop_item_ids");
                        i++;
                    }
                    originalItem.Release();
                    string[] iconArray = originalIcon.Split(',');
                    for (int j = 0; j < iconArray.Length; j++)
                    {
                        Transform item = Instantiate(Viewer.GetRewardItem) as Transform;
                        item.transform.parent = Viewer.GetRwardPanel.transform.Find("Panel");
                        // Icons sit 110 units apart starting at x = -180; the third icon (j = 2)
                        // lands at x = 40.
                        item.localPosition = new Vector3(-180 + j * 110, 15, 0);
                        item.localScale = Vector3.one;
                        C_CommonIcon c_commonIcon = new C_CommonIcon();
                        c_commonIcon.Build(item.gameObject, this.transform);
                        c_commonIcon.Modeler.setRewardInfo(iconArray[j]);
                    }
                }
                break;
            case "get_reward_confirm":
                Viewer.GetRwardPanel.SetActive(false);
                break;
            case "get_reward_close":
                Viewer.GetRwardPanel.SetActive(false);
                break;
            case "cancel_sweep":
                SimpleJSON.JSONNode sweepNode = new SimpleJSON.JSONClass();
                sweepNode["code"] = "33-11";
                // The reply to this cancel request arrives as Php_33_11.
                sweepNode["data"] = string.Empty;
                _root.NetProxyInc.send_to_socket_php(sweepNode, true);
                break;
        }
    }
    //挑战
    void challenge()
    {
        // Out of attempts, so the player is offered more at 10 * (buyChallengeTimes + 1); e.g.
        // after 2 earlier purchases the price is 30.
        if (challengeTimes <= 0)
        {
            tips = showTipPanel();
            string challengeString = _root.getLanguageByCode(10506) + 
                (10 * (buyChallengeTimes+1)) + _root.getLanguageByCode(10507);
            tips.init(_root.getLanguageByCode(10059), challengeString);
            tips.ConfirmBtn.onClick.Add(new EventDelegate(this, "on_tipConfirm_click", new EventData(this, "buyChallenge")));
            tips.CancelBtn.onClick.Add(new EventDelegate(this, "on_tipCancel_click", new EventData(this, "cancel")));
            tips.CloseBtn.onClick.Add(new EventDelegate(this, "on_tipCancel_click", new EventData(this, "cancel")));
        }
        else
        {
            // The battle request goes to C_BattleProxy through MVCManager rather than the PHP
            // socket, carrying round 1 and iconLayerName; checkNextNode is then announced on
            // EventCenter.
            SimpleJSON.JSONNode battleNode = new SimpleJSON.JSONClass();
            battleNode["code"] = "33-2";
            battleNode["round"].AsInt = 1;
            battleNode["name"] = iconLayerName;
            _root.MVCManagerInc.send("C_BattleProxy", "get_data", battleNode);
            EventCenter.instance().asyn_send(this, "checkNextNode", null);
        }
    }
    void on_tipConfirm_click(EventData e)
    {
        // Each case sends the request picked by the name given when the dialog was wired; replies
        // return through the matching Php_33_N handler.
        switch (e.Name)
        {
            case "finish": 
                SimpleJSON.JSONNode jsonNode = new SimpleJSON.JSONClass();
                jsonNode["code"] = "33-4";
                jsonNode["data"] = new SimpleJSON.JSONClass();
                // This assignment replaces the object set just above, so "data" goes out as an
                // empty string like the other requests.
                jsonNode["data"] = string.Empty;
                _root.NetProxyInc.send_to_socket_php(jsonNode, true);
                break;
            case "reset":
                SimpleJSON.JSONNode resetNode = new SimpleJSON.JSONClass();
                resetNode["code"] = "33-5";
                resetNode["data"] = string.Empty;
                _root.NetProxyInc.send_to_socket_php(resetNode, true);
                break;
            case "buyMystery":
                SimpleJSON.JSONNode buyMysteryNode = new SimpleJSON.JSONClass();
                buyMysteryNode["code"] = "33-6";
                buyMysteryNode["data"] = string.Empty;
                _root.NetProxyInc.send_to_socket_php(buyMysteryNode, true);
                break;
            case "buyChallenge":
                SimpleJSON.JSONNode buyChanllegeNode = new SimpleJSON.JSONClass();
                buyChanllegeNode["code"] = "33-9";
                buyChanllegeNode["data"] = string.Empty;
                _root.NetProxyInc.send_to_socket_php(buyChanllegeNode, true);
                break;
        }
    }
    void on_tipCancel_click(EventData e)
    {
        // Closes the panel in tips, which holds only the most recently shown one.
        tips.on_Close_Click(e);
        tips = null;
    }
    /// <summary>
    /// 发送PHP   请求
    /// </summary>
    #region 发送PHP
    void sendPHP33_1()
    {
        // Asks for the full tower state; the reply is handled by Php_33_1 with tag 1.
        SimpleJSON.JSONNode jsonNode = new SimpleJSON.JSONClass();
        jsonNode["code"] = "33-1";
        jsonNode["data"] = string.Empty;
        _root.NetProxyInc.send_to_socket_php(jsonNode, true);
    }
    void sendSweepRequest()
    {
        // Polling goes on only while the last reply reported a sweep.
        if (isSweep)
        {
            sendPHP33_1();
        }
        else
        {
            // CancelInvoke with no arguments stops every pending Invoke on this component, which
            // includes both this poll and TimerCount.
            CancelInvoke();
        }
    }
    void destroyGetReward()
    {
        if (getRewardItem != null)
        {
            for (int i = 0; i < getRewardItem.Count; i++)
            {
                TrialRewardItemChild trial = getRewardItem[i] as TrialRewardItemChild;
                trial.Destroy();
            }
        }
        getRewardItem.Clear();
    }
    /// <summary>
    /// Handles the reply to 33-1, whether it came from init or from the sweep poll.
    /// </summary>
    void Php_33_1(EventData e)
    {
        tag = 1;
        initData(e);
    }
    public void Php_33_3(EventData e)
    {
        tag = 3;
        initData(e);
    }
    public void Php_33_4(EventData e)
    {
        tag = 4;
        initData(e);
    }
    public void Php_33_5(EventData e)
    {
        tag = 5;
        // The reset and buy-mystery replies show a system tip before refreshing.
        SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10508));
        initData(e);
    }
    public void Php_33_6(EventData e)
    {
        tag = 6;
        SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10509));
        initData(e);
    }
    public void Php_33_7(EventData e)
    {
        tag = 7;
        initData(e);
        // After the refresh, the mystery panel is closed and its items destroyed, as in the
        // closeMysteryLayer click.
        Viewer.MysteryLayerPanel.gameObject.SetActive(false);
        for (int i = 0; i < trialMysteryItemList.Count; i++)
        {
            TrialMysteryItem controller = trialMysteryItemList[i] as TrialMysteryItem;
            controller.destroy();
        }
        trialMysteryItemList.Clear();
    }
    public void Php_33_9(EventData e)
    {
        tag = 9;
        initData(e);
    }
    public void Php_33_11(EventData e)
    {
        // tag is not set here, so initData repeats the branch used for the previous reply.
        SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10510));
        initData(e);
    }
    #endregion

    #region php报错
    public void Php_33_1_error(EventData e) 
    {
    
    }
    public void Php_33_2_error(EventData e) 
    {
    
    }
    public void Php_33_3_error(EventData e)
    {
    }
    public void Php_33_4_error(EventData e)
    {
    }
    public void Php_33_5_error(EventData e)
    {
    }
    public void Php_33_6_error(EventData e)
    {
    }
    public void Php_33_7_error(EventData e)
    {
    }
    public void Php_33_8_error(EventData e)
    {
    }
    public void Php_33_9_error(EventData e)
    {
    }
    #endregion

    #region 读取数据库中的层的信息
    void loadTower()
    {
        // Looks up the row for currentLayer; if no row matches, the labels keep their previous
        // values.
        string sql = "SELECT * FROM sg_tower WHERE id=" + currentLayer;
        SQLiteQuery query = new SQLiteQuery(_root.ConnDBInc.DB, sql);
        int i = 0;
        while (query.Step())
        {
            string condition = query.GetString("passcondition");
            int copper = query.GetInteger("copper");
            int heroSoul = query.GetInteger("herosoul");
            string iconReward = query.GetString("drop_item_ids");
            iconLayerName = query.GetString("name");
            int isReward = query.GetInteger("box");
            string iconName = query.GetString("icon");
            // The same layer label is written to both CurrentLayer and RewardBoxLayer.
            Viewer.CurrentLayer.text = _root.getLanguageByCode(10264) + currentLayer + _root.getLanguageByCode(10431);
            Viewer.Copper.text = copper + "";
            Viewer.HeroSoul.text = heroSoul + "";
            Viewer.RewardBoxLayer.text = _root.getLanguageByCode(10264) + currentLayer + _root.getLanguageByCode(10431);
            Viewer.IconLayer.text = iconLayerName;
            Viewer.Condition.text = getCondition(condition);
            // box == 1 marks a reward layer, which shows the reward box and the "a006a"
            // background; otherwise the box is hidden and "a005" is used.
            if (isReward == 1)
            {
                Viewer.RewardBox.SetActive(true);
                Viewer.IconBg2.spriteName = "a006a";
                Viewer.IconBg2.gameObject.SetActive(true);
                Viewer.IconBg1.gameObject.SetActive(false);
            }
            else
            {
                Viewer.RewardBox.SetActive(false);
                Viewer.IconBg1.spriteName = "a005";
                Viewer.IconBg2.gameObject.SetActive(false);
                Viewer.IconBg1.gameObject.SetActive(true);
            }
            Viewer.Icon.spriteName = iconName;

            i++;
        }
        query.Release();
    }
    #endregion

    void setNextLayerInfo()
    {
        // The same lookup for the layer above, filling the Next* labels; it also overwrites
        // iconLayerName with that layer's name.
        string sql = "SELECT * FROM sg_tower WHERE id=" + (currentLayer + 1);
        SQLiteQuery query = new SQLiteQuery(_root.ConnDBInc.DB, sql);
        while (query.Step())
        {
            iconLayerName = query.GetString("name");
            int isReward = query.GetInteger("box");
            string iconName = query.GetString("icon");
            Viewer.NextIconLayer.text = iconLayerName;
            Viewer.NextIcon.spriteName = iconName;
            if (isReward == 1)
            {
                Viewer.NextIconBg2.spriteName = "a006a";
                Viewer.NextIconBg2.gameObject.SetActive(true);
                Viewer.NextIconBg1.gameObject.SetActive(false);
            }
            else
            {
                Viewer.NextIconBg1.spriteName = "a005";
                Viewer.NextIconBg2.gameObject.SetActive(false);
                Viewer.NextIconBg1.gameObject.SetActive(true);
            }
        }
        query.Release();
    }

    void loadReward()
    {
        sendPHP33_12();
    }

    /// <summary>
    /// 刷新用户信息
    /// </summary>
    void refreshUserInfo()
    {
        // Reads from the cached _root.UserInfo, which replaces the new object on the line before;
        // slot 0 gets strength, slot 1 copper and slot 2 gold.
        SimpleJSON.JSONNode node = new SimpleJSON.JSONClass();
        node = _root.UserInfo;
        string karma = (string)node["strength"];
        string gold = (string)node["gold"];
        string copper = (string)node["copper"];
        Viewer.UserInfo[0].text = karma;
        Viewer.UserInfo[1].text = copper;
        Viewer.UserInfo[2].text = gold;
    }

    #region 层挑战条件
    string getCondition(string _condition)
    {
        string condition = string.Empty;
        // An empty condition gives the default text in the [00ff00] colour tag.
        if (_condition == string.Empty)
        {
            condition = "[00ff00]" + _root.getLanguageByCode(10511);
            return condition;
        }
        // Non-empty values have the form "type|value"; a value without '|' makes the [1] index
        // throw.
        string firstType = _condition.Split('|')[0];
        string secondVal = _condition.Split('|')[1];
        switch (firstType)
        {
            case "1":
                condition = "[00ff00]" + _root.getLanguageByCode(10512) + secondVal + 
                    _root.getLanguageByCode(10513);
                break;
            case "2":
                // The value is integer-divided by 100, so "2|5000" shows 50% and "2|2550" shows
                // 25%.
                condition = "[00ff00]" + _root.getLanguageByCode(10514) + int.Parse(secondVal) / 100 + "%";
                break;
            case "4":
                condition = "[00ff00]" + _root.getLanguageByCode(10515) + secondVal;
                break;
        }
        // Types other than 1, 2 and 4 return an empty string.
        return condition;
    }
    #endregion

    /// <summary>
    /// 销毁通天塔奖励
    /// </summary>
    void destroyRewardItem()
    {
        for (int i = 0; i < controlerList.Count; i++)
        {
            C_TrialRewardItem controller = controlerList[i] as C_TrialRewardItem;
            controller.Destroy();
        }
        controlerList.Clear();
    }
    TipPanel showTipPanel()
    {
        // Each call makes a new panel under the NGUI root, at the origin with unit scale; callers
        // store it in tips and wire its buttons.
        Transform tipPanel = Instantiate(Viewer.TipPanel) as Transform;
        tipPanel.parent = SceneConfig.instance().NGUIRoot;
        tipPanel.localScale = new Vector3(1, 1, 1);
        tipPanel.localPosition = new Vector3(0, 0, 0);
        TipPanel controller = tipPanel.GetComponent<TipPanel>();
        return controller;
    }
    /// <summary>
    /// 刷新冷却时间
    /// </summary>
    void refreshCoolTime()
    {
        // Zero clears the label; any other value starts TimerCount at once, repeating every
        // second.
        if (sweepCoolTime == 0)
        {
            Viewer.SweepCoolTime.text = string.Empty;
        }
        else
        {
            InvokeRepeating("TimerCount", 0, 1f);
        }
    }
    void TimerCount()
    {
        // For example, starting from 3 it shows 3, 2 and 1, then on the fourth tick clears the
        // label and stops itself.
        if (sweepCoolTime <= 0)
        {
            Viewer.SweepCoolTime.text = string.Empty;
            CancelInvoke("TimerCount");
        }
        else
        {
            Viewer.SweepCoolTime.text = StringUtil.getFormatTime(sweepCoolTime);
            sweepCoolTime--;
        }
    }

    void initPoint(int layer)
    {
        // Builds three markers at fixed spots: layer at (-96,48) with the battle state, layer+1 at
        // (68,300) and layer+2 at (-96,536), added to PointList lowest first.
        Transform oneInstance = Instantiate(Viewer.PointPrefab) as Transform;
        oneInstance.parent = Viewer.ScrollBg;
        oneInstance.localScale = Vector3.one;
        oneInstance.localPosition = new Vector3(-96,48,0);
        TrialTowerPoint towerPointOne = oneInstance.GetComponent<TrialTowerPoint>();
        towerPointOne.setInfo(layer);
        towerPointOne.setBattleState();
        PointList.Add(oneInstance);

        Transform towoInstance = Instantiate(Viewer.PointPrefab) as Transform;
        towoInstance.parent = Viewer.ScrollBg;
        towoInstance.localScale = Vector3.one;
        towoInstance.localPosition = new Vector3(68, 300, 0);
        TrialTowerPoint towerPointTwo = towoInstance.GetComponent<TrialTowerPoint>();
        towerPointTwo.setInfo(1 + layer);
        PointList.Add(towoInstance);

        Transform threeInstance = Instantiate(Viewer.PointPrefab) as Transform;
        threeInstance.parent = Viewer.ScrollBg;
        threeInstance.localScale = Vector3.one;
        threeInstance.localPosition = new Vector3(-96, 536, 0);
        TrialTowerPoint towerPointThree = threeInstance.GetComponent<TrialTowerPoint>();
        towerPointThree.setInfo(2 + layer);
        PointList.Add(threeInstance);
        // From now on, sweep replies animate the markers instead of rebuilding them.
        isNeedInit = false;
    }

    void InstantiatePoint(int layer,Vector3 vector3)
    {
        // Adds one marker without the battle state at the given position, appended at the top end
        // of PointList.
        Transform oneInstance = Instantiate(Viewer.PointPrefab) as Transform;
        oneInstance.parent = Viewer.ScrollBg;
        oneInstance.localScale = Vector3.one;
        oneInstance.localPosition = vector3;
        TrialTowerPoint towerPointOne = oneInstance.GetComponent<TrialTowerPoint>();
        towerPointOne.setInfo(layer);
        PointList.Add(oneInstance);
    }

    IEnumerator battleMove()
    {
        yield return new WaitForSeconds(0.2f);
        Vector3 ScrPosition = Viewer.ScrollBg.localPosition;
        // Odd layers scroll the background down 250 units and even layers 236, over 0.5 s; e.g.
        // currentLayer 7 moves it by 250.
        if (currentLayer % 2 == 1)
        {
            TweenPosition.Begin(Viewer.ScrollBg.gameObject, 0.5f, new Vector3(0, ScrPosition.y - 250, 0));
        }
        else
        {
            TweenPosition.Begin(Viewer.ScrollBg.gameObject, 0.5f, new Vector3(0, ScrPosition.y - 236, 0));
        }
        // The 0.7 s wait outlasts the 0.5 s tween, so the marker changes happen after the scroll
        // stops.
        yield return new WaitForSeconds(0.7f);
        // The lowest marker is removed, the next one takes the battle state, and a new marker for
        // currentLayer + 2 is placed 486 units above that one.
        Destroy(PointList[0].gameObject);
        PointList.RemoveAt(0);
        PointList[0].GetComponent<TrialTowerPoint>().setBattleState();
        Vector3 newPointPosition = new Vector3(0, 486, 0) + PointList[0].localPosition;
        InstantiatePoint(currentLayer+2, newPointPosition);
        // Recycles the two background sprites: any sprite that has scrolled down to or below
        // DestroySprite is moved to InstantiateSprte's position.
        for (int i = 0; i < 2; i++)
        {

            Vector3 vectorBg = Viewer.ScrollSprites[i].position;
            Vector3 vectorDe = Viewer.DestroySprite.position;
            if (vectorBg.y <= vectorDe.y)
            {
                Viewer.ScrollSprites[i].position = Viewer.InstantiateSprte.position;
            }
        }
    }

    void resetBgPosition()
    {
        // Puts the scroll back to zero and the two background sprites at their starting heights,
        // 204 and 2129.
        Viewer.ScrollBg.localPosition = Vector3.zero;
        Viewer.ScrollSprites[0].localPosition = new Vector3(0,204,0);
        Viewer.ScrollSprites[1].localPosition = new Vector3(0,2129,0);
    }

    void destroyPoint()
    {
        for (int i = 0; i < PointList.Count; i++)
        {
            // Destroys every marker's GameObject before the list is emptied, so a following
            // initPoint starts from an empty PointList.
            Destroy(PointList[i].gameObject);
        }
        PointList.Clear();
    }

    void hideBattleFlag()
    {
        // Requires a marker at index 0.
        PointList[0].GetComponent<TrialTowerPoint>().hideBattleState();
    }

    void showBattleFlag()
    {
        PointList[0].GetComponent<TrialTowerPoint>().setBattleState();
    }

    void sendPHP33_12()
    {
        SimpleJSON.JSONNode jsonNode = new SimpleJSON.JSONClass();
        jsonNode["code"] = "33-12";
        jsonNode["data"] = string.Empty;
        _root.NetProxyInc.send_to_socket_php(jsonNode, true);
    }

    void Php_33_12(EventData e)
    {
        // Each towerinfolist entry becomes a reward row built from its id and drop_item_ids; the
        // controllers go into controlerList for destroyRewardItem.
        SimpleJSON.JSONNode resultNode = e.Data as SimpleJSON.JSONNode;
        SimpleJSON.JSONArray infos = resultNode["content"]["towerinfolist"] as SimpleJSON.JSONArray;
        for (int i = 0; i < infos.Count; i++)
        {
            Transform item = Instantiate(Viewer.TowerRewardItem) as Transform;
            item.parent = Viewer.TowerRewardGrid.transform;
            item.localScale = Vector3.one;
            C_TrialRewardItem controller = new C_TrialRewardItem();
            controller.Build(item.gameObject, this.transform);
            controller.Modeler.init(infos[i]["id"].AsInt, (string)infos[i]["drop_item_ids"]);
            controlerList.Add(controller);
            // The grid and scroll view are re-laid out after each added row.
            Viewer.TowerRewardGrid.Reposition();
            Viewer.TowerRewardScrollView.ResetPosition();
        }
    }
}
