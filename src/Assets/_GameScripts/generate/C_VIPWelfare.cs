/*
 * Runs the VIP welfare panel. C_VIPWelfare builds the M_VIPWelfare model and V_VIPWelfare view.
 * The model sends a 38-2 request and handles the reply in Php_38_2, which is registered with
 * EventCenter in init. The reply fills two icon rows: one for the player's current VIP level and
 * one for the next level, reached by recharging. Claiming sends the same code with draw set to 1.
 * C_VIPWelfareItem and M_VIPWelfareItem form a separate cell that turns a resource, hero or bag
 * item into a name, icon and border.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;


public class C_VIPWelfare : ControlBase {
    public V_VIPWelfare Viewer;
    public M_VIPWelfare Modeler;

    public override void Build() {
        name = "VIPWelfare";
        BuildModel(typeof(M_VIPWelfare));
        Modeler = ModelerGameObj.GetComponent (typeof(M_VIPWelfare)) as M_VIPWelfare;
        Modeler.Controler = this;

        BuildView ("V_VIPWelfare");
        Viewer = ViewerGameObj.GetComponent (typeof(V_VIPWelfare)) as V_VIPWelfare;
        // The model needs Viewer before init, because init binds the view's buttons and sends the
        // first request.
        Modeler.Viewer = Viewer;
        Modeler.init();
    }

    public override void Destroy() {
        Modeler.Destroy();
        base.Destroy();
    }
}

public class C_VIPWelfareItem : ControlBase {
    public V_VIPWelfareItem Viewer;
    public M_VIPWelfareItem Modeler;

    /// <summary>
    /// Builds a cell from a view object that already exists, and puts the new model object under
    /// _parent. Unlike C_VIPWelfare.Build, it does not call Modeler.init, whose item type, id and
    /// count are not known here.
    /// </summary>
    public  void Build(GameObject _viewer,Transform _parent) {
        name = "VIPWelfareItem";
        GameObject model = BuildModel(typeof(M_VIPWelfareItem));
        model.transform.parent = _parent;
        Modeler = ModelerGameObj.GetComponent (typeof(M_VIPWelfareItem)) as M_VIPWelfareItem;
        Modeler.Controler = this;

        ViewerGameObj = _viewer;
        Viewer = ViewerGameObj.GetComponent (typeof(V_VIPWelfareItem)) as V_VIPWelfareItem;
        Modeler.Viewer = Viewer;
    }
}


public class M_VIPWelfare : ModelBase {
    public C_VIPWelfare Controler;
    public V_VIPWelfare Viewer;

    private bool isHasGet = false;
    /// <summary>
    /// Holds the icons of the current-level reward row. setItemList destroys and clears them before
    /// refilling the row.
    /// </summary>
    private List<C_CommonIcon> itemList = new List<C_CommonIcon>();
    /// <summary>
    /// Holds the icons of the next-level reward row, which is shown next to the recharge button.
    /// </summary>
    private List<C_CommonIcon> rechargeItemList = new List<C_CommonIcon>();
    /// <summary>
    /// The current VIP level as a string, taken from each reply and sent back by getReward.
    /// </summary>
    private string vip_type = string.Empty;
    /// <summary>
    /// The last next-level number drawn. It lets Php_38_2 skip rebuilding the recharge row when the
    /// level has not changed.
    /// </summary>
    private string next_vip = string.Empty;
    /// <summary>
    /// 初始化的时候调用
    /// </summary>
    public void init () {
        // Buttons are bound by method name. These strings must keep matching getReward, recharge
        // and lookVip.
        Viewer.GetRewardBtn.onClick.Add (new EventDelegate (this,"getReward",new EventData(this,null)));
        Viewer.RechargeBtn.onClick.Add (new EventDelegate (this,"recharge",new EventData(this,null)));
        Viewer.LookVIPBtn.onClick.Add (new EventDelegate (this,"lookVip",new EventData(this,null)));
        // The reply handler is registered before sendPhp issues the first request.
        EventCenter.instance().asyn_add (this,"Php_38_2");
        sendPhp();

        // The texture is loaded under the key "VIPWelfare", and Destroy releases it with that same
        // key.
        SceneConfig.instance().LoadTexture("DialogHead/064","VIPWelfare");
    }

    /// <summary>
    /// 释放的时候调用
    /// </summary>
    public void Destroy () {
        EventCenter.instance().remove (this,"Php_38_2");
        SceneConfig.instance().ReleaseTexture("VIPWelfare");
    }

    /// <summary>
    /// 发送php
    /// </summary>
    private void sendPhp() {
        JSONNode sendObj = new JSONClass ();
        sendObj["code"] = "38-2";
        // A draw value of "0" asks only for the current state. getReward sends "1" together with
        // the level.
        sendObj["data"]["draw"] = "0";
        _root.NetProxyInc.send_to_socket_php (sendObj, true);
    }

    /// <summary>
    /// 接收Php
    /// </summary>
    /// <param name="e">E.</param>
    private void Php_38_2(EventData e) {
        JSONNode getRewardInfo = new JSONClass ();
        getRewardInfo = e.Data as JSONNode;

        JSONNode mcInfo = new JSONClass ();
        // The first viplist entry describes the current level. A second entry, if present,
        // describes the next level.
        mcInfo = getRewardInfo["content"]["viplist"][0];

        JSONNode purse = getRewardInfo["content"]["purse"];
        // The purse is refreshed from every reply, including claim replies.
        _root.RefreshPurse(purse);

        // Parsing and re-formatting normalises the level text, so "07" becomes "7" in vip_type.
        int vip = int.Parse((string)mcInfo["vip"]);
        vip_type = vip+string.Empty;

        Viewer.VIPLevel.text = string.Format(_root.getLanguageByCode(10630), vip);
        string state = (string)mcInfo["status"];
        string reward = (string)mcInfo["rewarddata"];

        refreshBtnState(state,Viewer.GetRewardBtn);

        // The first reply always fills the row because the list is still empty. After that the row
        // is rebuilt only when the state is "completed". For example, a reply with "finished" and
        // five icons already shown leaves the row untouched.
        if (state == "completed" || itemList.Count == 0){
            StartCoroutine(setItemList(reward,	Viewer.ScrollView,	Viewer.GeneratePoint.position, itemList));
        }

        // Without a second viplist entry there is no next level, so the whole recharge block is
        // hidden.
        if(getRewardInfo["content"]["viplist"].Count > 1){
            JSONNode nextVipInfo = new JSONClass ();
            nextVipInfo = getRewardInfo["content"]["viplist"][1];

            int next_vip_level = int.Parse((string)nextVipInfo["vip"]);
            string vip_num = next_vip_level+string.Empty;
            string gold = (string)nextVipInfo["gold"];
            Viewer.RechargeTitle.text = string.Format(_root.getLanguageByCode(1087), next_vip_level, gold);
            string re_reward = (string)nextVipInfo["rewarddata"];

            // The row is rebuilt only when the next level changes. A next level of 5 followed by 5
            // again keeps the existing icons.
            if (next_vip != vip_num) {
                next_vip = vip_num;
                StartCoroutine(setItemList(re_reward,Viewer.RechargeScrollView,Viewer.RechargeGeneratePoint.position, rechargeItemList));
            }
        } else {
            Viewer.RechargeMc.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 生成Item
    /// </summary>
    /// <param name="rewards">Rewards.</param>
    /// <param name="scrollView">Scroll view.</param>
    /// <param name="pos">Position.</param>
    /// <param name="itemList">Item list.</param>
    private IEnumerator setItemList(string rewards,UIScrollView scrollView, Vector3 pos, List<C_CommonIcon> itemList) {
        // The old icons of this row are removed first, so that refilling does not append to them.
        destroyItem(itemList);

        // Each comma-separated piece is passed whole to setRewardInfo. An empty rewards string
        // still yields one empty entry, and so one icon.
        string[] infos = rewards.Split(',');
        for (int i=0; i<infos.Length; i++) {
            Transform item = Instantiate(Viewer.Item) as Transform;
            item.parent = scrollView.transform;
            item.localScale = Vector3.one;
            // Each icon starts at the generate point and then tweens to its own slot.
            item.position = pos;

            C_CommonIcon itemControler = new C_CommonIcon();
            itemList.Add(itemControler);
            itemControler.Build(item.gameObject, this.transform);
            itemControler.Modeler.setRewardInfo(infos[i]);
            // Slot i sits at x = -230 + i * 114 and y 36. The third icon (i = 2) therefore lands
            // at x = -2.
            TweenPosition.Begin (item.gameObject, 0.15f, new Vector3 (-230 + i * 114, 36, 0));
            // Waiting the same 0.15 s as the tween makes the icons appear one after another.
            yield return new WaitForSeconds(0.15f);
        }
        // The scroll view is reset only after every icon is placed, so its bounds include the
        // whole row.
        scrollView.ResetPosition();
    }

    /// <summary>
    /// 点击领取奖励的时候 执行
    /// </summary>
    private void getReward() {
        JSONNode getReward = new JSONClass ();
        getReward["code"] = "38-2";
        getReward["data"]["draw"] = "1";
        // The level sent is the one from the last reply, stored in Php_38_2.
        getReward["data"]["vip"] = vip_type;
        _root.NetProxyInc.send_to_socket_php (getReward, true);
    }

    /// <summary>
    /// 判断是否显示 充值按钮
    /// </summary>
    private void recharge() {
        // If the recharge module flag is off, a tip (text 10071) is shown and no recharge screen
        // is opened.
        if (!_root.Modules["recharge"].AsBool) {
            SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
            return;
        }

        C_Recharge _recharge = new C_Recharge ();
        _root.MVCManagerInc.add_control ("C_Recharge",_recharge);
    }

    /// <summary>
    /// 显示VIP列表 执行
    /// </summary>
    private void lookVip() {
        // Opens the VIP level screen as a separate control registered under "C_VIP".
        C_VIP _vip = new C_VIP ();
        _root.MVCManagerInc.add_control ("C_VIP",_vip);
    }

    /// <summary>
    /// 刷新按钮状态
    /// </summary>
    /// <param name="_state">State.</param>
    private void refreshBtnState(string _state,MVCEventTrigger obj) {
        // "completed" enables the button, shows it white and sets the label to text 10564.
        // "finished" tints it blue, turns off its collider so it cannot be clicked, and greys the
        // label showing text 10202. Any other state leaves the button as it was. The label is the
        // sibling named "text1" under the button's parent.
        if(_state == "completed"){
            obj.GetComponent<UISprite>().color = Color.white;
            obj.GetComponent<BoxCollider>().enabled = true;
            obj.transform.parent.Find("text1").GetComponent<UILabel>().text = _root.getLanguageByCode(10564);
            obj.transform.parent.Find("text1").GetComponent<UILabel>().color = Color.white;
        } else if(_state == "finished"){
            obj.GetComponent<UISprite>().color = Color.blue;
            obj.GetComponent<BoxCollider>().enabled = false;
            obj.transform.parent.Find("text1").GetComponent<UILabel>().text = _root.getLanguageByCode(10202);
            obj.transform.parent.Find("text1").GetComponent<UILabel>().color = Color.gray;
        }
    }

    /// <summary>
    /// Destroies the item.
    /// </summary>
    /// <param name="_itemList">Item list.</param>
    private void destroyItem(List<C_CommonIcon> _itemList) {
        // The icons are destroyed before the list is cleared, so that the same list object can be
        // refilled.
        if (_itemList == null) {
            return;
        }

        foreach (C_CommonIcon item in _itemList) {
            item.Destroy();
        }
        _itemList.Clear();
    }
}

public class M_VIPWelfareItem : ModelBase {
    public C_VIPWelfareItem Controler;
    public V_VIPWelfareItem Viewer;
    private string type,id;
    private string name,instruction,colorBg,iconBorder,icon;
    private int count,stars;
    private static Dictionary<string,int> kd;

    /// <summary>
    /// 初始化UI
    /// </summary>
    ///<param name="_type">物品类型 (resource, hero, item)</param>
    ///<param name="_id">物品id</param>
    ///<param name="_count">物品数量</param>
    public void init(string _type,string _id,string _count){
        // setItemInfo must run before the label writes below, because it fills name, icon and
        // iconBorder.
        type = _type;
        id = _id;
        //事件监听
        Viewer.iconBtn.onClick.Add(new EventDelegate(this,"on_click",new EventData(this,null)));
        setItemInfo();
        Viewer.name.text = name;
        Viewer.count.text = _count+string.Empty;
        Viewer.icon.spriteName = icon;
        Viewer.iconBorder.spriteName = iconBorder;
    }

    /// <summary>
    /// 物品点击事件
    /// </summary>
    private void on_click() {
        JSONNode itemInfo = new JSONClass ();
        itemInfo["id"] = id;
        itemInfo["stars"] = stars+"";
        itemInfo["icon1"] = icon;
        itemInfo["intro"] = instruction;
        itemInfo["name"] = name;

        // The tips control is registered before setInfo is called on its Modeler.
        C_PropItemTips tipsControl = new C_PropItemTips();
        _root.MVCManagerInc.add_control("C_PropItemTips",tipsControl);
        tipsControl.Modeler.setInfo(itemInfo);
    }

    /// <summary>
    /// 设置物品具体信息
    /// </summary>
    private void setItemInfo() {
        switch(type){
        // Resources use fixed values and the first atlas.
        case "resource": //金币
            name = _root.getLanguageByCode(10014);
            stars = 2;
            instruction = _root.getLanguageByCode(10519);
            icon = "yinbi_xiao";
            colorBg = ColorBgUtil.BgColorPic_Resource;
            Viewer.icon.atlas = Viewer.IconAtlas[0];
            break;
        
        case "hero":
            long heroId;
            // The id must parse as a number before it is placed into the SQL text. Otherwise the
            // case ends with the fields left unset.
            if (!long.TryParse(id, out heroId)) {
                break;
            }
            string str = "SELECT * FROM sg_hero WHERE id="+heroId;
            SQLiteQuery heroQuery = new SQLiteQuery (_root.ConnDBInc.DB, str);
            int ind = 0;
            // Each returned row overwrites the fields, so the last row wins.
            while(heroQuery.Step()){
                //根据英雄id获取其他资料,然后设置资料以及文本名称颜色
                int heroStars = int.Parse(heroQuery.GetString("stars"));
                // Stars below 3 are shown as 2: a 1-star hero shows 2, and a 5-star hero keeps 5.
                stars = heroStars < 3?2:heroStars;
                instruction = heroQuery.GetString("intro");
                icon = heroQuery.GetString("headpic");
                int heroColor = int.Parse(heroQuery.GetString("color"));
                // The colour prefix from the hero's colour index is put before the name.
                name = ColorBgUtil.getNameColorBgIndex(heroColor)+heroQuery.GetString("name");
                colorBg = ColorBgUtil.getBgColor1ByIndex(heroColor);
                Viewer.icon.atlas = Viewer.IconAtlas[1];
                ind++;
            }
            heroQuery.Release();
            break;
        case "item":
            JSONNode item = _root.BagDataInc.getItemInfoById(id);
            // If the bag has no entry for the id, the fields stay unset.
            if (item != null) {
                stars = item["stars"].AsInt;
                name = ColorBgUtil.getNameColorBgIndex(item["color"].AsInt)+item["name"].Value;
                instruction = item["intro"].Value;
                icon = item["icon1"].Value;
                colorBg = ColorBgUtil.getBgColor1ByIndex(item["color"].AsInt);
                Viewer.icon.atlas = Viewer.IconAtlas[0];
            }
            break;
        }
        // The border always equals colorBg, whichever case ran. An unknown type leaves both unset.
        iconBorder = colorBg;
    }
}

public class V_VIPWelfare : ViewBase {
    public UILabel VIPLevel;
    /// <summary>
    /// The template that is instantiated once for each reward icon in either row.
    /// </summary>
    public Transform Item;
    public Transform GeneratePoint;
    public UIScrollView ScrollView;
    public MVCEventTrigger GetRewardBtn;
    public Transform HasGetReward;
    public MVCEventTrigger LookVIPBtn;
    public Transform RewardMC;
    /// <summary>
    /// Hidden when a reply carries no next-level entry.
    /// </summary>
    public Transform RechargeMc;
    public MVCEventTrigger RechargeBtn;
    public UILabel RechargeTitle;
    public UIScrollView RechargeScrollView;
    public Transform RechargeGeneratePoint;
}

public class V_VIPWelfareItem : ViewBase {
    public UILabel name, count;
    public UISprite iconBorder;
    public MVCEventTrigger iconBtn;
    /// <summary>
    /// Entry 0 is used for resources and bag items, and entry 1 for heroes.
    /// </summary>
    public UIAtlas[] IconAtlas;
    public UISprite icon;
}
