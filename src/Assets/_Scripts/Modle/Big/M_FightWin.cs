/*
 * Fills in the victory screen after a battle and sends the player on to the next screen when it is
 * closed. init wires both buttons to one click handler and sets up the victory music.
 * getFileContent then reads the server result, builds the reward icons, refreshes the purse and
 * the experience bar, and calls SetInfo last. SetInfo stores the selected point data from the
 * battle proxy, updates the copy models for each battle code, and sets the enemy name, stars and
 * difficulty icon. on_click later uses that stored code to choose where the confirm button goes.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using SimpleJSON;

public class M_FightWin : ModelBase {

    public V_FightWin Viewer;
    public C_FightWin Controler;

    //胜利界面,战后获得的奖励信息
    private SimpleJSON.JSONNode RewardInfo;

    //当前选中的关卡的数据(如果是征战比较特殊 是FightData)
    private SimpleJSON.JSONNode SelectPointData;

    // 初始化
    public void init() {
        // The string in each EventData becomes e.Name in on_click, so it must match a case label
        // there exactly.
        Viewer.ConfirmBtnClick.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "ConfirmBtnClick")));
        Viewer.ShareBtnClick.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "ShareBtnClick")));

        playMusicOrNot();
    }

    // 播放胜利音乐或怎样
    private void playMusicOrNot()
    {
        // Main audio is stopped here and only resumed by the confirm button, so the win sound
        // plays alone. Its UIPlaySound is enabled only when the PlayMusic setting is on.
        SceneConfig.instance().StopMainAudio();

        bool isPlayMusic = SceneConfig.instance().PlayMusic;
        if (isPlayMusic)
        {
            (Viewer.fightWinMusic.transform.GetComponent("UIPlaySound") as UIPlaySound).enabled = true;
        }
        else
        {
            (Viewer.fightWinMusic.transform.GetComponent("UIPlaySound") as UIPlaySound).enabled = false;
        }
    }

    // on click 
    private void on_click(EventData e) {
        switch (e.Name) { 
            case "ConfirmBtnClick" :
                SceneConfig.instance().PlayMainAudio();
                // SelectPointData is assigned in SetInfo, so this switch depends on getFileContent
                // having run first. For a code with no case, the main audio still resumes but no
                // screen is opened.
                switch(SelectPointData["code"])
                {
                    case "17-2" :
                    // A tutorial fight clears the flag once and returns to Home. A normal fight
                    // opens the copy node screen and then asks its model to check for story
                    // content.
                    if (_root.isNewUserFight)
                    {
                        _root.isNewUserFight = false;
                        _root.MVCManagerInc.add_control_json(_root.MVCConfig["Home"]);
                        SceneConfig.instance().checkShowNewSystem();
                    }
                    else
                    {
                        _root.MVCManagerInc.add_control_json(_root.MVCConfig["DuplicateNode"]);
                        (_root.MVCManagerInc.get_model("C_CopyPoint") as M_CopyPoint).check_story();
                        SceneConfig.instance().checkShowNewSystem();
                    }
                        break;

                    case "17-3" :
                        _root.MVCManagerInc.add_control_json(_root.MVCConfig["DuplicateOther"]);
                        break;

                    case "17-4" :
                        _root.MVCManagerInc.add_control_json(_root.MVCConfig["DuplicateOther"]);
                        break;

                    case "28-5" :
                        _root.MVCManagerInc.add_control_json(_root.MVCConfig["Arena"]);
                        break;

                    case "33-2" :
                        _root.MVCManagerInc.add_control_json(_root.MVCConfig["TrialTower"]);
                        (_root.MVCManagerInc.get_model("C_TrialTower") as M_TrialTower).isBattleReturn = true;
                        break;

                    case "33-7":
                        _root.MVCManagerInc.add_control_json(_root.MVCConfig["TrialTower"]);
                        break;

                    case "29-2":
                        _root.MVCManagerInc.add_control_json(_root.MVCConfig["Mineral"]);
                        break;

                    case "29-9" :
                        _root.MVCManagerInc.add_control_json(_root.MVCConfig["Mineral"]);
                        break;

                    case "29-4":
                        _root.MVCManagerInc.add_control_json(_root.MVCConfig["Mineral"]);
                        break;

                    case "11-6" :
                        _root.MVCManagerInc.add_control_json(_root.MVCConfig["Mail"]);
                        break;
                    default :
                        break;
                }
            break;

            case "ShareBtnClick" :
            // Sharing only shows a tip text; nothing is sent.
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(ConstTextId.text_id_10024));
            break;
        }
    }

    // get data information functions   ///
    #region

    // 获取返回data数据
    public void getFileContent(JSONNode data) {
        JSONNode goods = data["content"]["rewards"];
        RewardData rewardData = new RewardData();
        rewardData.init(_root, goods);
        List<JSONNode> goodsLists = rewardData.getRewardItems();
        // The raw itemlist is kept because initList reads each quantity from it by the same index
        // as goodsLists.
        JSONNode _goods = data["content"]["rewards"]["itemlist"];

        List<JSONNode> heroLists = rewardData.getRewardHeros();
        JSONNode _heros = data["content"]["rewards"]["herolist"];
        RewardInfo = rewardData.getRewardResourceInfo();

        // 更新玩家资源信息（并且检查玩家是否升级，如果升级把升级的提示的钩子打开）
        int _userLastLevel = _root.lastLevel;
        _root.RefreshPurse(data["content"]["purse"]);

        JSONNode _user = _root.UserInfo;
        if (_user["level"].AsInt > _userLastLevel)
        {
            Viewer.LevelupT.gameObject.SetActive(true);
        }

        //显示剩余的物品
        initList(heroLists, goodsLists, _goods, _heros);

        // 设置经验显示条
        int maxExp = _user["maxexp"].AsInt;
        int exp = _user["exp"].AsInt;
        // Multiplying by 1.0f forces float division. Integer division would give 0 for any exp
        // below maxExp, for example 300 / 1200 gives 0.25 only as a float.
        Viewer.ExpPerValue.value = exp * 1.0f / maxExp;

        // 设置其他信息
        SetInfo(data);
    }

    // 获取胜利界面的内容
    public void SetInfo(JSONNode ResultData) {
        // RewardInfo is read here, so it must already have been set by getFileContent.
        Viewer.GotSiviler.text = RewardInfo["copper"];
        Viewer.GotSoul.text = RewardInfo["herosoul"];
        Viewer.GotExp.text = RewardInfo["exp"];
        Viewer.Level.text = ResultData["content"]["purse"]["level"];

        // Assigned here and reused by on_click, so the confirm button depends on this call having
        // happened.
        SelectPointData = (_root.MVCManagerInc.get_model("C_BattleProxy") as M_BattleProxy).SelectPointData;

        // Only the non-tutorial 17-2 path replaces these two values. For every other code, strData
        // stays a new empty object and difficultyLevel stays 0.
        JSONNode strData = new JSONClass();
        int difficultyLevel = 0;
        switch (SelectPointData["code"])
        {
            case "17-2" :
            //如果是新手引导 不需要做记录
            if (!_root.isNewUserFight)
            {
                // 刷新当前副本 下一个可打副本
                M_CopyPoint CopyPointInc = _root.MVCManagerInc.get_model("C_CopyPoint") as M_CopyPoint;
                // The point data is read before refreshPointInfo applies the new pointlist, so the
                // stars come from the point as it was when selected.
                strData = CopyPointInc.getPointData();
                difficultyLevel = CopyPointInc.getDifficultyLevel();
                CopyPointInc.refreshPointInfo(ResultData["content"]["pointlist"] as JSONArray);

                // 更新精英副本信息
                M_Duplicate duplicate_model = _root.MVCManagerInc.get_model("C_Duplicate") as M_Duplicate;

                duplicate_model.refreshCopyData(ResultData["content"]["copylist"] as JSONArray);
                duplicate_model.refreshEliteCopy(ResultData["content"]["elitecopylist"] as JSONArray);
            }

            // The enemy name comes from the local point table for normal copies. Elite copies use
            // elitecopy_id and activity copies use activitycopy_id instead.
            setAmyName("SELECT * FROM sg_point WHERE id = " + SelectPointData["point_id"].AsInt);
            break;

            case "17-3" :
            {
                M_Duplicate duplicateM = _root.MVCManagerInc.get_model("C_Duplicate") as M_Duplicate;
                duplicateM.refreshEliteData(ResultData["content"]["elitecopy"]);
                duplicateM.refreshEliteCopy(ResultData["content"]["elitecopylist"] as JSONArray);

                setAmyName("SELECT * FROM sg_point WHERE id = " + SelectPointData["elitecopy_id"].AsInt);
            }
            break;

            case "17-4" :
            setAmyName("SELECT * FROM sg_activitycopy WHERE id = " + SelectPointData["activitycopy_id"].AsInt);
            // Activity copies overwrite the reward labels set above with "0" and show the level
            // from UserInfo instead of the purse. The activity list is refreshed only when the
            // result contains one.
            Viewer.GotSiviler.text = "0";
            Viewer.GotSoul.text = "0";
            Viewer.GotExp.text = "0";
            Viewer.Level.text = _root.UserInfo["level"];

            JSONNode actList = ResultData["content"]["activitycopylist"];
            if (actList != null)
            {
                (_root.MVCManagerInc.get_model("C_Duplicate") as M_Duplicate).refreshActivityCopy(actList as JSONArray);
            }
            break;

            case "28-5" :
            break;

            case "33-2" :
            // Trial tower fights take the enemy name straight from the selection data rather than
            // from the database.
            Viewer.EnemyName.text = SelectPointData["name"];
            break;

            case "33-7" :
            {
                Viewer.EnemyName.text = SelectPointData["name"];
            }
            break;
        }

        switch(difficultyLevel)
        {
            case (int)DifficultyLevel.Simple :
            Viewer.FightModeSimple.gameObject.SetActive(true);
            break;

            case (int)DifficultyLevel.Normal :
            Viewer.FightModeNormal.gameObject.SetActive(true);
            break;

            case (int)DifficultyLevel.Hard :
            Viewer.FightModeHard.gameObject.SetActive(true);
            break;

            default :
            break;
        }

        // A star is shown only when winstarN is 1, and it turns white only when passtimes is
        // greater than its index. For example, with all three winstars set and passtimes of 2,
        // stars 0 and 1 turn white and star 2 keeps its default color.
        int passtimes = strData["passtimes"].AsArray.Count;
        for(int i = 0 ; i < 3 ; i ++) {

            if(strData["winstar" + i].AsInt == 1) {
                Viewer.Stars[i].gameObject.SetActive(true);
                if(passtimes > i)
                {
                    Viewer.Stars[i].color = Color.white;
                }
            }
            else {
                Viewer.Stars[i].gameObject.SetActive(false);
            }
        }

        // This second pass overrides the star loop. A tutorial 17-2 fight shows the first star in
        // white. Elite, activity and trial tower codes show the simple mode icon and all three
        // stars, without changing their color.
        switch (SelectPointData["code"])
        {
            case "17-2" :
                if (_root.isNewUserFight)
                {
                    Viewer.Stars[0].gameObject.SetActive(true);
                    Viewer.Stars[0].color = Color.white;                    
                }
            break;

            case "17-3" :
                Viewer.FightModeSimple.gameObject.SetActive(true);
                Viewer.Stars[0].gameObject.SetActive(true);
                Viewer.Stars[1].gameObject.SetActive(true);
                Viewer.Stars[2].gameObject.SetActive(true);
            break;

            case "17-4" :
                Viewer.FightModeSimple.gameObject.SetActive(true);
                Viewer.Stars[0].gameObject.SetActive(true);
                Viewer.Stars[1].gameObject.SetActive(true);
                Viewer.Stars[2].gameObject.SetActive(true);
            break;

            case "33-2" :
                Viewer.FightModeSimple.gameObject.SetActive(true);
                Viewer.Stars[0].gameObject.SetActive(true);
                Viewer.Stars[1].gameObject.SetActive(true);
                Viewer.Stars[2].gameObject.SetActive(true);
            break;

            case "33-7" :
                Viewer.FightModeSimple.gameObject.SetActive(true);
                Viewer.Stars[0].gameObject.SetActive(true);
                Viewer.Stars[1].gameObject.SetActive(true);
                Viewer.Stars[2].gameObject.SetActive(true);
            break;

        }
    }

    // 根据数据库内容为敌方名字赋值
    private void setAmyName(string querySelect) {
        // Only the first row's name column is used. If no row matches, EnemyName keeps its
        // previous text, and the query is released either way.
        SQLiteQuery qr = new SQLiteQuery(_root.ConnDBInc.DB, querySelect);
        if (qr.Step()) {
            Viewer.EnemyName.text = qr.GetString("name");
        }

        qr.Release();
        qr = null;
    }

    // 显示剩余物品
    private void initList(List<JSONNode> heroLists, List<JSONNode> goodsLists, JSONNode _goods, JSONNode _heros) {
        
        // 将物品装入列表
        int goodsNumber = goodsLists.Count;

        Transform listsParent = Viewer.RewardsLists.transform;

        // Heroes are built first as item0 and onward. Goods continue the numbering, so 2 heroes
        // and 3 goods give item0 to item4.
        for(int i = 0 ; i < heroLists.Count ; i ++) {
            JSONNode item = heroLists[i];

            Transform componentParent = (UnityEngine.Object.Instantiate(Viewer.RewardsItem) as Transform);
            componentParent.name = "item" + i;    
            componentParent.parent = listsParent;
            componentParent.localPosition = Vector3.zero;
            componentParent.localScale = Vector3.one;

            C_CommonIcon iconControler = new C_CommonIcon();
            iconControler.Build(componentParent.gameObject, transform);
            int quality = item["info"]["stars"].AsInt;
            // Hero rewards always use the general item type and a fixed quantity of "1".
            iconControler.Modeler.setUIInfo((int)ItemType.kGeneral, item["icon"], item["iconbg"], quality, item["name"], "1", item["info"]);
        }

        for(int i = 0 ; i < goodsNumber ; i ++) {
            JSONNode item = goodsLists[i];

            Transform componentParent = (UnityEngine.Object.Instantiate(Viewer.RewardsItem) as Transform);
            componentParent.name = "item" + (i + heroLists.Count);    
            componentParent.parent = listsParent;
            componentParent.localPosition = Vector3.zero;
            componentParent.localScale = Vector3.one;

            C_CommonIcon iconControler = new C_CommonIcon();
            iconControler.Build(componentParent.gameObject, transform);
            int quality = item["info"]["stars"].AsInt;
            // goodsLists[i] is paired with entry i of the raw itemlist, so this relies on both
            // lists being in the same order.
            iconControler.Modeler.setUIInfo(item["type"].AsInt, item["icon"], item["iconbg"], quality, item["name"], _goods[i]["quantity"], item["info"]);
        }

        // Reposition lays out all the icons once, after every child has been added.
        Viewer.RewardsLists.Reposition();
    }
    #endregion

    // destroy 
    public void Destroy() {
    }

}
