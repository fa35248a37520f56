/*
 * Drives the main hub screen by binding the hub buttons to handlers, keeping red-dot badges and
 * button visibility in step with server-supplied JSON, and showing countdown text for two timed
 * features. init must run once the Viewer widgets exist. It subscribes to two EventCenter messages
 * and, one frame later, to two countdown delegates on the people-info model; Destroy undoes all
 * four. Badge state is read from the shared _root.RedModeulesInfo node, and several click handlers
 * write zero back into it so a later refresh keeps the badge off. Many click handlers follow one
 * pattern: refuse with a tip when the server module flag is off, pass a system-open check, then
 * add the window's control through MVCManagerInc and clear its badge.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Holds no state of its own beyond the Viewer and Controler references; everything it shows is
/// read from shared _root JSON nodes and written straight into Viewer widgets.
/// </summary>
public class M_MainScene : ModelBase {

    /// <summary>
    /// View whose buttons, labels and badge objects every method here reads or toggles; it must be
    /// assigned before init, since init dereferences it on its first line.
    /// </summary>
    public V_MainScene Viewer;

    public C_MainScene Controler;

    public M_MainScene()
        : base() {

    }

    public void init() {
        // Handlers are bound by name string, so renaming a handler means changing its string here
        // too, or the button is left with nothing to call.
        Viewer.GeneralsBtn.onClick.Add(new EventDelegate(this, "on_GeneralsBtn_click", new EventData(this, null)));
        Viewer.EquipBagBtn.onClick.Add(new EventDelegate(this, "on_EquipBagBtn_click", new EventData(this, null)));
        Viewer.SignInBtn.onClick.Add(new EventDelegate(this, "on_SignInBtn_click", new EventData(this, null)));
        Viewer.LoginDayBtn.onClick.Add(new EventDelegate(this, "on_LoginDayBtn_click", new EventData(this, null)));
        Viewer.LevelGiftBtn.onClick.Add(new EventDelegate(this, "on_LevelGiftBtn_click", new EventData(this, null)));
        Viewer.RefineBtn.onClick.Add(new EventDelegate(this, "on_RefineBtn_click", new EventData(this, null)));
        Viewer.MailBtn.onClick.Add(new EventDelegate(this, "on_MailBtn_click", new EventData(this, null)));
        Viewer.ChatBtn.onClick.Add(new EventDelegate(this, "on_ChatBtn_click", new EventData(this, null)));
        Viewer.MenuBtn.onClick.Add(new EventDelegate(this, "on_MenuBtn_click", new EventData(this, null)));
        Viewer.FriendBtn.onClick.Add(new EventDelegate(this, "on_FriendBtn_click", new EventData(this, null)));
        Viewer.DestinyBtn.onClick.Add(new EventDelegate(this, "on_DestinyBtn_click", new EventData(this, null)));
        Viewer.GuildBtn.onClick.Add(new EventDelegate(this, "on_GuildBtn_click", new EventData(this, null)));
        Viewer.TaskBtn.onClick.Add(new EventDelegate(this, "on_TaskBtn_click", new EventData(this, null)));
        Viewer.FamousGeneralBtn.onClick.Add(new EventDelegate(this, "on_FamousGeneralBtn_click", new EventData(this, null)));
        Viewer.AstrologyBtn.onClick.Add(new EventDelegate(this, "on_AstrologyBtn_click", new EventData(this, null)));
        Viewer.WonderfulActivityBtn.onClick.Add(new EventDelegate(this, "on_WonderfuActivityBtn_click", new EventData(this, null)));
        Viewer.FightSoulBtn.onClick.Add(new EventDelegate(this, "on_FightSoulBtn_click", new EventData(this, null)));
        Viewer.RankingBtn.onClick.Add(new EventDelegate(this, "on_RankingBtn_click", new EventData(this, null)));
        Viewer.PetBtn.onClick.Add(new EventDelegate(this, "on_PetBtn_click", new EventData(this, null)));
        Viewer.RechargeBtn.onClick.Add(new EventDelegate(this, "on_RechargeBtn_click", new EventData(this, null)));
        Viewer.RewardCenter.onClick.Add(new EventDelegate(this, "on_RewardCenter_click", new EventData(this, null)));
        Viewer.LimitLottery.onClick.Add(new EventDelegate(this, "on_LimitLottery_click", new EventData(this, null)));
        Viewer.AdviceBtn.onClick.Add(new EventDelegate(this, "on_AdviceBtn_click", new EventData(this, null)));
        Viewer.UserCenter.onClick.Add(new EventDelegate(this, "on_UserCenter_click", new EventData(this, null)));
        // The login-day card button shares the login-day handler, so both buttons open the same
        // LoginDays window behind the same opengift check.
        Viewer.LoginDayCardBtn.onClick.Add(new EventDelegate(this, "on_LoginDayBtn_click", new EventData(this, null)));
        Viewer.FirstRechargeBtn.onClick.Add(new EventDelegate(this, "on_FirstRechargeBtn_click", new EventData(this, null)));
        Viewer.MonthGiftBtn.onClick.Add(new EventDelegate(this, "on_MonthGiftBtn_click", new EventData(this, null)));
        Viewer.GrowthBtn.onClick.Add(new EventDelegate(this, "on_GrowthBtn_click", new EventData(this, null)));
        Viewer.MonthSigninBtn.onClick.Add(new EventDelegate(this, "on_MonthSigninBtn_click", new EventData(this, null)));
        Viewer.CrossWarBtn.onClick.Add(new EventDelegate(this, "on_CrossWarBtn_click", new EventData(this, null)));
        Viewer.ClassWarBtn.onClick.Add(new EventDelegate(this, "on_ClassWarBtn_click", new EventData(this, null)));
        Viewer.FaceBookGiftBtn.onClick.Add(new EventDelegate(this, "On_FaceBookGiftBtn_Click", new EventData(this, null)));
        
        // Both registrations are keyed by method name; Destroy removes exactly these two, so any
        // subscription added here needs a matching remove there.
        EventCenter.instance().asyn_add(this, "redTipsInfo");
        EventCenter.instance().asyn_add(this, "setLoginDaysInfo");

        // The calls below paint the initial state once. redTipsInfo and setLoginDaysInfo get null
        // because neither reads its EventData argument.
        setOnlineBtnActive(true);
        redTipsInfo(null);
        // Started as a coroutine so its body runs after a one-frame wait.
        StartCoroutine(setArmyFightInfo());
        setLoginDaysInfo(null);
        checkModelOpen();
        // checkReview runs after checkModelOpen, so its SetActive calls on the UpBtns and
        // BottomBtns containers are the last word on those groups.
        checkReview();
        checkScenes();

    }

    /// <summary>
    /// Must be called when the scene is torn down: it undoes both EventCenter registrations and
    /// both countdown delegates. Without it the shared models would keep invoking methods that
    /// write into this view after it is gone.
    /// </summary>
    public void Destroy() {
        EventCenter.instance().remove(this, "redTipsInfo");
        EventCenter.instance().remove(this, "setLoginDaysInfo");

        setOnlineBtnActive(false);
        M_PeopleInfo model = _root.MVCManagerInc.get_model("C_PeopleInfo") as M_PeopleInfo;
        if (model != null) {
            // Removing a delegate that was never added is a no-op in C#, so this also works if
            // Destroy runs before the coroutine has subscribed.
            model.ArmyFightTime -= amryCountDown;
            model.LoginDaysTime -= loginDaysCountDown;
        }
    }

    /// <summary>
    /// Forwards the show/hide flag to the people-info model; init passes true and Destroy passes
    /// false, and nothing happens if that model is not registered.
    /// </summary>
    private void setOnlineBtnActive(bool _active) {
        M_PeopleInfo model = _root.MVCManagerInc.get_model("C_PeopleInfo") as M_PeopleInfo;

        if (model != null) {
            model.setOnlineBtnShowHide(_active);
        }
    }

    private void checkReview() {
        // Read through SceneConfig's root config; the click handlers below read the same key the
        // same way to pick their refusal tip.
        bool isReview = SceneConfig.instance()._root.Config["IsReview"].AsBool;
        if (isReview) {
            // Review mode hides both regular button groups and shows two standalone buttons
            // instead. Those buttons are bound only here, so outside review mode they have no
            // handlers; the settings button reuses the menu handler.
            Viewer.UpBtns.SetActive(false);
            Viewer.BottomBtns.SetActive(false);

            Viewer.ReviewRechargeBtn.gameObject.SetActive(true);
            Viewer.ReviewSettingBtn.gameObject.SetActive(true);


            Viewer.ReviewRechargeBtn.onClick.Add(new EventDelegate(this, "on_ReviewRechargeBtn_click", new EventData(this, null)));
            Viewer.ReviewSettingBtn.onClick.Add(new EventDelegate(this, "on_MenuBtn_click", new EventData(this, null)));

        } else {
            Viewer.UpBtns.SetActive(true);
            Viewer.BottomBtns.SetActive(true);
        }
    }

    private void checkScenes() {
        // Only ids 0 and 1 are handled. Id 0 shows Bg[0] and hides both NewYears objects; id 1
        // shows Bg[1] plus both NewYears objects. Any other id matches no case and leaves all four
        // objects as the scene was built.
        int id = _root.Config["ScenesBgId"].AsInt;
        switch (id) {
            case 0: {
                Viewer.Bg[0].SetActive(true);
                Viewer.Bg[1].SetActive(false);
                Viewer.NewYears[0].SetActive(false);
                Viewer.NewYears[1].SetActive(false);
                break;
            }
            case 1: {
                Viewer.Bg[1].SetActive(true);
                Viewer.Bg[0].SetActive(false);
                Viewer.NewYears[0].SetActive(true);
                Viewer.NewYears[1].SetActive(true);
                break;
            }
        }
    }

    private void checkModelOpen() {
        //用户中心显示隐藏
        Viewer.UserCenter.gameObject.SetActive(_root.Config["ShowUserCenter"].AsBool);
        //神将显示隐藏
        bool isOpen = SceneConfig.instance().checkSystemOpen(SystemType.Pet, false);
        // The pet button's visibility uses checkSystemOpen with false as the second argument,
        // while the pet click handler passes true for the same system.
        Viewer.PetBtn.gameObject.SetActive(isOpen);
    }

    // 军团战
    IEnumerator setArmyFightInfo() {
        // Yielding a plain value makes Unity resume on the next frame, so the countdown
        // subscriptions and tip text are applied one frame after init.
        yield return 1;
        SimpleJSON.JSONNode _info = _root.TeamFightInfo;
        M_PeopleInfo people = _root.MVCManagerInc.get_model("C_PeopleInfo") as M_PeopleInfo;
        if (people != null)
        {
            // The people-info model invokes these delegates with the remaining time, and the
            // handlers overwrite the tip labels on every call.
            people.ArmyFightTime += amryCountDown;
            people.LoginDaysTime += loginDaysCountDown;
        }
        // Tips are filled only when the fight info is present and the teamfight module is on;
        // every other branch blanks both labels. Status "prepare" picks code 10549 and leaves the
        // time label for the countdown to fill, while any other status picks 10550 and blanks the
        // time label.
        if (_info != null && !_root.json_is_null(_info)) {
            if (_root.Modules["teamfight"].AsBool) {
                if (_info["status"].Value == "prepare") {
                    Viewer.ArmyFightTips.text = _root.getLanguageByCode(10549);
                } else {
                    Viewer.ArmyFightTips.text = _root.getLanguageByCode(10550);
                    Viewer.ArmyFightTimeTips.text = string.Empty;
                }
            } else {
                Viewer.ArmyFightTips.text = string.Empty;
                Viewer.ArmyFightTimeTips.text = string.Empty;
            }
        } else {
            Viewer.ArmyFightTips.text = string.Empty;
            Viewer.ArmyFightTimeTips.text = string.Empty;
        }
    }
    // 军团战 倒计时
    void amryCountDown(string _state, int _time) {
        // Each tick rewrites both the formatted time and the tip, using the same
        // prepare-versus-other split as setArmyFightInfo, so the tip follows state changes during
        // a countdown.
        Viewer.ArmyFightTimeTips.text = StringUtil.getFormatTime(_time);

        if (_state == "prepare") {
            Viewer.ArmyFightTips.text = _root.getLanguageByCode(10549);
        } else {
            Viewer.ArmyFightTips.text = _root.getLanguageByCode(10550);
        }
    }
    /// <summary>
    /// 设置登录送苍藤
    /// </summary>
    /// <param name="e"></param>
    void setLoginDaysInfo(EventData e) {
        // Runs at init and on every setLoginDaysInfo event. With info present and opengift on,
        // status "finished" hides the card button and "completed" sets its tip to code 10327; any
        // other status changes nothing and leaves the tip to loginDaysCountDown.
        SimpleJSON.JSONNode _info = _root.LoginDaysInfo;
        if (_info != null && !_root.json_is_null(_info) && _root.Modules["opengift"].AsBool) {
            string status = _info["purplecard"]["status"].Value;
            if (status == "finished") {
                Viewer.LoginDayCardBtn.gameObject.SetActive(false);
            } else if (status == "completed") {
                Viewer.LoginDayCardTips.text = _root.getLanguageByCode(10327);
            }
        }
    }
    // 登录送苍藤 倒计时
    void loginDaysCountDown(int _time) {
        // Overwrites the card tip on each tick, so whichever of this and setLoginDaysInfo writes
        // last decides what the tip shows.
        Viewer.LoginDayCardTips.text = StringUtil.getFormatTime(_time);
    }
    // 红点提示
    public void redTipsInfo(EventData e) {
        // Each block acts only when its key is in the payload: SimpleJSON's node for a missing key
        // compares equal to null, so absent keys leave their widgets as they were. Most keys drive
        // only a badge, with a positive count showing it and zero or negative hiding it.
        bool isRed;
        SimpleJSON.JSONNode _info = _root.RedModeulesInfo;
        if (_info["hero"] != null) {
            isRed = _info["hero"].AsInt > 0;
            Viewer.GeneralsRed.SetActive(isRed);
        }
        if (_info["equip"] != null) {
            isRed = _info["equip"].AsInt > 0;
            Viewer.EquipRed.SetActive(isRed);
        }
        if (_info["pet"] != null) {
            isRed = _info["pet"].AsInt > 0;
            Viewer.PetRed.SetActive(isRed);
        }
        if (_info["team"] != null) {
            isRed = _info["team"].AsInt > 0;
            Viewer.TeamRed.SetActive(isRed);
        }
        if (_info["friend"] != null) {
            isRed = _info["friend"].AsInt > 0;
            Viewer.FriendRed.SetActive(isRed);
        }
        if (_info["WonderfulActivityRed"] != null) {
            isRed = _info["WonderfulActivityRed"].AsInt > 0;
            Viewer.WonderfulActivityRed.SetActive(isRed);
        }
        if (_info["mail"] != null) {
            isRed = _info["mail"].AsInt > 0;
            Viewer.MailRed.SetActive(isRed);
        }
        if (_info["chat"] != null) {
            isRed = _info["chat"].AsInt > 0;
            Viewer.ChatRed.SetActive(isRed);
        }
        if (_info["dailytask"] != null) {
            isRed = _info["dailytask"].AsInt > 0;
            Viewer.DailytaskRed.SetActive(isRed);
        }
        // logindaysreward carries three states in one number. Example: 3 shows the badge and the
        // login-day button; 0 shows the login-day button with no badge; -1 hides the badge and the
        // login-day button and shows the month sign-in button instead.
        if (_info["logindaysreward"] != null) {
            isRed = _info["logindaysreward"].AsInt > 0;
            Viewer.LogindaysRed.SetActive(isRed);
            
            isRed = _info["logindaysreward"].AsInt < 0;
            Viewer.LoginDayBtn.gameObject.SetActive(!isRed);
            Viewer.MonthSigninBtn.gameObject.SetActive(isRed);
        }
        if (_info["levelgiftreward"] != null) {
            isRed = _info["levelgiftreward"].AsInt > 0;
            Viewer.LevelgiftRed.SetActive(isRed);
        }
        if (_info["successionsreward"] != null) {
            isRed = _info["successionsreward"].AsInt > 0;
            Viewer.SuccessionsRed.SetActive(isRed);
        }
        // This key drives the same badge as WonderfulActivityRed and is checked later, so it wins
        // when both are present. Example: WonderfulActivityRed 2 with limitactivity 0 ends with
        // the badge hidden.
        if (_info["limitactivity"] != null) {
            isRed = _info["limitactivity"].AsInt > 0;
            Viewer.WonderfulActivityRed.SetActive(isRed);
        }
        // The reward center button is shown only while its count is positive, so the button and
        // its badge appear and disappear together.
        if (_info["reward"] != null) {
            isRed = _info["reward"].AsInt > 0;
            Viewer.RewardCenterRed.SetActive(isRed);

            Viewer.RewardCenter.gameObject.SetActive(isRed);
        }
        // A negative limitrotary hides the lottery button, zero keeps the button without a badge,
        // and a positive count shows both.
        if (_info["limitrotary"] != null) {
            isRed = _info["limitrotary"].AsInt > 0;
            Viewer.LimitLotteryRed.SetActive(isRed);

            isRed = _info["limitrotary"].AsInt < 0;
            Viewer.LimitLottery.gameObject.SetActive(!isRed);
        }
        // firstrecharge swaps two buttons instead of driving a badge. A positive value shows the
        // first-recharge button and hides the regular recharge button; zero or negative does the
        // reverse.
        if (_info["firstrecharge"] != null) {
            isRed = _info["firstrecharge"].AsInt > 0;
            Viewer.FirstRechargeBtn.gameObject.SetActive(isRed);
            Viewer.RechargeBtn.gameObject.SetActive(!isRed);
        }
        if (_info["monthsignin"] != null) {
            isRed = _info["monthsignin"].AsInt > 0;
            Viewer.MonthSigninRed.SetActive(isRed);
        }
        // growthplan follows the same three-state rule as limitrotary: positive shows the badge,
        // zero keeps the button without it, negative hides the button.
        if (_info["growthplan"] != null) {
            isRed = _info["growthplan"].AsInt > 0;
            Viewer.GrowthRed.gameObject.SetActive(isRed);

            isRed = _info["growthplan"].AsInt < 0;
            Viewer.GrowthBtn.gameObject.SetActive(!isRed);
        }
    }

    /// <summary>
    /// Hands off to the platform SDK's user-center screen; checkModelOpen shows the button only
    /// when the ShowUserCenter config flag is set.
    /// </summary>
    public void on_UserCenter_click(EventData e) {
        EldaRaSDK.showCenterEldaRaSDK();
    }
    /// <summary>
    /// Opens the activity window, then asks its model to select activity "1". The model is looked
    /// up after add_control_json, so that call must have registered it; otherwise the cast yields
    /// null and the call throws.
    /// </summary>
    public void on_FirstRechargeBtn_click(EventData e) {
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["WonderfulActivity"]);
        (_root.MVCManagerInc.get_model("C_WonderfulActivity") as M_WonderfulActivity).returnActivity("1");
    }
    /// <summary>
    /// Same open-then-select sequence, selecting activity "16".
    /// </summary>
    public void on_MonthGiftBtn_click(EventData e) {
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["WonderfulActivity"]);
        (_root.MVCManagerInc.get_model("C_WonderfulActivity") as M_WonderfulActivity).returnActivity("16");
    }
    /// <summary>
    /// Also reached from the month sign-in button, which redTipsInfo shows in place of the
    /// login-day button when logindaysreward is negative; selects activity "7".
    /// </summary>
    public void on_MonthSigninBtn_click(EventData e) {
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["WonderfulActivity"]);
        (_root.MVCManagerInc.get_model("C_WonderfulActivity") as M_WonderfulActivity).returnActivity("7");
    }
    /// <summary>
    /// Same open-then-select sequence for the growth-plan button, selecting activity "2".
    /// </summary>
    public void on_GrowthBtn_click(EventData e) {
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["WonderfulActivity"]);
        (_root.MVCManagerInc.get_model("C_WonderfulActivity") as M_WonderfulActivity).returnActivity("2");
    }
    // 排行榜
    public void on_RankingBtn_click(EventData e) {
        // Built by constructing the control directly instead of from MVCConfig, then configured
        // through its Modeler after registration with view flag false and ranking type 1.
        C_RankingWindow control = new C_RankingWindow();
        _root.MVCManagerInc.add_control("C_RankingWindow", control); //创建控制层
        control.Modeler.setView(false);
        control.Modeler.setRankingType(1);
    }

    // 武将
    public void on_GeneralsBtn_click(EventData _ED) {
        // Clears the hero badge both on screen and in RedModeulesInfo, so a later redTipsInfo
        // refresh keeps it off until new data raises the count. checkNextNode is sent
        // asynchronously after the window is added.
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["Generals"]);
        EventCenter.instance().asyn_send(this, "checkNextNode");
        Viewer.GeneralsRed.SetActive(false);
        _root.RedModeulesInfo["hero"].AsInt = 0;
    }

    // 装备
    public void on_EquipBagBtn_click() {
        // This is the refusal pattern used by most handlers below. If the module flag is off, show
        // code 1017 in review mode or 10071 otherwise, and return without opening anything.
        if (!_root.Modules["equip"].AsBool) {
            bool isReview = SceneConfig.instance()._root.Config["IsReview"].AsBool;
            if (isReview) {
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(1017));
            } else {
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
            }
            return;
        }
        // BagParam.bagType is static and is set before the control is added, so it already holds 1
        // when the bag window is created.
        BagParam.bagType = 1;
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["EquipBag"]);
        Viewer.EquipRed.SetActive(false);
        _root.RedModeulesInfo["equip"].AsInt = 0;
    }

    // 签到
    public void on_SignInBtn_click(EventData e) {
        // Two gates apply: the signgift module flag first, then checkSystemOpen with true. Only
        // when both pass is the window opened and the SuccessionsRed badge hidden, which
        // redTipsInfo drives from successionsreward.
        if (!_root.Modules["signgift"].AsBool) {
            bool isReview = SceneConfig.instance()._root.Config["IsReview"].AsBool;
            if (isReview) {
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(1017));
            } else {
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
            }
            return;
        }
        if (SceneConfig.instance().checkSystemOpen(SystemType.Sign, true))
        { 
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["SignIn"]);
            EventCenter.instance().asyn_send(this, "checkNextNode");
            Viewer.SuccessionsRed.SetActive(false);
        }
    }

    // 充值
    public void on_RechargeBtn_click(EventData e) {
        // Constructed directly and registered under "C_Recharge"; unlike the review-mode recharge
        // handler, this one also sends checkNextNode.
        C_Recharge control = new C_Recharge();
        _root.MVCManagerInc.add_control("C_Recharge", control); //创建控制层
        EventCenter.instance().asyn_send(this, "checkNextNode");
    }

    // 登录送
    public void on_LoginDayBtn_click(EventData e) {
        if (!_root.Modules["opengift"].AsBool) {
            bool isReview = SceneConfig.instance()._root.Config["IsReview"].AsBool;
            if (isReview) {
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(1017));
            } else {
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
            }
            return;
        }
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["LoginDays"]);

        // Only the widget is hidden; the logindaysreward count stays, so the next redTipsInfo run
        // shows the badge again if the count is still positive.
        Viewer.LogindaysRed.SetActive(false);
    }

    // 等级礼包
    public void on_LevelGiftBtn_click(EventData e) {
        if (!_root.Modules["levelgift"].AsBool) {
            bool isReview = SceneConfig.instance()._root.Config["IsReview"].AsBool;
            if (isReview) {
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(1017));
            } else {
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
            }
            return;
        }
        if (SceneConfig.instance().checkSystemOpen(SystemType.LevelGift, true)) {
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["LevelGift"]);
            EventCenter.instance().asyn_send(this, "checkNextNode");

            // Clears only the on-screen badge; levelgiftreward in RedModeulesInfo is left, so a
            // refresh with a positive count shows it again.
            Viewer.LevelgiftRed.SetActive(false);
        }
    }
    //回馈礼包
    public void on_RefineBtn_click(EventData e) {
        // Gated by the refund module flag and the Refine system check; opens the Refine window
        // without touching any badge.
        if (!_root.Modules["refund"].AsBool) {
            bool isReview = SceneConfig.instance()._root.Config["IsReview"].AsBool;
            if (isReview) {
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(1017));
            } else {
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
            }
            return;
        }
        if (SceneConfig.instance().checkSystemOpen(SystemType.Refine, true)) {
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["Refine"]);
            EventCenter.instance().asyn_send(this, "checkNextNode");
        }
    }
    // 邮件
    public void on_MailBtn_click(EventData e) {
        if (!_root.Modules["mail"].AsBool) {
            bool isReview = SceneConfig.instance()._root.Config["IsReview"].AsBool;
            if (isReview) {
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(1017));
            } else {
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
            }
            return;
        }
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["Mail"]);
        Viewer.MailRed.SetActive(false);
        // Zeroing the shared count as well as hiding the badge keeps redTipsInfo from showing it
        // again on the next refresh.
        _root.RedModeulesInfo["mail"].AsInt = 0;
    }

    // 聊天
    public void on_ChatBtn_click(EventData e) {
        if (!_root.Modules["chat"].AsBool) {
            bool isReview = SceneConfig.instance()._root.Config["IsReview"].AsBool;
            if (isReview) {
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(1017));
            } else {
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
            }
            return;
        }
        // Chat is built by constructing C_Chat directly instead of from MVCConfig; its badge is
        // cleared in both the view and RedModeulesInfo.
        C_Chat control = new C_Chat();
        _root.MVCManagerInc.add_control("C_Chat", control); //创建控制层
        Viewer.ChatRed.SetActive(false);
        _root.RedModeulesInfo["chat"].AsInt = 0;
    }

    // 菜单
    public void on_MenuBtn_click(EventData e) {
        // No module or system check, so the menu window always opens, including from the
        // review-mode settings button.
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["Menu"]);
    }

    // 好友
    public void on_FriendBtn_click(EventData e) {
        if (!_root.Modules["friend"].AsBool) {
            bool isReview = SceneConfig.instance()._root.Config["IsReview"].AsBool;
            if (isReview) {
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(1017));
            } else {
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
            }
            return;
        }
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["Friend"]);
        // Hides the badge but keeps the friend count, so a refresh with a positive count shows it
        // again.
        Viewer.FriendRed.SetActive(false);
    }

    // 名将
    public void on_FamousGeneralBtn_click(EventData e) {
        if (!_root.Modules["star"].AsBool) {
            bool isReview = SceneConfig.instance()._root.Config["IsReview"].AsBool;
            if (isReview) {
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(1017));
            } else {
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
            }
            return;
        }
        if (SceneConfig.instance().checkSystemOpen(SystemType.FamousGeneral, true)) {
            // add_control_json gets an extra false argument here that no other handler in this
            // class passes. The StarGeneralRed badge hidden below is not set anywhere in
            // redTipsInfo.
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["FamousGeneral"], false);
            EventCenter.instance().asyn_send(this, "checkNextNode");

            Viewer.StarGeneralRed.SetActive(false);
        }
    }

    // 天演地缘
    public void on_DestinyBtn_click(EventData e) {
        if (!_root.Modules["destiny"].AsBool) {
            bool isReview = SceneConfig.instance()._root.Config["IsReview"].AsBool;
            if (isReview) {
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(1017));
            } else {
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
            }
            return;
        }
        if (SceneConfig.instance().checkSystemOpen(SystemType.Destiny, true)) {
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["Destiny"]);
            // DestinyRed is another badge that redTipsInfo never sets; it is only hidden here.
            Viewer.DestinyRed.SetActive(false);
        }
    }

    // 神将
    public void on_PetBtn_click(EventData e) {
        if (!_root.Modules["pet"].AsBool) {
            bool isReview = SceneConfig.instance()._root.Config["IsReview"].AsBool;
            if (isReview) {
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(1017));
            } else {
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
            }
            return;
        }
        // Passes true to the same SystemType.Pet check that decided the button's visibility in
        // checkModelOpen, then opens PetMain and zeroes the pet count.
        if (SceneConfig.instance().checkSystemOpen(SystemType.Pet, true)) {
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["PetMain"]);
            Viewer.PetRed.SetActive(false);

            _root.RedModeulesInfo["pet"].AsInt = 0;
        }
    }

    // 军团
    public void on_GuildBtn_click() {
        if (!_root.Modules["team"].AsBool) {
            bool isReview = SceneConfig.instance()._root.Config["IsReview"].AsBool;
            if (isReview) {
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(1017));
            } else {
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
            }
            return;
        }
        if (SceneConfig.instance().checkSystemOpen(SystemType.Army, true)) {
            // A positive team_id opens the guild window. Zero, negative or missing (SimpleJSON
            // reads a missing key as 0) opens guild creation and calls setTag(1) on its model
            // after adding the control. Example: team_id 0 goes to GuildCreate.
            int teamID = _root.UserInfo["team_id"].AsInt;
            if (0 < teamID) {
                _root.MVCManagerInc.add_control_json(_root.MVCConfig["Guild"]);
            } else {
                _root.MVCManagerInc.add_control_json(_root.MVCConfig["GuildCreate"]);
                (_root.MVCManagerInc.get_model("C_GuildCreate") as M_GuildCreate).setTag(1);
            }
            EventCenter.instance().asyn_send(this, "checkNextNode");
            Viewer.TeamRed.SetActive(false);
        }
    }

    // 任务
    public void on_TaskBtn_click(EventData e) {
        if (!_root.Modules["dailytask"].AsBool) {
            bool isReview = SceneConfig.instance()._root.Config["IsReview"].AsBool;
            if (isReview) {
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(1017));
            } else {
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
            }
            return;
        }
        // Opens the task window behind the dailytask flag and the DailyQuest check, hiding only
        // the badge and keeping the count.
        if (SceneConfig.instance().checkSystemOpen(SystemType.DailyQuest, true)) {
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["Task"]);
            Viewer.DailytaskRed.SetActive(false);
        }
    }

    // 星象
    public void on_AstrologyBtn_click(EventData e) {
        if (!_root.Modules["aster"].AsBool) {
            bool isReview = SceneConfig.instance()._root.Config["IsReview"].AsBool;
            if (isReview) {
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(1017));
            } else {
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
            }
            return;
        }
        if (SceneConfig.instance().checkSystemOpen(SystemType.Astral, true)) {
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["Astrology"]);
            // AsterRed is only hidden here; redTipsInfo has no key for it.
            Viewer.AsterRed.SetActive(false);
        }
    }

    // 战魂
    public void on_FightSoulBtn_click(EventData e) {
        if (!_root.Modules["fightsoul"].AsBool) {
            bool isReview = SceneConfig.instance()._root.Config["IsReview"].AsBool;
            if (isReview) {
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(1017));
            } else {
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
            }
            return;
        }
        // Opens the HunterSoul config entry behind the fightsoul flag and WarSoul check; no badge
        // is involved.
        if (SceneConfig.instance().checkSystemOpen(SystemType.WarSoul, true)) {
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["HunterSoul"]);
        }
    }

    // 限时好运抽
    public void on_LimitLottery_click(EventData e) {
        if (!_root.Modules["limitrotary"].AsBool) {
            bool isReview = SceneConfig.instance()._root.Config["IsReview"].AsBool;
            if (isReview) {
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(1017));
            } else {
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
            }
            return;
        }
        // The module flag is the only gate here; whether the button is visible at all depends on
        // limitrotary in redTipsInfo.
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["LimitLottery"]);
    }

    // 反馈
    public void on_AdviceBtn_click(EventData e) {
        // The feedback control is constructed directly and opened with no gate.
        C_AdviceGroup control = new C_AdviceGroup();
        _root.MVCManagerInc.add_control("C_AdviceGroup", control); //创建控制层
    }
    // 精彩活动
    public void on_WonderfuActivityBtn_click(EventData e) {
        // init binds this under the string "on_WonderfuActivityBtn_click", so that string and this
        // method name must stay identical.
        if (!_root.Modules["limitactivity"].AsBool) {
            bool isReview = SceneConfig.instance()._root.Config["IsReview"].AsBool;
            if (isReview) {
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(1017));
            } else {
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
            }
            return;
        }
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["WonderfulActivity"]);
    }
    // 奖励中心
    public void on_RewardCenter_click(EventData e) {
        // No gate; the button is only visible while the reward count is positive, per redTipsInfo.
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["RewardCenter"]);
    }
    // 限时转盘
    public void on_LimitTurnTableBtn_click(EventData e) {
        // Opens the LimitWheel window with no module or system check.
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["LimitWheel"]);
    }
    // 跨服争霸赛
    public void on_CrossWarBtn_click(EventData e) {
        // Gated only by the matchfight module flag, with no system-open check.
        if (!_root.Modules["matchfight"].AsBool) {
            bool isReview = SceneConfig.instance()._root.Config["IsReview"].AsBool;
            if (isReview) {
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(1017));
            } else {
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
            }
            return;
        }
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["CrossServerFightPrepare"]);
    }
    // 国战
    public void on_ClassWarBtn_click(EventData e) {
        // Gated only by the campfight module flag, with no system-open check.
        if (!_root.Modules["campfight"].AsBool) {
            bool isReview = SceneConfig.instance()._root.Config["IsReview"].AsBool;
            if (isReview) {
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(1017));
            } else {
                SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
            }
            return;
        }
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["CampBattle"]);
    }
    // 审核充值
    public void on_ReviewRechargeBtn_click(EventData e) {
        // Bound only in checkReview. It opens recharge the same way as the regular handler but
        // sends no checkNextNode.
        C_Recharge control = new C_Recharge();
        _root.MVCManagerInc.add_control("C_Recharge", control); //创建控制层
    }

    /// <summary>
    /// Opens an external page through the platform SDK; init binds it by this exact name, including
    /// the capital O.
    /// </summary>
    private void On_FaceBookGiftBtn_Click() {
        EldaRaSDK.openOfficeUrl();
    }

}
