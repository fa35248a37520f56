/*
 * Drives the cross-server knockout result screen. init wires the view's buttons and three PHP
 * reply handlers, then sends code 47-1. Php_47_1 stores the match info and user list in fields,
 * shows or hides buttons by status and round, starts a one-second countdown, and fills the bracket
 * through topFourInit, topTwoInit and topOneInit in turn. Bracket slots 0–3 hold the last four,
 * 4–5 the finalists and 6 the champion, both in the view arrays and in usersID. The click handlers
 * read the stored match info to pick a pair of players and either open another controller or send
 * 47-8, whose reply opens the round detail view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class M_CrossServerFightOver : ModelBase
{
    public V_CrossServerFightOver Viewer;
    public C_CrossServerFightOver Controler;
    private SimpleJSON.JSONNode championInfo=null;
    private SimpleJSON.JSONNode player32Info = null;
    private int attackerId;
    private int defenderId;
    private string fightType;
    private int championId = 0;
    private int winner = 0;
    private string pkStatus;
    private int remainsTime;
    private int betTime;
    /// <summary>
    /// Player ids by bracket slot: 0–3 are filled by topFourInit, 4–5 by topTwoInit and 6 by
    /// topOneInit.
    /// </summary>
    private string[] usersID = new string[7];
    private string lastStatus;
    private int cheerIndex = 0;
    private string user_id;
    private SimpleJSON.JSONArray userInfo;
    /// <summary>
    /// The "matchinfo" node from the last 47-1 reply; the bracket builders and every click handler
    /// read final04user, final02user, final01user and id from it, so it must be set before any
    /// button is clicked.
    /// </summary>
    private SimpleJSON.JSONNode tmpMatchinfoInfo;
    /// <summary>
    /// attackerId, defenderId, fightType and these two nodes are shared scratch state, overwritten
    /// by whichever of the detail or cheer handlers ran last.
    /// </summary>
    private SimpleJSON.JSONNode attackerInfo;
    private SimpleJSON.JSONNode defenderInfo;
    private string match_id;
    private int refreshCoolTime = 0;//刷新冷却时间
    private int round;              //轮数
    private int roundTime;
    private SimpleJSON.JSONNode rewardInfo;
    public void init()
    {
        // The handler methods are found by these names, so each name registered here must match a
        // public method below and be removed again in Destroy.
        EventCenter.instance().asyn_add(this, "Php_47_1");
        EventCenter.instance().asyn_add(this, "Php_47_3");
        EventCenter.instance().asyn_add(this, "Php_47_8");            //查看对战详情

        Viewer.ReturnBtn.onClick.Add(new EventDelegate(this, "on_ReturnBtn_click", new EventData(this, null)));
        Viewer.refreshBtn.onClick.Add(new EventDelegate(this, "on_refreshBtn_click", new EventData(this, null)));
        Viewer.PKRewardsBtn.onClick.Add(new EventDelegate(this, "on_PKRewardsBtn_click", new EventData(this, null)));
        Viewer.reportBtn.onClick.Add(new EventDelegate(this, "on_reportBtn_click", new EventData(this, null)));
        Viewer.PKDetailReviewBtn.onClick.Add(new EventDelegate(this, "on_PKDetailReviewBtn_click", new EventData(this, null)));
        Viewer.personalReward.onClick.Add(new EventDelegate(this, "on_personalReward_click", new EventData(this, null)));
        Viewer.prizesBtn.onClick.Add(new EventDelegate(this, "on_prizesBtn_click", new EventData(this, null)));                    //查看对战后的奖励


        // The EventData name carries the button index as a string, which the handlers read back
        // with int.Parse(e.Name): 0 and 1 are the two semifinal pairs, 2 is the final.
        for (int i = 0; i < 3; i++)
        {
            Viewer.SeeFightDetails[i].onClick.Add(new EventDelegate(this, "on_SeeFightDetails_click", new EventData(this, i.ToString())));
        }
        for (int i = 0; i < 3; i++)
        {
            Viewer.prizes[i].onClick.Add(new EventDelegate(this, "on_prizes_click", new EventData(this, i.ToString())));
        }
        // The 47-1 reply arrives in Php_47_1, which builds the whole screen.
        RequestPKInfo();
    }

    /// <summary>
    /// Must remove the same three event names that init added.
    /// </summary>
    public void Destroy()
    {
        EventCenter.instance().remove(this, "Php_47_1");
        EventCenter.instance().remove(this, "Php_47_3");
        EventCenter.instance().remove(this, "Php_47_8");     
    }

    public void RequestPKInfo()
    {
        SimpleJSON.JSONNode sd = new SimpleJSON.JSONClass();

        sd["code"] = "47-1";

        sd["data"] = "";

        // The same request is sent again by bringReslut after a round ends, so Php_47_1 can run
        // many times while the screen is open.
        _root.NetProxyInc.send_to_socket_php(sd, true);
    }

    public void Socket_34_3(EventData e)
    {
        SimpleJSON.JSONNode data = e.Data as SimpleJSON.JSONNode;
        SimpleJSON.JSONNode content = data["content"];

        // Walks championInfo's final04user list for the user in the guess info; index stays 0 if
        // no entry matches.
        SimpleJSON.JSONNode sd = content["guessuserinfo"];

        int _cur_user_id = sd["user_id"].AsInt;

        int index = 0;
        for (int i = 0; i < 4; i++)
        {
            if (this.championInfo["final04user"][i].AsInt == _cur_user_id)
            {
                index = i;
                break;
            }
        }
    }

    public void Php_47_3(EventData e)
    {
    }
    //倒计时结束
    public void Socket_34_4(EventData e)
    {
        // Opens the view configured under "PKPrepare" when the server signals the countdown is
        // over.
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["PKPrepare"]);
    }

    public void Php_47_8(EventData e)
    {
        SimpleJSON.JSONNode data = e.Data as SimpleJSON.JSONNode;
        SimpleJSON.JSONNode content = data["content"];

        //打开查看详情
        C_CrossServerRoundDetail CrossServerRoundDetailController = new C_CrossServerRoundDetail();
        _root.MVCManagerInc.add_control("C_CrossServerRoundDetail",CrossServerRoundDetailController);
        
        
        // The new controller's Modeler is used right after add_control, so the setters run on it
        // before the page type is chosen.
        CrossServerRoundDetailController.Modeler.SetNeededInfo(content, tmpMatchinfoInfo, userInfo);
        
        SimpleJSON.JSONNode _paramNode = new SimpleJSON.JSONClass();
        // typevalue 1 and curClassIndex 4 are passed as they stand to pick the detail page.
        _paramNode["typevalue"].AsInt = 1;
        _paramNode["curClassIndex"].AsInt = 4;
        CrossServerRoundDetailController.Modeler.SetClickTypePage(_paramNode);

    }

    public void Php_47_1(EventData e)
    {
        // Refreshes the strength, copper and gold labels from the global user info on every reply.
        setTop();
        // Hidden first so a label shown earlier by bringReslut does not remain; only the "end"
        // branch below turns it on again.
        Viewer.CompeteOver.gameObject.SetActive(false);

        SimpleJSON.JSONNode data = e.Data as SimpleJSON.JSONNode;

        data = data["content"];
        	tmpMatchinfoInfo = data["matchinfo"];
					// Read again from e.Data because data was reassigned to the content node on
					// the line above; both paths reach the same championuserinfo.
					championInfo = (e.Data as SimpleJSON.JSONNode)["content"]["championuserinfo"];           //夺冠者信息
        
        match_id = (string)data["matchinfo"]["id"];
        
        championId = data["matchinfo"]["final01user"][0].AsInt;               //夺冠者Id
        
        pkStatus = (string)data["matchinfo"]["status"];

        lastStatus = pkStatus;

        player32Info = data["matchinfo"]["final32user"];
        
        remainsTime = data["matchinfo"]["remainseconds"].AsInt;

        userInfo = data["userlist"] as SimpleJSON.JSONArray;
        
        round = data["matchinfo"]["round"].AsInt;
        
        rewardInfo = data["matchinfo"]["rewarddata"];
        
        roundTime = data["matchinfo"]["roundremainseconds"].AsInt;
        
        // In both knockout stages the round and roundTime checks form one chain: round 1 with time
        // left, then any later round, then the remaining case; the last branch is reached only
        // when round is 1 or less and roundTime is exactly 0, for example round 1 with roundTime
        // 0.
        if (pkStatus == "final02")
        {
            //如果是第一轮
            if (round == 1 && roundTime > 0)
            {
                // In the semifinal's first round no fight detail exists yet, so the detail buttons
                // are hidden and the two semifinal cheer buttons are shown instead.
                Viewer.SeeFightDetails[0].gameObject.SetActive(false);
                Viewer.SeeFightDetails[1].gameObject.SetActive(false);
                Viewer.SeeFightDetails[2].gameObject.SetActive(false);
                //按钮显示
                Viewer.prizes[0].gameObject.SetActive(true);
                Viewer.prizes[1].gameObject.SetActive(true);
                Viewer.prizes[2].gameObject.SetActive(false);
                //上部查看详情按钮灰色不可用
                Viewer.PKDetailReviewBtn.gameObject.GetComponent<UIButton>().enabled = false;
                Viewer.PKDetailReviewBtn.gameObject.GetComponent<UIButton>().isEnabled = false;
                Viewer.PKDetailReviewBtn.gameObject.GetComponent<BoxCollider>().enabled = false;
                Viewer.PKDetailReviewBtn.gameObject.GetComponent<UISprite>().color = Color.blue;
            }
            else if (round > 1)
            {
                    Viewer.prizes[0].gameObject.SetActive(false);
                    Viewer.prizes[1].gameObject.SetActive(false);
                    Viewer.prizes[2].gameObject.SetActive(false);
                    Viewer.SeeFightDetails[0].gameObject.SetActive(true);
                Viewer.SeeFightDetails[1].gameObject.SetActive(true);
                Viewer.SeeFightDetails[2].gameObject.SetActive(false);
                    //上部查看详情按钮可用
                    Viewer.PKDetailReviewBtn.gameObject.GetComponent<UIButton>().enabled = true;
                    Viewer.PKDetailReviewBtn.gameObject.GetComponent<UIButton>().isEnabled = true;
                    Viewer.PKDetailReviewBtn.gameObject.GetComponent<BoxCollider>().enabled = true;
                    Viewer.PKDetailReviewBtn.gameObject.GetComponent<UISprite>().color = Color.white;
            }
            else if(round<4 && roundTime == 0)  
            {
                // Shows the round-over text and asks for fresh match info after two seconds; the
                // new reply runs this method again.
                StartCoroutine(bringReslut());
                
            }
            Viewer.CompeteNow.text = _root.getLanguageByCode(10395);
        }
        else if (pkStatus == "final01")
        {
            // Only the first two of the bracket lines are switched to the "leitai_0001" sprite
            // here; the "end" branch below switches all three.
            for (int i = 0; i < 2; i++)
            {
                Viewer.lines[i].spriteName = "leitai_0001";
                Viewer.lines[i].color = Color.white;
            }

            if (round == 1 && roundTime > 0)
            {
                Viewer.SeeFightDetails[0].gameObject.SetActive(true);
                Viewer.SeeFightDetails[1].gameObject.SetActive(true);
                Viewer.SeeFightDetails[2].gameObject.SetActive(false);
                Viewer.prizes[0].gameObject.SetActive(false);
                Viewer.prizes[1].gameObject.SetActive(false);
                // In the final's first round the two semifinal detail buttons and the final's
                // cheer button are shown.
                Viewer.prizes[2].gameObject.SetActive(true);
            }
            else if (round > 1)
            {
                // Indexes prizes with SeeFightDetails' length, so prizes needs at least as many
                // entries.
                for (int i = 0; i < Viewer.SeeFightDetails.Length; i++)
                {
                    Viewer.prizes[i].gameObject.SetActive(false);
                    Viewer.SeeFightDetails[i].gameObject.SetActive(true);
                }
            }
            else if (round < 4 && roundTime == 0)
            {
                StartCoroutine(bringReslut());
            }
            Viewer.CompeteNow.text = _root.getLanguageByCode(10395);
        }

        // The countdown is only started when none is running and time remains; because of the
        // else, the "end" layout below is applied only when that condition fails.
        if (!IsInvoking("timerCount") && roundTime>0)           //此界面只维持roundTime倒计时
        {
            // Calls timerCount at once and then every second, counting roundTime down.
            InvokeRepeating("timerCount", 0f, 1f);
            Viewer.CompeteContinue.gameObject.SetActive(true);
        }
        else if (pkStatus == "end")
        {
            for (int i = 0; i < 3; i++)
            {
                Viewer.lines[i].spriteName = "leitai_0001";
                Viewer.lines[i].color = Color.white;
            }

            Viewer.SeeFightDetails[0].gameObject.SetActive(true);
            Viewer.SeeFightDetails[1].gameObject.SetActive(true);
            Viewer.SeeFightDetails[2].gameObject.SetActive(true);
            Viewer.CompeteNow.text = _root.getLanguageByCode(10395);
            Viewer.CompeteContinue.gameObject.SetActive(false);
            (Viewer.CompeteOver.transform.GetComponent("UILabel") as UILabel).text = _root.getLanguageByCode(10901);
            Viewer.CompeteOver.gameObject.SetActive(true);
        }

        // Always passes the final04user list, and topFourInit goes on to the later stages by
        // pkStatus.
        topFourInit(data["matchinfo"]["final04user"]);
    }
    
    private IEnumerator bringReslut()
    {
        // Swaps the "continuing" display for the finished label with language code 10397, then
        // waits two seconds before asking for new match info.
        Viewer.CompeteContinue.active = false;
        (Viewer.CompeteOver.transform.GetComponent("UILabel") as UILabel).text = _root.getLanguageByCode(10397);//界面文字
        Viewer.CompeteOver.active = true;
        yield return new WaitForSeconds(2);
        // If the new reply still reports roundTime 0 in the first round, Php_47_1 starts this
        // coroutine again, so it repeats about every two seconds.
        RequestPKInfo();
      
    }

    public void topFourInit(SimpleJSON.JSONNode _data)
    {

        // Fills slots 0–3 from the four ids in _data, looking each one up in the user list for
        // name, strength and head picture.
        for (int i = 0; i < 4; i++)
        {
            SimpleJSON.JSONNode _userNode = getPlayerInfoById(_data[i].AsInt);
            usersID[i] = _userNode["user_id"].Value;
            Viewer.PlayersName[i].text = (string)_userNode["nickname"];
            Viewer.PlayersStrength[i].text = _root.getLanguageByCode(10906) + (string)_userNode["strength"];
            Viewer.PlayersName[i].transform.gameObject.SetActive(true);
            // The head picture path is "DialogHead/" plus the quanjiangpic column for the player's
            // hero_id, loaded under the "CrossServerFightOver" group.
            Viewer.PlayersPic[i].mainTexture = (Texture)SceneConfig.instance().LoadTexture("DialogHead/" + LoadHeadPicByHeroID(_userNode["hero_id"].AsInt), "CrossServerFightOver");
            Viewer.PlayersPic[i].MakePixelPerfect();
            //缩小一下
            Viewer.PlayersPic[i].transform.localScale = Vector3.one * 0.75f;
        }
        // Finalists exist from "final01" on and the champion only at "end", so each later stage is
        // drawn only when the status reaches it.
        if (pkStatus == "final01" || pkStatus == "end")
        {
            topTwoInit();
        }
    }

    public void topTwoInit()
    {
        SimpleJSON.JSONNode final04user = this.tmpMatchinfoInfo["final04user"];
        SimpleJSON.JSONNode final02user = this.tmpMatchinfoInfo["final02user"];
        SimpleJSON.JSONNode _userNode;

        // Pair i is slots 2i and 2i+1; the first of the pair won when its id equals
        // final02user[i]. Example: for i = 1, if final04user[2] equals final02user[1], slot 2 gets
        // the win badge and slot 3 the lose badge and a blue tint.
        for (int i = 0; i < 2; ++i)
        {
            if (final04user[2 * i].AsInt == final02user[i].AsInt)
            {
                Viewer.PlayersPic[2 * i + 1].color = new Color(0f, 0f, 1f, 1f);
                Viewer.PlayersPic[2 * i].color = Color.white;

                Viewer.PlayersLose[2 * i].gameObject.SetActive(false);
                Viewer.PlayersWin[2 * i + 1].gameObject.SetActive(false);
                Viewer.PlayersWin[2 * i].gameObject.SetActive(true);
                Viewer.PlayersLose[2 * i + 1].gameObject.SetActive(true);
            }
            else
            {
                Viewer.PlayersPic[2 * i].color = new Color(0f, 0f, 1f, 1f);
                Viewer.PlayersPic[2 * i + 1].color = Color.white;

                Viewer.PlayersLose[2 * i+1].gameObject.SetActive(false);
                Viewer.PlayersWin[2 * i ].gameObject.SetActive(false);
                Viewer.PlayersWin[2 * i + 1].gameObject.SetActive(true);
                Viewer.PlayersLose[2 * i ].gameObject.SetActive(true);

                
            }

        }

        // Finalists go into slots 4 and 5, and the two semifinal detail buttons get the
        // "leitai_0000" sprite and their colliders back.
        for (int i = 0; i < 2; i++)
        {
            _userNode = getPlayerInfoById(final02user[i].AsInt);
            usersID[i + 4] = _userNode["user_id"].Value;
            Viewer.PlayersPic[i + 4].mainTexture = (Texture)SceneConfig.instance().LoadTexture("DialogHead/" + LoadHeadPicByHeroID(_userNode["hero_id"].AsInt), "CrossServerFightOver");
            Viewer.PlayersPic[i + 4].MakePixelPerfect();
            //缩小一下
            Viewer.PlayersPic[i + 4].transform.localScale = Vector3.one * 0.75f;
            Viewer.PlayersName[i + 4].text = (string)_userNode["nickname"];
            Viewer.PlayersStrength[i + 4].text = _root.getLanguageByCode(10906) + (string)_userNode["strength"];
            Viewer.PlayersName[i + 4].transform.gameObject.SetActive(true);
            (Viewer.SeeFightDetails[i].gameObject.GetComponent("UISprite") as UISprite).spriteName = "leitai_0000";
            (Viewer.SeeFightDetails[i].gameObject.GetComponent("BoxCollider") as BoxCollider).enabled = true;

        }
        // Only at "end" does a champion exist to draw in slot 6.
        if (pkStatus == "end")
        {
            topOneInit();
        }
    }

    public void topOneInit()
    {
        SimpleJSON.JSONNode final02user = this.tmpMatchinfoInfo["final02user"];
        SimpleJSON.JSONNode final01user = this.tmpMatchinfoInfo["final01user"];
        // Same rule as the semifinals: slot 4 won if final02user[0] is the champion id, otherwise
        // slot 5 won.
        if (final02user[0].AsInt == final01user[0].AsInt)
        {
            Viewer.PlayersPic[5].color = new Color(0f, 0f, 1f, 1f);
            Viewer.PlayersPic[4].color = Color.white;

            Viewer.PlayersLose[4].gameObject.SetActive(false);
            Viewer.PlayersWin[5].gameObject.SetActive(false);
            Viewer.PlayersWin[4].gameObject.SetActive(true);
            Viewer.PlayersLose[5].gameObject.SetActive(true);
        }
        else
        {
            Viewer.PlayersPic[4].color = new Color(0f, 0f, 1f, 1f);
            Viewer.PlayersPic[5].color = Color.white;

            Viewer.PlayersLose[5].gameObject.SetActive(false);
            Viewer.PlayersWin[4].gameObject.SetActive(false);
            Viewer.PlayersWin[5].gameObject.SetActive(true);
            Viewer.PlayersLose[4].gameObject.SetActive(true);

        }
        // The champion goes into slot 6, and the final's detail button (index 2) is switched on
        // the same way as the semifinal ones.
        SimpleJSON.JSONNode _userNode = getPlayerInfoById(final01user[0].AsInt);
        usersID[ 6] = _userNode["user_id"].Value;
        Viewer.PlayersPic[6].mainTexture = (Texture)SceneConfig.instance().LoadTexture("DialogHead/" + LoadHeadPicByHeroID(_userNode["hero_id"].AsInt), "CrossServerFightOver");
        Viewer.PlayersPic[6].MakePixelPerfect();
        //缩小一下
        Viewer.PlayersPic[6].transform.localScale = Vector3.one * 0.85f;
        Viewer.PlayersName[6].text = (string)_userNode["nickname"];
        Viewer.PlayersStrength[6].text = _root.getLanguageByCode(10906) + (string)_userNode["strength"];
        Viewer.PlayersName[6].transform.gameObject.SetActive(true);
        (Viewer.SeeFightDetails[2].gameObject.GetComponent("UISprite") as UISprite).spriteName = "leitai_0000";
        (Viewer.SeeFightDetails[2].gameObject.GetComponent("BoxCollider") as BoxCollider).enabled = true;

        Viewer.Champion.gameObject.SetActive(true);
    }

    private SimpleJSON.JSONNode getPlayerInfoById(int _id)
    {
        // Scans the first 32 entries of userInfo by user_id and returns the first match, or null
        // when no entry matches.
        for (int i = 0; i < 32; i++)
        {
            SimpleJSON.JSONNode _userNode = userInfo[i];
            if (_userNode["user_id"].AsInt == _id)
            {
                return _userNode;
            }
        }
        return null;
    }




    #region 按钮
    public void on_ReturnBtn_click(EventData e)
    {
        
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["CrossServerFightPrepare"]); 
    }

    /// <summary>
    /// Sends 47-3 with the stored match_id; the reply goes to Php_47_3.
    /// </summary>
    public void on_refreshBtn_click(EventData e)
    {
        SimpleJSON.JSONNode sd = new SimpleJSON.JSONClass();

        sd["code"] = "47-3";

        sd["data"]["match_id"] = match_id;

        _root.NetProxyInc.send_to_socket_php(sd, true);

    }


    public void on_PKSilverPoolBtn_click(EventData e)
    {
        C_PKSilverPool PKSilverPoolController = new C_PKSilverPool();
        _root.MVCManagerInc.add_control("C_PKSilverPool", PKSilverPoolController);
    }
    
    //PK排名奖励
    public void on_PKRewardsBtn_click(EventData e)
    {

        C_CrossServerReward PKSRewardController = new C_CrossServerReward();
        _root.MVCManagerInc.add_control("C_CrossServerReward", PKSRewardController);
        
        // The reward data from the last 47-1 reply is set before SetItemData builds the items from
        // it.
        PKSRewardController.Modeler.SetRewardInfo(rewardInfo);
        
        PKSRewardController.Modeler.SetItemData();
    }

    //点击跳转至战报界面
    public void on_reportBtn_click( EventData e)
    {
        C_CrossServerFightReoprt CrossServerFightReoprtController = new C_CrossServerFightReoprt();
        _root.MVCManagerInc.add_control("C_CrossServerFightReoprt", CrossServerFightReoprtController);
    
        // The match info and id are handed over before ReportInfoRequest, which sends the request;
        // SetType gets 5 and 4 as they stand.
        CrossServerFightReoprtController.Modeler.SetNeedInfo(tmpMatchinfoInfo);
        CrossServerFightReoprtController.Modeler.Setmatch_id(match_id);
        CrossServerFightReoprtController.Modeler.SetType(5, 4);
        CrossServerFightReoprtController.Modeler.ReportInfoRequest();

    }
    //点击查看详情
    public void on_PKDetailReviewBtn_click(EventData e)
    {
        // GameObject.Find relies on the "CrossServerFight" object made by add_control_json on the
        // line above, so these two calls must stay in this order.
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["CrossServerFight"]);
				GameObject.Find("CrossServerFight").GetComponent<M_CrossServerFight>().setMark(0);
    }
    //PK个人奖励
    public void on_personalReward_click(EventData e)
    {
				C_CrossServerFightReward PKFightRewardController = new C_CrossServerFightReward();
				_root.MVCManagerInc.add_control("C_CrossServerFightReward",PKFightRewardController);

				// match_id and the user list are set before FightRewardRequest so the request and
				// its reply can use them.
				PKFightRewardController.Modeler.Setmatch_id(match_id);//设置比赛编号
				PKFightRewardController.Modeler.SetNeedInfo(userInfo,this);

				PKFightRewardController.Modeler.FightRewardRequest();

    }
    
    public void setTop()
    {
        SimpleJSON.JSONNode uidata = _root.UserInfo;
        Viewer.Strength.text = (string)uidata["strength"];
        Viewer.Copper.text = (string)uidata["copper"];
        Viewer.Gold.text = (string)uidata["gold"];
    }
    //查看奖励奖励
    public void on_prizesBtn_click(EventData e)
    {
        C_CrossServerFightPrizes prizesController = new C_CrossServerFightPrizes();
        _root.MVCManagerInc.add_control("C_CrossServerFightPrizes", prizesController);

        // Passes this model along with the user list and match info, then SetType(3, 4) and the
        // request are called in that order.
        prizesController.Modeler.SetUserInfo(userInfo, tmpMatchinfoInfo,this);
        prizesController.Modeler.SetType(3, 4);

        prizesController.Modeler.PrizesInfoRequest();

    }
    
    //查看上一轮对战详情
    public void on_SeeFightDetails_click(EventData e)
    {
        SimpleJSON.JSONNode final04user = this.tmpMatchinfoInfo["final04user"];
        SimpleJSON.JSONNode final02user = this.tmpMatchinfoInfo["final02user"];
        SimpleJSON.JSONNode final01user = this.tmpMatchinfoInfo["final01user"];
        // 0 and 1 pick the two semifinal pairs from final04user, 2 picks the final from
        // final02user; any other index leaves the previous ids and fightType in place.
        int curIndex = int.Parse(e.Name);

        if (curIndex == 0 || curIndex == 1)
        {
            this.attackerId = final04user[curIndex * 2].AsInt;  //这次对战中第一个玩家的attacker
            this.defenderId = final04user[curIndex * 2 + 1].AsInt;
            this.fightType = "final02";
        }
        else if (curIndex == 2)
        {
            this.attackerId = final02user[0].AsInt;
            this.defenderId = final02user[1].AsInt;
            this.fightType = "final01";
        }

        // Walks the whole user list, so if an id appears twice the last matching entry is kept.
        for (int i = 0; i < userInfo.Count; i++)
        {
            if (this.attackerId == userInfo[i]["user_id"].AsInt)
            {
                this.attackerInfo = userInfo[i];
            }
            if (this.defenderId == userInfo[i]["user_id"].AsInt)
            {
                this.defenderInfo = userInfo[i];
            }
        }

        SimpleJSON.JSONNode sd = new SimpleJSON.JSONClass();

        sd["code"] = "47-8";
        sd["data"]["match_id"] = match_id;
        sd["data"]["race"] = fightType;
        // Only the attacker's id is sent as race_user_id; the 47-8 reply is handled by Php_47_8.
        sd["data"]["race_user_id"] = attackerId.ToString();

        _root.NetProxyInc.send_to_socket_php(sd, true);

    }

    public void on_prizes_click(EventData e)
    {

        SimpleJSON.JSONNode final04user = this.tmpMatchinfoInfo["final04user"];
        SimpleJSON.JSONNode final02user = this.tmpMatchinfoInfo["final02user"];
        SimpleJSON.JSONNode final01user = this.tmpMatchinfoInfo["final01user"];
        // Picks the pair the same way as on_SeeFightDetails_click, but opens the cheer view
        // directly instead of asking the server.
        int curIndex = int.Parse(e.Name);

        if (curIndex == 0 || curIndex == 1)
        {
            this.attackerId = final04user[curIndex * 2].AsInt;  //这次viewer观战页面 第一个玩家的attacker
            this.defenderId = final04user[curIndex * 2 + 1].AsInt;
            this.fightType ="final02";
        }
        else if (curIndex == 2)
        {
            this.attackerId = final02user[0].AsInt;
            this.defenderId = final02user[1].AsInt;
            this.fightType = "final01";
        }

        for (int i = 0; i < userInfo.Count; i++)
        {
            if (this.attackerId == userInfo[i]["user_id"].AsInt)
            {
                this.attackerInfo = userInfo[i];
            }
            if (this.defenderId == userInfo[i]["user_id"].AsInt)
            {
                this.defenderInfo = userInfo[i];
            }
        }

        C_CrossServerFightCheer CrossServerFightCheer = new C_CrossServerFightCheer();
        _root.MVCManagerInc.add_control("C_CrossServerFightCheer",CrossServerFightCheer);
        // The match id is read from the stored match info, which holds the same value as match_id.
        CrossServerFightCheer.Modeler.setInfo(this.attackerInfo, this.defenderInfo, this.fightType,((string)tmpMatchinfoInfo["id"]));

    }

    #endregion
    public string LoadHeadPicByHeroID(int hero_id)
    {
        // Stays empty when no sg_hero row has this id; with several rows, the last row's
        // quanjiangpic is returned.
        string quanjiangpic = string.Empty;

        string sql = "SELECT * FROM sg_hero WHERE id = " + hero_id;
        SQLiteQuery qr = new SQLiteQuery(_root.ConnDBInc.DB, sql);

        while (qr.Step())
        {
            quanjiangpic = qr.GetString("quanjiangpic");
        }

        // The query is released only after the loop has read every row.
        qr.Release();

        return quanjiangpic;
    }
    
    void timerCount ()
    {
        // Each tick shows roundTime and then decrements it, and the timer stops on the first tick
        // that finds it below zero. Example: with roundTime 3 the label shows 3, 2, 1, 0 at 0–3 s,
        // and at 4 s CancelInvoke stops every Invoke on this object and bringReslut starts.
        if (roundTime < 0)
        {
            this.CancelInvoke();
            StartCoroutine(bringReslut());
        }
        else if (roundTime >= 0)
        {
            Viewer.LeftTime.text = StringUtil.getFormatTime(roundTime);
            roundTime--;
        }
        
    }
}
