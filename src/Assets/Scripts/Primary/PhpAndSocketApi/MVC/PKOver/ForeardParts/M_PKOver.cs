/*
 * Drives the championship bracket screen for the last four players. Php_34_1 is the reply to
 * request 34-1. It caches the championship state and fills the four semifinal slots from the
 * 32-player list, then shows the finalists and the champion as the status advances. While the
 * status is final02 or final01 and seconds remain, a one-second repeating timer counts down. When
 * the count goes below zero, a coroutine shows a "drawing" label, waits two seconds and asks for
 * the state and two report lists again. The click handlers read the pkInfo, usersID and cheerIndex
 * values stored earlier. init must run first to subscribe to events, bind buttons and send the
 * first request, and Destroy undoes the subscriptions and frees the "PKOver" texture group.
 */
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class M_PKOver : ModelBase
{
    public V_PKOver Viewer;		// 武斗出线logo
    public C_PKOver Controler;
    /// <summary>
    /// Cached "championshipinfo" node from the latest 34-1 reply. The bracket builders and click
    /// handlers read final04user, final02user and final01user from it, so they expect Php_34_1 to
    /// have run at least once.
    /// </summary>
    JSONNode pkInfo;    //武道大会信息
    /// <summary>
    /// "final32userlist" from the same reply; getPlayerInfoById scans its first 32 entries to turn
    /// a user id into a full player entry.
    /// </summary>
    JSONNode player32Info;
    /// <summary>
    /// Slots 0-3 hold semifinalists, 4-5 finalists and 6 the champion, in step with headBtns 0-6.
    /// Slots are filled only as the status reaches each stage.
    /// </summary>
    string[] usersID = new string[7];     // 玩家id值数组
    /// <summary>
    /// attackerId, defenderId, fightType and winner are set by on_SeeFightDetails_click just before
    /// it builds the battle request; winner 0 means the attacker advanced, 1 the defender.
    /// </summary>
    int attackerId;
    int defenderId;
    string fightType;
    int championId;
    int winner;
    string pkStatus;
    /// <summary>
    /// Seconds left for betting, reloaded from "remainseconds" on every 34-1 reply and counted down
    /// once a second by timerCount.
    /// </summary>
    int remainsTime;
    /// <summary>
    /// Starts at 0 and becomes 1 once a bet reply arrives; read from outside through getBetTime.
    /// </summary>
    int betTime;
    string lastStatus;
    /// <summary>
    /// Index 0-3 of the semifinalist picked in the last bet click; setBetTime marks that same
    /// button when the 34-4 reply comes back.
    /// </summary>
    int cheerIndex;
    string user_id;
    /// <summary>
    /// Set only by a head click, so Php_18_20 reacts only to a 18-20 reply this screen asked for
    /// and ignores others raised on the shared event.
    /// </summary>
    bool viewOtherSquadListen = false;
    /// <summary>
    /// Subscribes to the five events before RequestPKInfo so the 34-1 reply reaches Php_34_1. Each
    /// repeated button passes its index as the EventData name, which the handlers parse back.
    /// </summary>
    public void init()
    {
        EventCenter.instance().asyn_add(this, "Php_18_20");    // 点击头像查他人阵形
        EventCenter.instance().asyn_add(this, "Socket_34_3");	//强推结果
        EventCenter.instance().asyn_add(this, "Socket_34_4");	//结束
        EventCenter.instance().asyn_add(this, "Php_34_1");			//武道大会信息
        EventCenter.instance().asyn_add(this, "Php_34_4");			//竞猜信息

        Viewer.ReturnBtn.onClick.Add(new EventDelegate(this, "on_ReturnBtn_click", new EventData(this)));			//返回按钮
        Viewer.PKExplainBtn.onClick.Add(new EventDelegate(this, "on_PKExplainBtn_click", new EventData(this)));		//大会规则
        Viewer.PKSilverPoolBtn.onClick.Add(new EventDelegate(this, "on_PKSilverPoolBtn_click", new EventData(this)));	//银币奖池
        Viewer.PKRewardsBtn.onClick.Add(new EventDelegate(this, "on_PKRewardsBtn_click", new EventData(this)));		//排名奖励
        Viewer.PKReportBtn.onClick.Add(new EventDelegate(this, "on_PKReportBtn_click", new EventData(this)));			//战斗记录
        Viewer.PKDetailReviewBtn.onClick.Add(new EventDelegate(this, "on_PKDetailReviewBtn_click", new EventData(this)));	//详细回顾

        // Bet buttons 0-3 map to final04user entries 0-3. Detail buttons 0 and 1 are the two
        // semifinals and 2 is the final.
        for (int i = 0; i < 4; i++)//竞猜按钮
        {
            Viewer.BetBtns[i].onClick.Add(new EventDelegate(this, "on_BetBtns_click", new EventData(this, i.ToString())));
        }
        for (int i = 0; i < 3; i++)//查看详情按钮
        {
            Viewer.SeeFightDetails[i].onClick.Add(new EventDelegate(this, "on_SeeFightDetails_click", new EventData(this, i.ToString())));
        }
        
        for (int i = 0; i < 7; i++)      // 查看他人阵形
        {
            Viewer.headBtns[i].onClick.Add(new EventDelegate(this, "on_Head_click", new EventData(this, i.ToString())));
        }
        RequestPKInfo();
    }
    /// <summary>
    /// Removes the same five subscriptions added in init and releases every texture loaded in this
    /// class, since each LoadTexture call here uses the "PKOver" group.
    /// </summary>
    public void Destroy()
    {
        EventCenter.instance().remove(this, "Socket_34_3");	//强推结果
        EventCenter.instance().remove(this, "Socket_34_4");	//结束
        EventCenter.instance().remove(this, "Php_34_1");			//武道大会信息
        EventCenter.instance().remove(this, "Php_34_4");		//竞猜
        EventCenter.instance().remove(this, "Php_18_20");                   // 点击头像查他人阵形
        SceneConfig.instance().ReleaseTexture("PKOver");
    }
    /// <summary>
    /// Sends code 34-1 with empty data; the answer comes back as the Php_34_1 event. Called from
    /// init and again after each draw.
    /// </summary>
    public void RequestPKInfo()			//请求武道大会信息
    {
        JSONNode node = new JSONClass();
        node["code"] = "34-1";
        node["data"] = string.Empty;
        _root.NetProxyInc.send_to_socket_php(node, true);
    }

    /// <summary>
    /// Pushed bet-count update for one player. It looks up which semifinal slot holds the pushed
    /// user_id and rewrites that slot's bet label. Example: final04user [11,22,33,44] and user 33
    /// gives slot 2. With no match, _index stays 0 and slot 0's label is overwritten.
    /// </summary>
    public void Socket_34_3(EventData e)
    {
        JSONNode root = e.Data as JSONNode;
        JSONNode _data = root["content"]["guessuserinfo"];
        int _userId = _data["user_id"].AsInt;
        int _index = 0;
        for (int i = 0; i < 4; i++)
        {
            if (pkInfo["final04user"][i].AsInt == _userId)
            {
                _index = i;
                break;
            }
        }
        Viewer.GetBets[_index].text = _data["userinfo"]["guessnums"];
    }
    /// <summary>
    /// The pushed end event sends the player back to the PKPrepare screen, the same target as the
    /// return button.
    /// </summary>
    public void Socket_34_4(EventData e)
    {
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["PKPrepare"]);
    }
    /// <summary>
    /// Refreshes the top bar, stops any old timer, hides the result label, caches the new state,
    /// rebuilds the bracket, then picks countdown, draw or final display from the status.
    /// </summary>
    public void Php_34_1(EventData e)       // 武道大会信息
    {
        setTop();
        // Stops the countdown of a previous round. Because of this, the IsInvoking check below
        // always passes and the timer restarts from the fresh remainseconds.
        CancelInvoke();
        Viewer.CompeteOver.active = false;
        JSONNode root = e.Data as JSONNode;
        pkInfo = root["content"]["championshipinfo"];
        championId = pkInfo["id"].AsInt;
        pkStatus = pkInfo["status"];
        lastStatus = pkStatus;
        player32Info = pkInfo["final32userlist"];
        remainsTime = pkInfo["remainseconds"].AsInt;
        topFourInit(pkInfo["final04user"]);
        // Other statuses only get the bracket drawn by topFourInit, with no timer and no label
        // change.
        if (pkStatus == "final02" || pkStatus == "final01")
        {
            Viewer.CompeteNow.text = _root.getLanguageByCode(10395);	// "当前赛事:"
            if (remainsTime > 0)			//竞猜还没结束，还能竞猜
            {
                if (!IsInvoking("timerCount"))
                {
                    InvokeRepeating("timerCount", 0f, 1f);
                    Viewer.CompeteContinue.active = true;
                }
            }
            else                            //竞猜已结束，本轮等待效果播放结束&&下一轮加载中
            {
                // Betting time already ran out when the reply arrived, so the draw-and-reload step
                // starts at once without a countdown.
                StartCoroutine(bringReslut());
            }
        }
        else if (pkStatus == "end")	//跨服赛结束
        {
            Viewer.CompeteNow.text = _root.getLanguageByCode(10395);	// "当前赛事:"
            Viewer.CompeteContinue.active = false;	// "竞猜结束"

            (Viewer.CompeteOver.transform.GetComponent("UILabel") as UILabel).text = _root.getLanguageByCode(10396);			//"天下无双"
            Viewer.CompeteOver.active = true;
        }
    }
    /// <summary>
    /// Shows the "drawing" label and waits two seconds of scaled time. It then asks for the state
    /// again, which lands back in Php_34_1, and sends 34-5 and 34-6. While the server keeps
    /// returning final02 or final01 with no time left, this loop repeats about every two seconds.
    /// </summary>
    IEnumerator bringReslut()
    {
        Viewer.CompeteContinue.active = false;	// "竞猜结束"

        (Viewer.CompeteOver.transform.GetComponent("UILabel") as UILabel).text = _root.getLanguageByCode(10397);					//"开奖中"
        Viewer.CompeteOver.active = true;

        yield return new WaitForSeconds(2.0f);

        RequestPKInfo();
        allReportRequest();
        ownReportRequest();
    }
    /// <summary>
    /// Runs once a second from InvokeRepeating. It shows the current value and then decrements it;
    /// the draw starts only when the value is below zero. Example: remainsTime 3 shows 3, 2, 1 and
    /// 0 on the first four ticks, and the fifth tick sees -1, stops the timer and starts
    /// bringReslut.
    /// </summary>
    void timerCount()
    {
        if (remainsTime < 0)		// 如果时间已为负数
        {
            CancelInvoke();
            StartCoroutine(bringReslut());
        }
        else if (remainsTime >= 0)
        {
            Viewer.LeftTime.text = StringUtil.getFormatTime(remainsTime);
            remainsTime--;
        }
    }
    /// <summary>
    /// Copies strength, copper and gold from the shared user info node into the top-bar labels.
    /// </summary>
    public void setTop()
    {
        JSONNode _data = _root.UserInfo;
        Viewer.Strength.text = _data["strength"];
        Viewer.Copper.text = _data["copper"];
        Viewer.Gold.text = _data["gold"];
    }
    /// <summary>
    /// Sends 34-5 with empty data; this class subscribes no handler for its reply.
    /// </summary>
    public void allReportRequest()
    {
        JSONNode node = new JSONClass();
        node["code"] = "34-5";
        node["data"] = string.Empty;
        _root.NetProxyInc.send_to_socket_php(node, true);
    }
    /// <summary>
    /// Sends 34-6 with empty data; its reply is also not handled in this class.
    /// </summary>
    public void ownReportRequest()
    {
        JSONNode node = new JSONClass();
        node["code"] = "34-6";
        node["data"] = string.Empty;
        _root.NetProxyInc.send_to_socket_php(node, true);
    }

    /// <summary>
    /// Reply to a placed bet. It ticks the button stored in cheerIndex, then passes the reply's
    /// "purse" to RefreshPurse.
    /// </summary>
    public void Php_34_4(EventData e)
    {
        setBetTime();
        JSONNode root = e.Data as JSONNode;
        JSONNode _data = root["content"];
        _root.RefreshPurse(_data["purse"]);
    }

    /// <summary>
    /// For each of the four ids it looks up the full entry, stores the user id, and sets name, bet
    /// count and portrait. A dress_id above 0 selects a costume picture by dress and gender;
    /// otherwise the hero picture comes from the local database.
    /// </summary>
    public void topFourInit(JSONNode _data)	//初始化四强赛(每次回到该界面都会调用)
    {
        for (int i = 0; i < 4; i++)
        {
            JSONNode playerInfo = getPlayerInfoById(_data[i].AsInt);
            usersID[i] = playerInfo["user_id"].Value;

            Viewer.PlayersName[i].text = playerInfo["userinfo"]["nickname"];
            Viewer.GetBets[i].text = playerInfo["userinfo"]["guessnums"];
            Viewer.PlayersName[i].transform.active = true;
            if (playerInfo["userinfo"]["dress_id"].AsInt > 0)
                Viewer.PlayersPic[i].mainTexture = SceneConfig.instance().LoadTexture("DialogHead/" + HeroIconUtil.getQuanjiangPicByOther(playerInfo["userinfo"]["dress_id"].AsInt, playerInfo["userinfo"]["gender"].AsInt, _root), "PKOver");
            else
                Viewer.PlayersPic[i].mainTexture = SceneConfig.instance().LoadTexture("DialogHead/" + LoadHeadPicByHeroID(playerInfo["userinfo"]["hero_id"].AsInt), "PKOver");
            Viewer.PlayersPic[i].MakePixelPerfect();
            // MakePixelPerfect resizes the widget to the texture's own size, so the 0.75 scale
            // must come after it or it would be undone.
            Viewer.PlayersPic[i].transform.localScale = Vector3.one * 0.75f;
        }
        // Bet buttons appear only while semifinal betting is open. The detail-review button is
        // disabled and tinted blue until the final stage.
        if (pkStatus == "final02" && remainsTime > 0)
        {
            for (int i = 0; i < 4; i++)
            {
                Viewer.BetBtns[i].gameObject.SetActive(true);

                Viewer.PKDetailReviewBtn.gameObject.GetComponent<UIButton>().enabled = false;
                Viewer.PKDetailReviewBtn.gameObject.GetComponent<UIButton>().isEnabled = false;
                Viewer.PKDetailReviewBtn.gameObject.GetComponent<BoxCollider>().enabled = false;
                Viewer.PKDetailReviewBtn.gameObject.GetComponent<UISprite>().color = Color.blue;
            }
        }

        // From the final onward, the review button is switched back on and the finalists are
        // drawn.
        if (pkStatus == "final01" || pkStatus == "end")        // 只激活详细回顾
        {
            Viewer.PKDetailReviewBtn.gameObject.GetComponent<UIButton>().enabled = true;
            Viewer.PKDetailReviewBtn.gameObject.GetComponent<UIButton>().isEnabled = true;
            Viewer.PKDetailReviewBtn.gameObject.GetComponent<BoxCollider>().enabled = true;
            Viewer.PKDetailReviewBtn.gameObject.GetComponent<UISprite>().color = Color.white;
            topTwoInit();
        }
    }
    /// <summary>
    /// Each pair i uses slots 2i and 2i+1. The first player of the pair is compared with
    /// final02user[i]. The winner stays white with a win mark and the loser is tinted blue with a
    /// lose mark. Example: final04user [11,22,33,44] and final02user [22,33] make slot 1 win pair 0
    /// and slot 2 win pair 1.
    /// </summary>
    public void topTwoInit()
    {
        JSONNode topFourId = pkInfo["final04user"];
        JSONNode topTwoId = pkInfo["final02user"];

        for (int i = 0; i < 2; i++)			// 激活效果
        {
            if (topFourId[2 * i].AsInt == topTwoId[i].AsInt)
            {
                Viewer.PlayersPic[2 * i + 1].color = new Color(0f, 0f, 1f, 1f);
                Viewer.PlayersPic[2 * i].color = Color.white;

                Viewer.PlayersLose[2 * i].active = false;
                Viewer.PlayersWin[2 * i + 1].active = false;
                Viewer.PlayersWin[2 * i].active = true;
                Viewer.PlayersLose[2 * i + 1].active = true;
            }
            else
            {
                Viewer.PlayersPic[2 * i].color = new Color(0f, 0f, 1f, 1f);
                Viewer.PlayersPic[2 * i + 1].color = Color.white;

                Viewer.PlayersLose[2 * i + 1].active = false;
                Viewer.PlayersWin[2 * i].active = false;
                Viewer.PlayersWin[2 * i + 1].active = true;
                Viewer.PlayersLose[2 * i].active = true;
            }
        }
        // Puts the two finalists into slots 4 and 5 and enables semifinal detail buttons 0 and 1
        // with their lines.
        for (int i = 0; i < 2; i++)		// 激活头像和名字
        {
            JSONNode playerInfo = getPlayerInfoById(topTwoId[i].AsInt);
            usersID[i + 4] = playerInfo["user_id"].Value;
            if (playerInfo["userinfo"]["dress_id"].AsInt > 0)
                Viewer.PlayersPic[i + 4].mainTexture = SceneConfig.instance().LoadTexture("DialogHead/" + HeroIconUtil.getQuanjiangPicByOther(playerInfo["userinfo"]["dress_id"].AsInt, playerInfo["userinfo"]["gender"].AsInt, _root), "PKOver");
            else
                Viewer.PlayersPic[i + 4].mainTexture = SceneConfig.instance().LoadTexture("DialogHead/" + LoadHeadPicByHeroID(playerInfo["userinfo"]["hero_id"].AsInt), "PKOver");

            Viewer.PlayersPic[i + 4].MakePixelPerfect();
            Viewer.PlayersPic[i + 4].transform.localScale = Vector3.one * 0.75f;
            Viewer.PlayersName[i + 4].text = playerInfo["userinfo"]["nickname"];
            Viewer.GetBets[i + 4].text = playerInfo["userinfo"]["guessnums"];
            Viewer.PlayersName[i + 4].transform.active = true;
            (Viewer.SeeFightDetails[i].gameObject.GetComponent("UISprite") as UISprite).spriteName = "leitai_0000";
            (Viewer.SeeFightDetails[i].gameObject.GetComponent("UISprite") as UISprite).color = Color.white;
            (Viewer.SeeFightDetails[i].gameObject.GetComponent("BoxCollider") as BoxCollider).enabled = true;
            Viewer.lines[i].spriteName = "leitai_0001";
            Viewer.lines[i].color = Color.white;
        }
        if (pkStatus == "end")			//  激活第一
        {
            topOneInit();
        }
    }
    /// <summary>
    /// Same compare for the final, using final02user[0] against final01user[0] to mark slot 4 or 5
    /// as winner. The champion then goes into slot 6 at the larger 0.85 scale, and detail button 2
    /// and the Champion object are turned on.
    /// </summary>
    public void topOneInit()		//	跨服赛结束时候激活
    {
        JSONNode topTwoId = pkInfo["final02user"];
        JSONNode topOneId = pkInfo["final01user"];
        if (topTwoId[0].AsInt == topOneId[0].AsInt)
        {
            Viewer.PlayersPic[5].color = new Color(0f, 0f, 1f, 1f);
            Viewer.PlayersPic[4].color = Color.white;
            Viewer.PlayersLose[4].active = false;
            Viewer.PlayersWin[5].active = false;
            Viewer.PlayersWin[4].active = true;
            Viewer.PlayersLose[5].active = true;
        }
        else
        {
            Viewer.PlayersPic[4].color = new Color(0f, 0f, 1f, 1f);
            Viewer.PlayersPic[5].color = Color.white;
            Viewer.PlayersLose[5].active = false;
            Viewer.PlayersWin[4].active = false;
            Viewer.PlayersWin[5].active = true;
            Viewer.PlayersLose[4].active = true;
        }
        JSONNode playerInfo = getPlayerInfoById(topOneId[0].AsInt);
        usersID[6] = playerInfo["user_id"].Value;
        if (playerInfo["userinfo"]["dress_id"].AsInt > 0)
            Viewer.PlayersPic[6].mainTexture = SceneConfig.instance().LoadTexture("DialogHead/" + HeroIconUtil.getQuanjiangPicByOther(playerInfo["userinfo"]["dress_id"].AsInt, playerInfo["userinfo"]["gender"].AsInt, _root), "PKOver");
        else
            Viewer.PlayersPic[6].mainTexture = SceneConfig.instance().LoadTexture("DialogHead/" + LoadHeadPicByHeroID(playerInfo["userinfo"]["hero_id"].AsInt), "PKOver");

        Viewer.PlayersPic[6].MakePixelPerfect();
        Viewer.PlayersPic[6].transform.localScale = Vector3.one * 0.85f;
        Viewer.PlayersName[6].text = playerInfo["userinfo"]["nickname"];
        Viewer.GetBets[6].text = playerInfo["userinfo"]["guessnums"];
        Viewer.PlayersName[6].transform.active = true;
        (Viewer.SeeFightDetails[2].gameObject.GetComponent("UISprite") as UISprite).spriteName = "leitai_0000";
        (Viewer.SeeFightDetails[2].gameObject.GetComponent("UISprite") as UISprite).color = Color.white;
        (Viewer.SeeFightDetails[2].gameObject.GetComponent("BoxCollider") as BoxCollider).enabled = true;
        Viewer.Champion.active = true;
        Viewer.lines[2].spriteName = "leitai_0001";
        Viewer.lines[2].color = Color.white;
    }
    /// <summary>
    /// Linear scan over 32 entries of player32Info. It returns the first entry whose user_id
    /// matches, or null when none does.
    /// </summary>
    JSONNode getPlayerInfoById(int _id)
    {
        for (int i = 0; i < 32; i++)
        {
            JSONNode playerInfo = player32Info[i];
            if (playerInfo["user_id"].AsInt == _id)
                return playerInfo;
        }
        return null;
    }
    /// <summary>
    /// Marks the button at cheerIndex as checked and records that a bet was made.
    /// </summary>
    public void setBetTime()
    {
        (Viewer.BetBtns[cheerIndex].transform.GetComponent("UISprite") as UISprite).spriteName = "checked";
        betTime = 1;
    }
    public int getBetTime()
    {
        return betTime;
    }
    /// <summary>
    /// Betting is only allowed in the final02 stage; any other status shows tip 10398. Otherwise it
    /// stores the chosen index, opens the cheer controller and passes the player's id, entry and
    /// the bet count currently shown.
    /// </summary>
    public void on_BetBtns_click(EventData e)		//竞猜
    {
        if (pkStatus != "final02")
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10398));
        else
        {
            cheerIndex = int.Parse(e.Name);
            JSONNode topFourId = pkInfo["final04user"];
            int _id = topFourId[cheerIndex].AsInt;
            C_PKCheer c_PKCheer = new C_PKCheer();
            _root.MVCManagerInc.add_control("C_PKCheer", c_PKCheer);
            c_PKCheer.Modeler.setBetId(_id);
            c_PKCheer.Modeler.setBetPlayerInfo(getPlayerInfoById(_id), Viewer.GetBets[cheerIndex].text);
        }
    }
    public void on_ReturnBtn_click(EventData e)
    {
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["PKPrepare"]);
    }
    public void on_PKExplainBtn_click(EventData e)
    {
        C_PKDescription c_PKDescription = new C_PKDescription();
        _root.MVCManagerInc.add_control("C_PKDescription", c_PKDescription);
    }
    public void on_PKSilverPoolBtn_click(EventData e)
    {
        C_PKSilverPool c_PKSilverPool = new C_PKSilverPool();
        _root.MVCManagerInc.add_control("C_PKSilverPool", c_PKSilverPool);
    }
    public void on_PKRewardsBtn_click(EventData e)
    {
        C_PKRewards c_PKRewards = new C_PKRewards();
        _root.MVCManagerInc.add_control("C_PKRewards", c_PKRewards);
    }
    /// <summary>
    /// GameObject.Find only returns an object if add_control has already made an active object
    /// named PKReoprt, so the two calls must stay in this order.
    /// </summary>
    public void on_PKReportBtn_click(EventData e)
    {
        C_PKReoprt c_PKReoprt = new C_PKReoprt();
        _root.MVCManagerInc.add_control("C_PKReoprt", c_PKReoprt);
        GameObject.Find("PKReoprt").GetComponent<M_PKReoprt>().setTypeValue(2);
    }
    /// <summary>
    /// Same ordering as the report button: the PKDetail object must exist before setMark(0) can be
    /// applied to it.
    /// </summary>
    public void on_PKDetailReviewBtn_click(EventData e)
    {
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["PKDetail"]);
        GameObject.Find("PKDetail").GetComponent<M_PKDetail>().setMark(0);
    }
    /// <summary>
    /// Detail index 0 or 1 is a semifinal between final04user[2i] and [2i+1] with race "final02";
    /// index 2 is the final between the two finalists. Example: index 1 takes attacker
    /// final04user[2] and defender final04user[3], and winner is 0 if final02user[1] equals the
    /// attacker.
    /// </summary>
    public void on_SeeFightDetails_click(EventData e)
    {
        JSONNode topFourId = pkInfo["final04user"];
        JSONNode topTwoId = pkInfo["final02user"];
        JSONNode topOneId = pkInfo["final01user"];
        int _type = int.Parse(e.Name);
        if (_type == 0 || _type == 1)
        {
            attackerId = topFourId[_type * 2].AsInt;
            defenderId = topFourId[_type * 2 + 1].AsInt;
            fightType = "final02";

            if (attackerId == topTwoId[_type].AsInt)
                winner = 0;
            else
                winner = 1;

        }
        else if (_type == 2)
        {
            attackerId = topTwoId[0].AsInt;
            defenderId = topTwoId[1].AsInt;
            fightType = "final01";
            if (attackerId == topOneId[0].AsInt)
                winner = 0;
            else
                winner = 1;
        }
        
        // The request carries both players' userinfo, the winner flag, and the championship id,
        // race and both user ids under "data".
        JSONNode data = new JSONClass();
        data["code"] = "34-7";
        data["reporter_id"] = "0";
        data["attackerinfo"] = getPlayerInfoById(attackerId)["userinfo"];
        data["defenderinfo"] = getPlayerInfoById(defenderId)["userinfo"];
        data["winner"].AsInt = winner;
        data["data"] = new JSONClass();
        data["data"]["championship_id"].AsInt = championId;
        data["data"]["race"] = fightType;
        data["data"]["attacker_user_id"].AsInt = attackerId;
        data["data"]["defender_user_id"].AsInt = defenderId;

        // The battle proxy gets click type 0 first, then the fight data, in this order.
        JSONNode typeData = new JSONClass();
        typeData["typevalue"].AsInt = 0;
        _root.MVCManagerInc.send("C_BattleProxy", "setClickType", typeData);
        _root.MVCManagerInc.send("C_BattleProxy", "get_data", data);
    }

    /// <summary>
    /// Looks up the hero row by id in sg_hero and returns its quanjiangpic column. If no row
    /// matches, it returns the empty string; if several match, the last one wins.
    /// </summary>
    public string LoadHeadPicByHeroID(int hero_id)
    {
        string picname = string.Empty;
        string _sql = "SELECT * FROM sg_hero WHERE id = " + hero_id;
        SQLiteQuery query = new SQLiteQuery(_root.ConnDBInc.DB, _sql);
        while (query.Step())
        {
            picname = query.GetString("quanjiangpic");
        }
        query.Release();
        return picname;
    }
    /// <summary>
    /// Maps head button 0-6 to the matching usersID slot. Any other name keeps the user_id from the
    /// previous click. The listen flag is raised before the 18-20 request goes out so its reply is
    /// accepted.
    /// </summary>
    public void on_Head_click(EventData _v)     // 玩家头像按钮显示响应
    {
        switch (_v.Name)
        {
            case "0":
                user_id = usersID[0];
                break;
            case "1":
                user_id = usersID[1];
                break;
            case "2":
                user_id = usersID[2];
                break;
            case "3":
                user_id = usersID[3];
                break;
            case "4":
                user_id = usersID[4];
                break;
            case "5":
                user_id = usersID[5];
                break;
            case "6":
                user_id = usersID[6];
                break;
        }
        viewOtherSquadListen = true;
        JSONNode data = new JSONClass();
        data["code"] = "18-20";
        data["data"] = new JSONClass();
        data["data"]["user_id"] = user_id;
        _root.NetProxyInc.send_to_socket_php(data, true);
    }
    /// <summary>
    /// Handles one 18-20 reply per head click, because the flag is cleared right away. It builds
    /// the view-other squad screen, passes it the reply data and sets the close callback.
    /// </summary>
    private void Php_18_20(EventData _v)        // 查他人的阵型信息
    {
        if (!viewOtherSquadListen)
            return;
        viewOtherSquadListen = false;
        C_Squad c = new C_Squad();

        c.BuildViewOtherSquad();

        c.ViewOtherModeler.initData(_v.Data as JSONNode);
        c.ViewOtherModeler.confirm = onVieweOtherSquadClose;
    }
    /// <summary>
    /// Given to the squad view as its confirm callback; it does nothing when called.
    /// </summary>
    void onVieweOtherSquadClose()
    { }
}
