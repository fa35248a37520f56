/*
 * Runs the player profile panel. initInfo fills the labels from _root.UserInfo. Renaming sends an
 * 11-2 request, and Php_11_2 applies the reply. checkInvoke copies the physical and endurance
 * countdowns from the C_PeopleInfo model and ticks them once per second with timeCount. When a
 * countdown reaches zero, checkInvoke runs again to copy fresh values from that model.
 */
using System;
using UnityEngine;
using SimpleJSON;

public class M_UserInfo : ModelBase {
    public V_UserInfo Viewer;
    public C_UserInfo Controler;

    private int physicalNextTime, physicalFullTime;
    private int enduranceNextTime, enduranceFullTime;

    /// <summary>
    /// 初始化
    /// </summary>
    public void init() {
        Viewer.CloseBtn.onClick.Add(new EventDelegate(this,"on_CloseBtn_click",new EventData(this,null)));
        Viewer.ConfirmBtn.onClick.Add(new EventDelegate(this, "on_CloseBtn_click",new EventData(this,null)));
        // The third EventData argument carries the true or false value that
        // on_open_hide_changeName reads.
        Viewer.OpenChangeNameBtn.onClick.Add(new EventDelegate(this,"on_open_hide_changeName",new EventData(this,null,true)));
        Viewer.CloseChangeNameBtn.onClick.Add(new EventDelegate(this,"on_open_hide_changeName",new EventData(this,null,false)));
        Viewer.ChangeNameBtn.onClick.Add(new EventDelegate(this,"on_ChangeNameBtn_click",new EventData(this,null)));
        EventCenter.instance().asyn_add (this,"Php_11_2");
        initInfo();
        checkInvoke();
    }

    /// <summary>
    /// 释放
    /// </summary>
    public void Destroy() {
        EventCenter.instance().remove (this,"Php_11_2");
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    /// <param name="e">E.</param>
    public void on_CloseBtn_click(EventData e) {
        _root.MVCManagerInc.del_control("C_UserInfo");
    }

    /// <summary>
    /// 显示或隐藏修改名字面板
    /// </summary>
    /// <param name="e">E.</param>
    public void on_open_hide_changeName(EventData e) {
        // Data must be a bool. The two bindings in init supply true for open and false for close.
        bool isShow = (bool)e.Data;
        Viewer.ChangeNameObj.SetActive(isShow);
    }

    /// <summary>
    /// 监听修改名字按钮点击事件
    /// </summary>
    /// <param name="e">E.</param>
    public void on_ChangeNameBtn_click(EventData e) {
        string name = Viewer.ChangeName.value;

        // An empty name shows tip 10517 and sends nothing.
        if (name.Equals(string.Empty)) {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10517));
            return;
        }

        JSONNode Php_sendObj = new JSONClass();
        Php_sendObj["code"] = "11-2";
        Php_sendObj["data"] = new JSONClass();
        Php_sendObj["data"]["nickname"] = name;
        _root.NetProxyInc.send_to_socket_php(Php_sendObj, true);
    }

    /// <summary>
    /// 监听返回数据
    /// </summary>
    /// <param name="e">E.</param>
    public void Php_11_2(EventData e) {
        JSONNode content = (e.Data as JSONNode)["content"];
        SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10518));
        // An item list is optional. The as-cast yields null when it is missing or is not an array.
        JSONArray items = content["itemlist"] as JSONArray;
        if (items != null) {
            _root.BagDataInc.analyseArrayDatas(items,false);
        }
        // The new nickname is stored before initInfo, so the name label redraws with it.
        _root.UserInfo["nickname"] = content["userinfo"]["nickname"];
        _root.RefreshPurse(content["purse"]);
        initInfo();
        Viewer.ChangeNameObj.SetActive(false);
    }

    /// <summary>
    /// 是否开始讲述时间计算
    /// </summary>
    public void checkInvoke() {
        // The C_PeopleInfo model must already exist, because its timers are read without a null
        // check.
        M_PeopleInfo modeler = _root.MVCManagerInc.get_model("C_PeopleInfo") as M_PeopleInfo;
        physicalNextTime = modeler.physicalNextTime;
        physicalFullTime = modeler.physicalFullTime;
        enduranceNextTime = modeler.enduranceNextTime;
        enduranceFullTime = modeler.enduranceFullTime;

        if (physicalNextTime>0 || physicalFullTime>0|| enduranceNextTime>0 || enduranceNextTime>0) {
            // The IsInvoking guard keeps timeCount running only once when checkInvoke is called
            // again.
            if (!IsInvoking("timeCount")) {
                InvokeRepeating("timeCount",0,1);
            }
        }
        else {
            if (IsInvoking("timeCount")) {
                // CancelInvoke with no arguments stops every pending Invoke on this component.
                CancelInvoke();
            }
        }

        JSONNode UserInfo = _root.UserInfo;

        // Element 2 of each data array is shown as the maximum.
        Viewer.Physical.text = (string)UserInfo["physical"] + "/" + (string)UserInfo["physicaldata"][2];
        Viewer.Endurance.text = (string)UserInfo["endurance"] + "/" + (string)UserInfo["endurancedata"][2];

    }

    #region 定时计算技能恢复

    private void timeCount() {
        int idle;
        // The full timer is decremented first, and the next timer only ticks while the full timer
        // stays positive. With full 2 and next 1, the first tick gives full 1 and next 0. That
        // shows "00:00:00" and re-copies the timers. Once a timer goes below zero, neither branch
        // runs.
        if ((idle = --physicalFullTime) > 0) {
            if ((--physicalNextTime) > 0) {
                Viewer.PhysicalNextTime.text = StringUtil.getFormatTime (physicalNextTime);
            } else if (physicalNextTime == 0) {
                Viewer.PhysicalNextTime.text = "00:00:00";
                // Re-copying from M_PeopleInfo brings the local timers back in line with that
                // model.
                checkInvoke();
            }
            Viewer.PhysicalFullTime.text = StringUtil.getFormatTime(physicalFullTime);
        } else if (physicalFullTime == 0) {
            Viewer.PhysicalFullTime.text = "00:00:00";
            checkInvoke();
        }

        if ((idle = --enduranceFullTime) > 0) {
            if ((--enduranceNextTime) > 0) {
                Viewer.EnduranceNextTime.text = StringUtil.getFormatTime (enduranceNextTime);
            } else if (enduranceNextTime == 0) {
                Viewer.EnduranceNextTime.text = "00:00:00";
                checkInvoke();
            }
            Viewer.EnduranceFullTime.text = StringUtil.getFormatTime(enduranceFullTime);
        } else if (enduranceFullTime == 0) {
            Viewer.EnduranceFullTime.text = "00:00:00";
            checkInvoke();
        }
    }
    #endregion

    private void initInfo() {
        JSONNode currentUser = _root.UserInfo;

        int gender = currentUser["gender"].AsInt;
        // Gender 1 gives a 4-star name colour, and any other value gives 5.
        int stars = gender == 1 ? 4 : 5;
        Hero heroInfo = _root.heroService.RoleHeroInfo;

        //头像
        Viewer.Icon.spriteName = HeroUtil.getUserIconSpriteName(gender);
        //头像背景
        Viewer.IconBg.spriteName = ColorBgUtil.getBgColor1ByIndex(heroInfo.getColor());
        //名称
        Viewer.Name.text = _root.getTextColorByStars(stars) + (string)currentUser["nickname"];
        //UID
        Viewer.UserId.text = (string)currentUser["uniqueid"];
        //等级
        Viewer.Level.text = (string)currentUser["level"];
        //VIP等级
        Viewer.VipLevel.text = (string)currentUser["vip"];
        //金币
        Viewer.Coin.text = (string)currentUser["copper"];
        //仙玉
        Viewer.Gold.text = (string)currentUser["gold"];
        //武魂 
        Viewer.HeroSoul.text = (string)currentUser["herosoul"];
        //玉魂
        Viewer.JadeSoul.text = (string)currentUser["jadesoul"];
        //总战力
        Viewer.Power.text = (string)currentUser["strength"];
        //经验
        float maxExp = currentUser["maxexp"].AsFloat;
        int exp = currentUser["exp"].AsInt;
        Viewer.Exp.text = exp + "/" + maxExp;
        // maxExp is a float, so the division is not truncated: 250 of 1000 gives 0.25.
        Viewer.ExpProgress.value = exp / maxExp;
    }
}
