/*
 * Drives the camp battle screen. init binds the view's buttons and five server events, then sends
 * 41-1; its reply, Php_41_1, stores the content, camp and fight log nodes and fills every panel.
 * Each Socket_41_1 push compares the new camp totals with the stored ones, pulses the labels that
 * changed, replaces the stored nodes and sends 41-4, whose reply redraws the personal panel and
 * the fight log. A one-second repeating invoke counts remainTime down and returns to the activity
 * screen at zero. The close button asks for confirmation before sending 41-3.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class M_CampBattle : ModelBase {
    public V_CampBattle Viewer;
    public C_CampBattle Controler;

    /// <summary>
    /// Whole 41-1 content node; Socket_41_1 swaps only its campinfo child, and the joiner and
    /// reward handlers read their lists from it.
    /// </summary>
    private JSONNode m_ContentData;
    /// <summary>
    /// Holds the all and private fight log arrays; Socket_41_1 replaces it whole and Php_41_4 swaps
    /// in only the private one.
    /// </summary>
    private JSONNode m_FightInfo;
    /// <summary>
    /// Camp totals from the last update, kept so Socket_41_1 can tell which score labels changed.
    /// </summary>
    private JSONNode m_campData;

    /// <summary>
    /// Written and read only inside Php_41_2.
    /// </summary>
    private int requestCode_Php_41_2;
    /// <summary>
    /// Seconds left in the activity; activityFinishRemainTime lowers it by one on each tick.
    /// </summary>
    private long remainTime;
    
    /// <summary>
    /// Selected fight log tab; splitFightInfoAndShow takes its colors from this, and Php_41_4
    /// redraws on this tab.
    /// </summary>
    private BtnStateType currentFightInfo = BtnStateType.AllState_Pressed;
    /// <summary>
    /// Camp of the open joiner list, reused when Socket_41_1 rebuilds that list.
    /// </summary>
    private CampType currentCampType;

    /// <summary>
    /// Hex colors for the personal log, set by setViewInfo_PersonalInfo from campid.
    /// </summary>
    private string userColor;
    private string otherColor;
    
    /// <summary>
    /// True while the joiner list is open, so socket pushes rebuild it with fresh data.
    /// </summary>
    private bool isOpeningJoiner = false;

    /// <summary>
    /// Instantiated joiner rows, destroyed before each rebuild and when the list closes.
    /// </summary>
    private List<GameObject> winRankList = new List<GameObject>();
    /// <summary>
    /// Reward row controllers created when the reward intro opens and destroyed when it closes.
    /// </summary>
    private ArrayList rewardList = new ArrayList();

    /// <summary>
    /// A pulse grows a label to 1.6 times its size over 0.2 s and shrinks it back over another 0.2
    /// s, 0.4 s in all.
    /// </summary>
    private float TweenScale_Duration = 0.2f;
    private float TweenScale_Scale = 1.6f;
    string spriteColor = "00FF5A";
    string rocketColor = "01C3FB";
    /// <summary>
    /// The same colors as the hex strings above, as Unity floats: 0x5A is 90 and 90/255 ≈ 0.353,
    /// while 01, C3 and FB give 1/255, 195/255 and 251/255.
    /// </summary>
    Color sprite_nickNameColor = new Color(0, 1f, 0.3529412f);
    Color rocket_nickNameColor = new Color(0.003921569f, 0.7647059f, 0.9843137f);

    /// <summary>
    /// Fight log tab; each value is the EventData payload of one of the two tab buttons.
    /// </summary>
    enum BtnStateType
    {
        AllState_Pressed = 1,
        PersonalState_Pressed = 2
    }

    /// <summary>
    /// SpriteUnion selects the camp1 node and RocketTeam the camp2 node; a server campid of 1 is
    /// likewise treated as the sprite side.
    /// </summary>
    enum CampType
    {
        SpriteUnion = 1,
        RocketTeam = 2
    }

    /// <summary>
    /// Must run after the controller has set Viewer, since every binding dereferences it. Callbacks
    /// are bound by method name, and the camp and tab buttons carry their enum value in EventData
    /// so one handler can serve both buttons of a pair.
    /// </summary>
    public new void init()
    {
        /* 添加按钮回调 */
        Viewer.Return.onClick.Add(new EventDelegate(this, "on_CloseBtn_click", new EventData(this, null)));
        Viewer.RewardIntroCloseBtn.onClick.Add(new EventDelegate(this, "on_CloseRewardIntroBtn_click", new EventData(this, null)));
        Viewer.JoinerCloseBtn.onClick.Add(new EventDelegate(this, "on_CloseJoinerShow", new EventData(this, null)));
        Viewer.RewardIntroBtn.onClick.Add(new EventDelegate(this, "on_RewardIntroBtn_click", new EventData(this, null)));

        Viewer.AttackAddBtn.onClick.Add(new EventDelegate(this, "on_AttackAddBtn_click", new EventData(this, null)));

        Viewer.SpriteJoinerBtn.onClick.Add(new EventDelegate(this, "on_JoinerBattle_click", new EventData(this, null, CampType.SpriteUnion)));
        Viewer.RocketJoinerBtn.onClick.Add(new EventDelegate(this, "on_JoinerBattle_click", new EventData(this, null, CampType.RocketTeam)));
        Viewer.AllBattleStateBtn.onClick.Add(new EventDelegate(this, "on_AllBattleState_click", new EventData(this, null, BtnStateType.AllState_Pressed)));
        Viewer.PersonalBattleStateBtn.onClick.Add(new EventDelegate(this, "on_PersonalBattleState_click", new EventData(this, null, BtnStateType.PersonalState_Pressed)));
        
        /* 监听回调 */
        EventCenter.instance().asyn_add(this, "Php_41_1");
        // These event names match the handler methods below and must stay in step with the
        // removals in Destroy.
        EventCenter.instance().asyn_add(this, "Php_41_2");
        EventCenter.instance().asyn_add(this, "Php_41_3");
        EventCenter.instance().asyn_add(this, "Socket_41_1");
        EventCenter.instance().asyn_add(this, "Php_41_4");

        /* 页面初始化调用 */
        send_to_Php_41_1();
    }

    /// <summary>
    /// Removes the same five listeners that init added; C_CampBattle.Destroy calls this before its
    /// base teardown.
    /// </summary>
    public void Destroy()
    {
        EventCenter.instance().remove(this, "Php_41_1");
        EventCenter.instance().remove(this, "Php_41_2");
        EventCenter.instance().remove(this, "Php_41_3");
        EventCenter.instance().remove(this, "Socket_41_1");
        EventCenter.instance().remove(this, "Php_41_4");
    }

    ///T返回基本信息面板和玩家个人信息面板
    private void send_to_Php_41_1()
    {
        // Sends code 41-1 with an empty data string; the four senders differ only in the code.
        JSONNode node_send = new JSONClass();
        node_send["code"] = "41-1";
        node_send["data"] = string.Empty;
        _root.NetProxyInc.send_to_socket_php(node_send, true);
    }

    private void send_to_Php_41_2()
    {
        JSONNode node_send = new JSONClass();
        node_send["code"] = "41-2";
        node_send["data"] = string.Empty;
        _root.NetProxyInc.send_to_socket_php(node_send, true);
    }

    ///T离开
    private void send_to_Php_41_3()
    {
        // Called only from the confirm callback of the tip panel opened by the close button.
        JSONNode node_send = new JSONClass();
        node_send["code"] = "41-3";
        node_send["data"] = string.Empty;
        _root.NetProxyInc.send_to_socket_php(node_send, true);
    }

    ///T玩家个人信息面板的刷新
    private void send_to_Php_41_4()
    {
        // Called after every Socket_41_1 push so the personal fields follow each camp update.
        JSONNode node_send = new JSONClass();
        node_send["code"] = "41-4";
        node_send["data"] = string.Empty;
        _root.NetProxyInc.send_to_socket_php(node_send, true);
    }

    /// <summary>
    /// Stores the content node and its campinfo and fightlog children, then fills every panel, with
    /// the fight log on the all tab. Because m_ContentData is set to this same node before
    /// setViewInfo_PersonalInfo runs, its change check compares each field with itself, so nothing
    /// pulses on first load.
    /// </summary>
    public void Php_41_1(EventData e)
    {
        JSONNode node_content = (e.Data as JSONNode)["content"];
        m_ContentData = node_content;

        JSONNode node_campInfo = node_content["campinfo"];
        m_campData = node_campInfo;
        
        JSONNode node_FightInfo = node_content["fightlog"];
        m_FightInfo = node_FightInfo;
        
        // remaintime must be a decimal integer string, or long.Parse throws; setFinishTime then
        // restarts the countdown from this value.
        remainTime = long.Parse((string)node_content["remaintime"]);
        
        setUserInfo();
        setFinishTime();
        setViewInfo_UnionScore(node_campInfo);
        setViewInfo_PersonalInfo(node_content);
        setViewInfo_FightInfo(node_FightInfo, BtnStateType.AllState_Pressed);
        setViewInfo_ContinueWin(node_campInfo);
    }

    /// <summary>
    /// Codes 4102 and 1010 only show the matching language text and leave every label unchanged.
    /// Any other code counts as success and must carry content with purse, buffcost and
    /// buffpercent.
    /// </summary>
    public void Php_41_2(EventData e)
    {
        JSONNode requestContent = e.Data as JSONNode;
        requestCode_Php_41_2 = requestContent["code"].AsInt;
        
        /* 当前阵营战斗分用光了 */
        if (requestCode_Php_41_2 == 4102)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(4102));
            return;
        }
        
        /* 元宝不足 */
        if (requestCode_Php_41_2 == 1010)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(1010));
            return;
        }

        JSONNode node_content = requestContent["content"];
        JSONNode node_purse = node_content["purse"];

        // Example: a buffpercent of "15" is shown as "15%".
        string buffCost = node_content["buffcost"].Value;
        string buffPercent = node_content["buffpercent"].Value;
        
        Viewer.CurrentCost.text = buffCost;
        Viewer.AttackAdd.text = buffPercent + "%";

        // After the purse refresh, setUserInfo rereads copper, gold and strength from
        // _root.UserInfo.
        _root.RefreshPurse(node_purse);
        setUserInfo();
    }

    ///T返回
    public void Php_41_3(EventData e)
    {
        // Removes this screen's controller and opens the activity screen from its MVCConfig entry.
        _root.MVCManagerInc.del_control("C_CampBattle");
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["Activity"]);
    }

    ///T个人战斗面板的刷新
    public void Php_41_4(EventData e)
    {
        // Redraws the personal panel, then replaces only the private log in m_FightInfo and
        // redraws the log on the current tab; the all list from the last push stays in place.
        JSONNode node_content = (e.Data as JSONNode)["content"];
        setViewInfo_PersonalInfo(node_content);

        m_FightInfo["private"] = node_content["fightlog"]["private"];
        setViewInfo_FightInfo(m_FightInfo, currentFightInfo);
    }

    /// <summary>
    /// The new camp node is compared with m_campData before m_campData is overwritten at the end.
    /// Moving that assignment earlier would make every comparison equal, and no label would pulse.
    /// </summary>
    public void Socket_41_1(EventData e)
    {
        JSONNode dataNode = (e.Data as JSONNode)["content"];
        // Both nodes sit one level deeper here than in Php_41_1, under content.campinfo.
        JSONNode fightInfo = dataNode["campinfo"]["fightlog"];
        JSONNode campInfo = dataNode["campinfo"]["campinfo"];

        playTweenWithChange_ScoreAndFight(campInfo["camp1"], m_campData["camp1"], Viewer.SpriteScore, Viewer.SpriteFightScore);
        playTweenWithChange_ScoreAndFight(campInfo["camp2"], m_campData["camp2"], Viewer.RocketScore, Viewer.RocketFightScore);

        // Updated before the joiner rebuild below, which reads the camp lists from m_ContentData.
        m_ContentData["campinfo"] = campInfo;
        // Replaced whole; the fight log is redrawn only when the 41-4 reply arrives, with its
        // private list swapped in.
        m_FightInfo = fightInfo;

        // Rebuilds the open joiner list for the same camp from the new high lists.
        if (isOpeningJoiner)
        {
            on_JoinerBattle_click(new EventData(this, null, currentCampType));
        }

        setViewInfo_ContinueWin(campInfo);

        /* 刷新个人面板 */
        send_to_Php_41_4();

        /* 更改m_campData的数据 */
        m_campData = campInfo;
    }

    /// <summary>
    /// Compares the new camp totals with the old ones as strings, and rewrites and pulses only the
    /// labels whose text changed. Example: an old totalscore of "120" and a new one of "135" set
    /// the score label to "135" and pulse it, while an unchanged strength label is left as it is.
    /// </summary>
    void playTweenWithChange_ScoreAndFight(JSONNode updataCampData, JSONNode oldCampData, UILabel scoreUI, UILabel fightScoreUI)
    {
        string updateScore = string.Empty;
        string updateFightScore = string.Empty;

        updateScore = updataCampData["totalscore"].Value; ;
        updateFightScore = updataCampData["totalstrength"].Value;
        
        if (!updateScore.Equals(oldCampData["totalscore"].Value))
        {
            scoreUI.text = updateScore;
            StartCoroutine(startTweenScale(scoreUI.gameObject, TweenScale_Duration, TweenScale_Scale));
        }

        if (!updateFightScore.Equals(oldCampData["totalstrength"].Value))
        {
            fightScoreUI.text = updateFightScore;
            StartCoroutine(startTweenScale(fightScoreUI.gameObject, TweenScale_Duration, TweenScale_Scale));
        }
    }

    /// <summary>
    /// Only pulses the personal labels whose values differ from oldCampData;
    /// setViewInfo_PersonalInfo writes the text afterwards.
    /// </summary>
    void playTweenWithChange_PersonalInfo(JSONNode updataCampData, JSONNode oldCampData)
    {
        string updateHighsuccesscount = (string)updataCampData["highsuccesscount"];
        string updateSuccesscount = (string)updataCampData["successcount"];
        string updateScore = (string)updataCampData["score"];
        string updateExp = (string)updataCampData["totalexp"];
        string updateGeste = (string)updataCampData["totalgeste"];
        
        if (!updateHighsuccesscount.Equals(oldCampData["highsuccesscount"].Value))
        {
            StartCoroutine(startTweenScale(Viewer.HighestContinueWin.gameObject, TweenScale_Duration, TweenScale_Scale));
        }

        if (!updateSuccesscount.Equals(oldCampData["successcount"].Value))
        {
            StartCoroutine(startTweenScale(Viewer.CurrentContinueWin.gameObject, TweenScale_Duration, TweenScale_Scale));
        }

        if (!updateScore.Equals(oldCampData["score"].Value))
        {
            StartCoroutine(startTweenScale(Viewer.UserScore.gameObject, TweenScale_Duration, TweenScale_Scale));
        }

        if (!updateExp.Equals(oldCampData["totalexp"].Value))
        {
            StartCoroutine(startTweenScale(Viewer.HasGetExp.gameObject, TweenScale_Duration, TweenScale_Scale));
        }

        if (!updateGeste.Equals(oldCampData["totalgeste"].Value))
        {
            StartCoroutine(startTweenScale(Viewer.HasGetRep.gameObject, TweenScale_Duration, TweenScale_Scale));
        }
    }

    /// <summary>
    /// Copies copper, gold and strength from the shared user info node into the top bar.
    /// </summary>
    public void setUserInfo()
    {
        JSONNode info = _root.UserInfo;
        Viewer.Copper.text = (string)info["copper"];
        Viewer.Gold.text = (string)info["gold"];
        Viewer.FightScore.text = (string)info["strength"];
    }

    /// <summary>
    /// Cancels any running countdown first, so a second 41-1 reply can't start a parallel one that
    /// would lower remainTime twice a second. The first tick runs at once.
    /// </summary>
    void setFinishTime()
    {
        CancelInvoke("activityFinishRemainTime");
        InvokeRepeating("activityFinishRemainTime", 0.00f, 1.0f);
    }

    /// <summary>
    /// Shows remainTime as the time of day that many seconds after midnight, then lowers it by one.
    /// Example: 3725 shows 01:02:05. Whole days are dropped, so 90000 (25 hours) shows 01:00:00. At
    /// zero the countdown stops itself, shows 00:00:00 and leaves the screen.
    /// </summary>
    void activityFinishRemainTime()
    {
        if (remainTime > 0)
        {
            DateTime dateTime = new DateTime(), tick;
            tick = dateTime.AddSeconds((double)remainTime);
            Viewer.ActivityFinishTime.text = tick.ToString("HH:mm:ss");
            --remainTime;
        }
        else
        {
            CancelInvoke("activityFinishRemainTime");
            Viewer.ActivityFinishTime.text = "00:00:00";
            returnActivityAndTip();
        }
    }

    /// <summary>
    /// Closes this screen, opens a new C_Activity and shows language text 10809.
    /// </summary>
    void returnActivityAndTip()
    {
        _root.MVCManagerInc.del_control("C_CampBattle");
        _root.MVCManagerInc.add_control("C_Activity", new C_Activity());
        SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10809));
    }

    /// <summary>
    /// camp1 fills the sprite side labels and camp2 the rocket side labels.
    /// </summary>
    void setViewInfo_UnionScore(JSONNode campData)
    {
        string spriteUnionScore = campData["camp1"]["totalscore"].Value;
        string spriteFightScore = campData["camp1"]["totalstrength"].Value;
        
        string rocketTeamScore = campData["camp2"]["totalscore"].Value;
        string rocketFightScore = campData["camp2"]["totalstrength"].Value;

        Viewer.SpriteScore.text = spriteUnionScore;
        Viewer.SpriteFightScore.text = spriteFightScore;

        Viewer.RocketScore.text = rocketTeamScore;
        Viewer.RocketFightScore.text = rocketFightScore;
    }

    /// <summary>
    /// Picks the all or private array. The colors come from currentFightInfo, not from this
    /// argument, so callers set currentFightInfo first.
    /// </summary>
    void setViewInfo_FightInfo(JSONNode fightData, BtnStateType fightStateType)
    {
        JSONNode node_fightInfo = null;

        if (fightStateType == BtnStateType.AllState_Pressed)
        {
            node_fightInfo = fightData["all"];
        }
        else
        {
            node_fightInfo = fightData["private"];
        }

        splitFightInfoAndShow(node_fightInfo);
    }

    /// <summary>
    /// A null node leaves the log as it is. Otherwise the text is cleared and rebuilt, and the
    /// scroll view reset is started in a coroutine after a zero-second wait, so it runs after this
    /// call returns rather than inside it.
    /// </summary>
    void splitFightInfoAndShow(JSONNode fightInfo)
    {
        if (fightInfo != null)
        {
            /* 重置view位置 */
            StartCoroutine("resetView_FightInfoPosition");

            /* 重置显示数据 */
            Viewer.StateContent.text = string.Empty;

            StringBuilder temp_Builder = new StringBuilder();

            string[] infoStrArray;
            int vsType = 0;
            string msg, fightInfoColor, otherFightInfoColor;

            string fightInfoType = null;

            string nickName, score, destinyDesc, gold, coppel, gift;

            // On the personal tab the player's own camp color comes first; on the all tab the
            // sprite and rocket colors are used whatever the player's camp.
            if (currentFightInfo == BtnStateType.PersonalState_Pressed)
            {
                /* 自身信息显示颜色 */
                fightInfoColor = userColor;
                /* 对方信息显示颜色 */
                otherFightInfoColor = otherColor;
            }
            else
            {
                /* 自身信息显示颜色 */
                fightInfoColor = spriteColor;
                /* 对方信息显示颜色 */
                otherFightInfoColor = rocketColor;
            }

            for (int index = 0; index < fightInfo.Count; index++)
            {
                // Each entry is a pipe-separated string of at least seven fields: nickname, score,
                // type, description, gold, copper and gift. Fewer fields throw
                // IndexOutOfRangeException, and a non-numeric type throws FormatException.
                infoStrArray = fightInfo[index].Value.Split('|');
                nickName = infoStrArray[0];
                score = infoStrArray[1];
                vsType = Convert.ToInt32(infoStrArray[2]);
                destinyDesc = infoStrArray[3];
                gold = infoStrArray[4];
                coppel = infoStrArray[5];
                gift = infoStrArray[6];

                // Type 0 uses text 10802 with a fixed color; types 1 and 2 use 10803 and 10804
                // with the two side colors and pass score twice.
                if (vsType == 0) 
                {
                    fightInfoType = string.Format(_root.getLanguageByCode(10802), nickName, "FF9501", score, gold, coppel, gift) + "\n";
                } 
                else if (vsType == 1) 
                {
                    fightInfoType = string.Format(_root.getLanguageByCode(10803), nickName, fightInfoColor, score, otherFightInfoColor, destinyDesc, score, gold, coppel, gift) + "\n";
                }
                else if(vsType == 2)
                {
                    fightInfoType = string.Format(_root.getLanguageByCode(10804), nickName, fightInfoColor, score, otherFightInfoColor, destinyDesc, score, gold, coppel, gift) + "\n";
                }  

                temp_Builder.Append(fightInfoType);
                Viewer.StateContent.spacingY = 10;
                // The label is given the whole builder after each entry, so it ends up holding all
                // the lines.
                Viewer.StateContent.text = temp_Builder.ToString();
            }
        }
    }

    /// <summary>
    /// Writes rank i of each camp's ranklist into label i of SpriteTop3 or RocketTop3. A list
    /// longer than the label array throws, and labels past the end of the list keep their old text.
    /// Example: a first entry with nickname A and count 5 gives "[F3CC05]No.1[-] [00FF5A]A[-]
    /// [FFFF00]5[-] " followed by text 10801, where the bracketed hex codes are NGUI color markup.
    /// </summary>
    void setViewInfo_ContinueWin(JSONNode campData)
    {
        JSONNode spriteRankList = campData["camp1"]["ranklist"];
        JSONNode rocketRankList = campData["camp2"]["ranklist"];

        string sNickName, sContinueWin, rNickName, rContinueWin;

        if(spriteRankList.Count != 0)
        {
            for (int i = 0; i < spriteRankList.Count; i++)
            {
                sNickName = spriteRankList[i]["nickname"].Value;
                sContinueWin = spriteRankList[i]["highsuccesscount"].Value;
                Viewer.SpriteTop3[i].text = "[F3CC05]No." + (i+1) + "[-] [00FF5A]" + sNickName + "[-] [FFFF00]" + sContinueWin +"[-] " + _root.getLanguageByCode(10801);
            }
        }

        if(rocketRankList.Count != 0)
        {
            for (int i = 0; i < rocketRankList.Count; i++)
            {
                rNickName = rocketRankList[i]["nickname"].Value;
                rContinueWin = rocketRankList[i]["highsuccesscount"].Value;
                Viewer.RocketTop3[i].text = "[F3CC05]No." + (i + 1) + "[-] [01C3FB]" + rNickName + "[-] [FFFF00]" + rContinueWin + "[-] " + _root.getLanguageByCode(10801);
            }
        }
    }

    /// <summary>
    /// Destroys the previous rows, then creates one CampBattleWinItem row under the joiner grid for
    /// each highlist entry, with the nickname tinted in the camp color. Each row is tracked in
    /// winRankList for the next destroy. The grid reposition and scroll reset run from a coroutine
    /// after a zero-second wait.
    /// </summary>
    void setWinRankList(JSONNode campData, Color nickColor)
    {
        destroyWinRankList();
        JSONNode highList = null;
        highList = campData["highlist"];

        for (int i = 0; i < highList.Count; i++)
        {
            Transform ContentItem = Instantiate(Viewer.CampBattleWinList) as Transform;
            ContentItem.parent = Viewer.JoinerGrid.transform;
            ContentItem.localPosition = Vector3.zero;
            ContentItem.localScale = Vector3.one;

            winRankList.Add(ContentItem.gameObject);

            JSONNode itemInfo = highList[i];
            string nickName = itemInfo["nickname"].Value;
            string level = itemInfo["level"].Value;
            string fightScore = itemInfo["strength"].Value;
            CampBattleWinItem winItem = ContentItem.GetComponent<CampBattleWinItem>();
            winItem.setInfo(nickName, level, fightScore, nickColor);
        }

        StartCoroutine("resetView_JoinerPosition");
    }

    IEnumerator resetView_JoinerPosition()
    {
        yield return new WaitForSeconds(0.00f);
        Viewer.JoinerGrid.Reposition();
        Viewer.JoinerScrollView.ResetPosition();
    }
    
    IEnumerator resetView_FightInfoPosition()
    {
        yield return new WaitForSeconds(0.00f);
        Viewer.FightInfoScrollView.ResetPosition();
    }

    /// <summary>
    /// Unity's Destroy removes each row object later in the frame; the list is cleared at once so
    /// it keeps no references to destroyed objects.
    /// </summary>
    void destroyWinRankList()
    {
        for (int i = 0; i < winRankList.Count; i++)
        {
            Destroy(winRankList[i]);
        }
        winRankList.Clear();
    }

    /// <summary>
    /// A campid of 1 selects the sprite side text and colors, and any other value selects the
    /// rocket side. The pulses start before the labels change and compare against the fields stored
    /// in m_ContentData.
    /// </summary>
    void setViewInfo_PersonalInfo(JSONNode contentData)
    {
        int camp = contentData["campid"].AsInt;
        string score = contentData["score"].Value;
        string highest = contentData["highsuccesscount"].Value;
        string current = contentData["successcount"].Value;
        string hasGetExp = contentData["totalexp"].Value;
        string hasGetRep = contentData["totalgeste"].Value;
        string buffpercent = contentData["buffpercent"].Value;
        string buffcost = contentData["buffcost"].Value;

        if(camp == 1)
        {
            Viewer.UserCamp.text = _root.getLanguageByCode(10806);
            userColor = spriteColor;
            otherColor = rocketColor;
        }
        else
        {
            Viewer.UserCamp.text = _root.getLanguageByCode(10807);
            userColor = rocketColor;
            otherColor = spriteColor;
        }

        playTweenWithChange_PersonalInfo(contentData, m_ContentData);

        Viewer.UserScore.text = score;
        Viewer.HighestContinueWin.text = highest;
        Viewer.CurrentContinueWin.text = current;
        Viewer.HasGetExp.text = hasGetExp;
        Viewer.HasGetRep.text = hasGetRep;
        Viewer.AttackAdd.text = buffpercent + "%";
        Viewer.CurrentCost.text = buffcost;
    }

    /// <summary>
    /// Gives the pressed tab button one sprite and the other tab button the other sprite.
    /// </summary>
    void changeBtnSelectState(BtnStateType stateType)
    {
        switch (stateType)
        {
            case BtnStateType.AllState_Pressed:
                setSelectedBtn(Viewer.AllBattleStateBtn_Btn, Viewer.PersonalBattleStateBtn_Btn);
            break;
            case BtnStateType.PersonalState_Pressed:
                setSelectedBtn(Viewer.PersonalBattleStateBtn_Btn, Viewer.AllBattleStateBtn_Btn);
                break;
        }
    }

    private void setSelectedBtn(UIButton pressedBtn, UIButton unPreddedBtn)
    {
        pressedBtn.normalSprite = "ban_028";
        unPreddedBtn.normalSprite = "ban_027";
    }

    /// <summary>
    /// For each entry, creates a row and a C_CampBattleRewardItem controller, registers the
    /// controller with the MVC manager, builds it on the new row and fills it from the entry.
    /// jsonArray must not be null: if rewardlist isn't a JSON array, the cast in
    /// on_RewardIntroBtn_click yields null and Count throws.
    /// </summary>
    void setRewardItem(JSONArray jsonArray)
    {
        for(int i=0; i<jsonArray.Count; i++)
        {
            JSONNode node_Result = jsonArray[i];

            Transform ContentItem = Instantiate(Viewer.CampRewardItem) as Transform;
            ContentItem.parent = Viewer.RewardGrid.transform;
            ContentItem.localPosition = Vector3.zero;
            ContentItem.localScale = Vector3.one;

            C_CampBattleRewardItem campBattleRewardItem = new C_CampBattleRewardItem();
            _root.MVCManagerInc.add_control("C_CampBattleRewardItem", campBattleRewardItem);
            campBattleRewardItem.Build(ContentItem.gameObject, this.transform);

            campBattleRewardItem.Modeler.setInfo(node_Result);

            rewardList.Add(campBattleRewardItem);
        }

        Viewer.RewardScrollView.ResetPosition();
        Viewer.RewardGrid.Reposition();
    }

    /// <summary>
    /// Destroys each reward controller through its own Destroy method, then empties the list.
    /// </summary>
    void destroyRewardList()
    {
        if (rewardList != null)
        {
            for (int i = 0; i < rewardList.Count; i++)
            {
                C_CampBattleRewardItem item = rewardList[i] as C_CampBattleRewardItem;
                item.Destroy();
            }
            rewardList.Clear();
        }
    }

    /// <summary>
    /// Scales the object up over duration, waits for duration, then scales it back to one; with the
    /// defaults a pulse lasts 0.4 s in all.
    /// </summary>
    IEnumerator startTweenScale(GameObject gameObject, float duration, float scale)
    {
        TweenScale.Begin(gameObject, duration, new Vector3(scale, scale, scale));
        yield return new WaitForSeconds(duration);
        TweenScale.Begin(gameObject, duration, Vector3.one);
    }

    #region click回调
    /// <summary>
    /// Opens a confirm tip panel under the NGUI root. Only confirming sends 41-3, and the reply to
    /// that closes the screen.
    /// </summary>
    public void on_CloseBtn_click()
    {
        Transform transform = Instantiate(Viewer.TipsPanel) as Transform;
        transform.parent = SceneConfig.instance().NGUIRoot;
        transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        transform.localPosition = new Vector3(0, 0, 0);
        TipPanel tipPanel = transform.GetComponent<TipPanel>();
        tipPanel.confirm = new TipPanel.ConfirmCallBack(send_to_Php_41_3);
        tipPanel.init(_root.getLanguageByCode(10059), _root.getLanguageByCode(10808));
    }

    /// <summary>
    /// Adds reward rows each time it runs; only on_CloseRewardIntroBtn_click destroys them.
    /// </summary>
    public void on_RewardIntroBtn_click()
    {
        Viewer.RewardIntroView.gameObject.SetActive(true);
        setRewardItem(m_ContentData["rewardlist"] as JSONArray);
    }

    public void on_CloseRewardIntroBtn_click()
    {
        destroyRewardList();
        Viewer.RewardIntroView.gameObject.SetActive(false);
    }

    public void on_CloseJoinerShow()
    {
        // Clearing the flag stops Socket_41_1 from rebuilding a list that is closed.
        isOpeningJoiner = false;
        destroyWinRankList();
        Viewer.JoinerBattleView.gameObject.SetActive(false);
    }

    /// <summary>
    /// The payload must be a boxed CampType, or the cast throws InvalidCastException; any value
    /// other than SpriteUnion shows camp2. The camp is stored so socket pushes rebuild the same
    /// list.
    /// </summary>
    public void on_JoinerBattle_click(EventData e)
    {
        isOpeningJoiner = true;
        CampType campType = (CampType)e.Data;
        JSONNode node_Result = null;
        Color nickColor;

        if (campType == CampType.SpriteUnion)
        {
            node_Result = m_ContentData["campinfo"]["camp1"];
            nickColor = sprite_nickNameColor;
        }
        else
        {
            node_Result = m_ContentData["campinfo"]["camp2"];
            nickColor = rocket_nickNameColor;
        }

        currentCampType = campType;
        Viewer.JoinerBattleView.gameObject.SetActive(true);
        setWinRankList(node_Result, nickColor);
    }

    /// <summary>
    /// currentFightInfo is set before the redraw because splitFightInfoAndShow takes its colors
    /// from it. This handler and on_PersonalBattleState_click differ only in the payload their
    /// buttons carry.
    /// </summary>
    public void on_AllBattleState_click(EventData e)
    {
        BtnStateType stateType = (BtnStateType)e.Data;
        currentFightInfo = stateType;
        changeBtnSelectState(stateType);
        setViewInfo_FightInfo(m_FightInfo, stateType);
    }

    public void on_PersonalBattleState_click(EventData e)
    {
        BtnStateType stateType = (BtnStateType)e.Data; 
        currentFightInfo = stateType;
        changeBtnSelectState(stateType);
        setViewInfo_FightInfo(m_FightInfo, stateType);
    }

    /// <summary>
    /// Updates the tab buttons from the payload and rebuilds the joiner list for currentCampType
    /// without changing currentFightInfo; on_MoreThan60Btn_click does the same.
    /// </summary>
    public void on_LessThan60Btn_click(EventData e)
    {
        BtnStateType stateType = (BtnStateType)e.Data;
        changeBtnSelectState(stateType);
        on_JoinerBattle_click(new EventData(this, null, currentCampType));
    }

    public void on_MoreThan60Btn_click(EventData e)
    {
        BtnStateType stateType = (BtnStateType)e.Data;
        changeBtnSelectState(stateType);
        on_JoinerBattle_click(new EventData(this, null, currentCampType));
    }

    /// <summary>
    /// Sends 41-2; Php_41_2 then either updates the buff cost and percent labels or shows a tip.
    /// </summary>
    public void on_AttackAddBtn_click(EventData e)
    {
        send_to_Php_41_2();
    }
    #endregion
}
