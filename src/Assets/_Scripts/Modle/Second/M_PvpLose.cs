/*
 * Runs the PvP defeat screen: it shows both sides' names and fight power and any fixed resources
 * gained, then offers navigation buttons. getFileContent calls SetInfo first, which stores the
 * result and the selected point data from the battle proxy and picks the enemy id by code. The
 * confirm button uses that code to choose the return screen. The enemy squad button sends a socket
 * request with the enemy id and opens the squad view when the asynchronous 18-20 response arrives.
 */
using UnityEngine;

using SimpleJSON;

public class M_PvpLose : ModelBase {
    public V_PvpLose Viewer;
    public C_PvpLose Controler;

    //当前选中的关卡的数据(如果是征战比较特殊 是FightData)
    private JSONNode SelectPointData;
    //php返回给客户端的数据
    private JSONNode ResultData;

    //敌方id
    private int enemyId;

    //判断是否是查看对方阵容
    private bool viewOtherSquadListen = false;

    public void init() {
        // 敌方阵容
        EventCenter.instance().asyn_add(this, "Php_18_20");

        //分享按钮
        Viewer.SendFightReportBtn.onClick.Add(new EventDelegate(this, "on_SendFightReportBtn_click",new EventData(this,null)));
        //重新挑战按钮
        Viewer.ReplayBtn.onClick.Add(new EventDelegate(this, "on_ReplayBtn_click", new EventData(this, null)));
        //敌方阵容
        Viewer.EnemyHerosBtn.onClick.Add(new EventDelegate(this, "on_EnemyHerosBtn_click", new EventData(this, null)));
        //确定按钮
        Viewer.ConfirmBtn.onClick.Add(new EventDelegate(this, "on_ConfirmBtn_click", new EventData(this, null)));
        //强化英雄
        Viewer.HeroStrength.onClick.Add(new EventDelegate(this, "on_HeroStrength_click", new EventData(this, null)));
        //装备强化
        Viewer.EquipmentStrength.onClick.Add(new EventDelegate(this, "on_EquipmentStrength_click", new EventData(this, null)));
        //名将招募
        Viewer.FamousHero.onClick.Add(new EventDelegate(this, "on_FamousHero_click", new EventData(this, null)));
        //宠物喂养
        Viewer.PetFeed.onClick.Add(new EventDelegate(this, "on_PetFeed_click", new EventData(this, null)));

        playMusicOrNot();
    }

    // 播放失败音乐或怎样
    private void playMusicOrNot()
    {
        bool isPlayMusic = SceneConfig.instance().PlayMusic;
        if (isPlayMusic)
        {
            (Viewer.PvpLoseMusic.transform.GetComponent("UIPlaySound") as UIPlaySound).enabled = true;
        }
        else
        {
            (Viewer.PvpLoseMusic.transform.GetComponent("UIPlaySound") as UIPlaySound).enabled = false;
        }
    }

    // destroy 
    public void Destroy() {
    }

    // 获取返回data数据
    public void getFileContent(JSONNode data) {
        SetInfo(data);
        JSONNode fixedresource = data["content"]["fixedresource"];
        string temp = fixedresource;
        // When fixedresource converts to the string "null", the method returns early, so the purse
        // refresh and the enemy fight point below are skipped as well.
        if(temp == "null"){
            return;
        }
        Viewer.GotSilver.text = "+" + fixedresource["copper"];  
        // A missing key would leave "+" with no number, so the label is reset to "+0". The same is
        // done for exp.
        if(fixedresource["copper"] == null){
            Viewer.GotSilver.text = "+0";
        }  

        Viewer.GotExp.text = "+" + fixedresource["exp"];
        if(fixedresource["exp"] == null){
            Viewer.GotExp.text = "+0";
        }
        _root.RefreshPurse(data["content"]["purse"]);
        Viewer.EnemyFightPoint.text = data["content"]["strengthdata"]["defender"];
    }

    // 获取战斗界面展示的数据内容
    public void SetInfo(JSONNode ResultData) {
        this.ResultData  = ResultData;
        Viewer.MyName.text = _root.UserInfo["nickname"];
        Viewer.MyFightPoint.text = _root.UserInfo["strength"];
        SelectPointData = (_root.MVCManagerInc.get_model("C_BattleProxy") as M_BattleProxy).SelectPointData;
        // The id defaults to user_id. Code 27-3 uses army_id instead, and this id is what the
        // squad request sends.
        enemyId = SelectPointData["user_id"].AsInt;
        switch (SelectPointData["code"])
        {
            case "27-3":
                enemyId = SelectPointData["army_id"].AsInt;
            break;
            case "28-5" :
                enemyId = SelectPointData["user_id"].AsInt;
            break;
        }
        Viewer.EnemyName.text = SelectPointData["nickname"];        
    }

    // 确定按钮
    public void on_ConfirmBtn_click(EventData e) {
        SceneConfig.instance().PlayMainAudio();
        switch(SelectPointData["code"])
        {
            case "27-3":
                _root.MVCManagerInc.add_control_json(_root.MVCConfig["TreasureRobList"]);
                (_root.MVCManagerInc.get_model("C_TreasureRobList") as M_TreasureRobList).setRemainTime(ResultData["content"]["userinfo"]["truceremainseconds"].AsInt);
            break;
            case "28-5" :
                _root.MVCManagerInc.add_control_json(_root.MVCConfig["Arena"]);
            break;
            case "39-5" :
                _root.MVCManagerInc.add_control_json(_root.MVCConfig["Contest"]);
            break;
        }
    }

    // 查看对方阵容
    public void on_EnemyHerosBtn_click(EventData e) {
        // Set before sending, so that Php_18_20 acts on the reply.
        viewOtherSquadListen=true;
        // 发送读取阵容协议
        JSONNode param = new JSONClass();
        param["code"] = "18-20";
        param["data"] = new JSONClass();
        param["data"]["user_id"] = enemyId.ToString();
        _root.NetProxyInc.send_to_socket_php(param, true);
    }

    // 查看对方阵容的返回
    void Php_18_20(EventData _v)
    {
        if (!viewOtherSquadListen)
        {
            return;
        }
        // The flag is cleared before the view is built, so each request opens at most one squad
        // view.
        viewOtherSquadListen = false;
        
        C_Squad SquadControler = new C_Squad();
        SquadControler.BuildViewOtherSquad();
        // 初始化视图
        SquadControler.ViewOtherModeler.initData(_v.Data as JSONNode);
        // The close callback is empty, so closing the squad view leaves this screen as it is.
        SquadControler.ViewOtherModeler.confirm = new M_ViewOtherSquad.OnCloseCallBack(onVieweOtherSquadClose);
    }

    // 关闭回调
    void onVieweOtherSquadClose()
    { }

    // 向好友分享
    public void on_SendFightReportBtn_click(EventData e) {
        SceneConfig.instance().show_systemTips(_root.getLanguageByCode(ConstTextId.text_id_10024));
    }

    // 重新挑战
    public void on_ReplayBtn_click(EventData e) {
        Controler.hide();
        M_Battle m_battleInc = _root.MVCManagerInc.get_model("C_Battle") as M_Battle;
        // The defeat view is hidden before the battle model replays the fight.
        m_battleInc.replay();
    }

    // 强化英雄
    public void on_HeroStrength_click(EventData e) {
        SceneConfig.instance().PlayMainAudio();
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["Generals"]);
    }

    // 装备强化
    public void on_EquipmentStrength_click(EventData e) {
        // BagParam.bagType is set before the equipment bag opens.
        BagParam.bagType = 1;
        SceneConfig.instance().PlayMainAudio();
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["EquipBag"]);
    }

    // 名将招募
    public void on_FamousHero_click(EventData e) {
        if (SceneConfig.instance().checkSystemOpen(SystemType.FamousGeneral, true))
        {
            SceneConfig.instance().PlayMainAudio();
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["FamousGeneral"],false);
        }
    }

    // 宠物喂养
    public void on_PetFeed_click(EventData e)
    {
        // A disabled pet module shows a tip and stops before the system-open check. After the pet
        // screen opens, the pet entry in RedModeulesInfo is set to 0.
        if (!_root.Modules["pet"].AsBool)
        {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(ConstTextId.text_id_10071));
            return;
        }

        if (SceneConfig.instance().checkSystemOpen(SystemType.Pet, true))
        {
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["PetMain"]);
            _root.RedModeulesInfo["pet"].AsInt = 0;
        }
    }
}
