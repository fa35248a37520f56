/*
 * Requests the activity list from the server and builds one scroll-view button for each entry
 * whose status is "true". It then shows the controller for the chosen activity. init subscribes to
 * the "Php_38_1" response before sending code "38-1", and Destroy removes that subscription. When
 * the response arrives, the handler filters the list, creates the buttons, and selects an
 * activity. It picks the first entry unless returnActivity was called beforehand, in which case it
 * selects, highlights and scrolls to the stored id. selectActivity deletes the controller named in
 * previewStr before it adds a new one under a fixed name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class M_WonderfulActivity : ModelBase
{
    public V_WonderfulActivity Viewer;
    public C_WonderfulActivity Controler;
    /// <summary>
    /// Set only by returnActivity and read only in Php_38_1, so returnActivity must run before the
    /// response arrives to have any effect.
    /// </summary>
    bool isRetrun;
    string retrunId;
    static Dictionary<string, int> ke;
    /// <summary>
    /// Field initializers run when the instance is created, so SceneConfig.instance()._root must
    /// already be able to resolve the three language codes at that point. The whole array goes to
    /// every item together with that item's position.
    /// </summary>
    string[] iconNameArr = new string[] { "0", "btn_shouchong", "btn_grow", "btn_eat", "btn_welfare",
                                        "btn_vip_welfare", "btn_mystery_shop", "btn_sign",
                                        "btn_mystery_people", "btn_tanbao", "btn_xianshishenjiang",
                                        SceneConfig.instance()._root.getLanguageByCode(10558),
                                        "btn_a_001", "btn_denglulibao", SceneConfig.instance()._root.getLanguageByCode(10559),
                                        "btn_zhuanpan", "btn_yueka", "btn_a_002", SceneConfig.instance()._root.getLanguageByCode(10560),
                                        string.Empty, string.Empty, "btn_a_003", "btn_a_004", "btn__0001_kaifupaihang",
                                        "btn__0002_xianshihuodong", "xianshisd2", "btn_a_005" };
    /// <summary>
    /// Open entries in server order. A position in this list is also the button's position and the
    /// value getIndexById works with.
    /// </summary>
    List<JSONNode> jsonList = new List<JSONNode>();
    ArrayList itemList = new ArrayList();
    /// <summary>
    /// Name under which the current activity controller was added to MVCManagerInc; empty means
    /// none has been added yet.
    /// </summary>
    string previewStr = string.Empty;

    public M_WonderfulActivity()
    {
    }

    public void init()
    {
        // Registered before sendPhp so the handler is in place when the reply comes back.
        EventCenter.instance().asyn_add(this, "Php_38_1");
        this.sendPhp();
    }

    public void Destroy()
    {
        EventCenter.instance().remove(this, "Php_38_1");
    }

    private void sendPhp()
    {
        var _jsonNode = new JSONClass();
        // Only the code is meaningful here; the data field is sent as an empty string.
        _jsonNode["code"] = "38-1";
        _jsonNode["data"] = string.Empty;
        this._root.NetProxyInc.send_to_socket_php(_jsonNode, true);
    }

    private void Php_38_1(EventData e)
    {
        var _jsonNode = e.Data as JSONNode;
        var _jsonArray = _jsonNode["content"] as JSONArray;
        // Order matters: filtering fills jsonList, which both the button creation and the
        // selection below read.
        this.getOpenList(_jsonArray);
        this.initItmeList();
        // On a normal open the first open entry is selected; with no open entries nothing is
        // selected.
        if (this.isRetrun == false)
        {
            if (this.jsonList.Count > 0)
                this.selectActivity(this.jsonList[0]["id"]);
        }
        else
        {
            // The index is clamped by getIndexById and is -1 when the id is not in jsonList.
            var index = this.getIndexById(this.retrunId);
            this.selectActivity(this.retrunId);
            // Only the id reaches each button; the index argument is not used inside
            // refreshButtonState.
            this.refreshButtonState(this.retrunId, index);
            // Scrolls left by 121.5 units per index at strength 100. For example, index 3 moves
            // the panel to x = -364.5, and -1 moves it to +121.5.
            SpringPanel.Begin(this.Viewer.ScrollView.gameObject, new Vector3(-121.5f * index, 0, 0), 100);
        }
    }

    private void getOpenList(JSONArray jsonArray)
    {
        for (var i = 0; i < jsonArray.Count; i++)
        {
            var item = jsonArray[i];
            // Only the exact string "true" counts as open; any other value or a missing status
            // drops the entry.
            string status = item["status"];
            if (status == "true")
                this.jsonList.Add(item);
        }
    }

    private void initItmeList()
    {
        for (var i = 0; i < this.jsonList.Count; i++)
        {
            var data = this.jsonList[i];
            var id = data["id"];
            var name = data["name"];
            var status = data["status"];
            var tips = data["tips"];
            var openLv = data["openlevel"].AsInt;
            var item = Instantiate(this.Viewer.Item) as Transform;
            item.parent = this.Viewer.ScrollView.transform;
            // Buttons are laid out 120 units apart starting at x = -198, so i = 0 sits at -198 and
            // i = 2 at 42.
            item.localPosition = new Vector3((-198 + 120 * i), 0, 0);
            item.localScale = Vector3.one;
            var item2 = new C_WonderfulActivityItem();
            item2.Build(item.gameObject, this.transform);
            // i is the button's position in jsonList, which the item receives along with the
            // shared icon array.
            item2.Modeler.init(id, name, i, iconNameArr, tips, openLv);
            this.itemList.Add(item2);
        }
    }

    /// <summary>
    /// Expects the node to carry both "id" and "index" keys. The index is parsed with AsInt, but
    /// refreshButtonState uses only the id.
    /// </summary>
    public void showActivity(JSONNode jsonData)
    {
        this.selectActivity(jsonData["id"]);
        this.refreshButtonState(jsonData["id"], jsonData["index"].AsInt);
    }

    void refreshButtonState(string id, int index)
    {
        // Every button receives the selected id, so each one can decide its own highlighted state.
        for (var i = 0; i < this.itemList.Count; i++)
        {
            var item = this.itemList[i] as C_WonderfulActivityItem;
            item.Modeler.refreshButtonItem(id);
        }
    }

    public void selectActivity(string id)
    {
        // Removes the previous activity's controller first, so switching activities does not leave
        // the old one registered.
        if (this.previewStr != string.Empty)
            this._root.MVCManagerInc.del_control(this.previewStr);
        // Ids 11 and 14, and any id not listed, add no controller and leave previewStr holding the
        // name that was just deleted.
        switch (id)
        {
            case "7":
                var MonthSign = new C_MonthSign();
                this._root.MVCManagerInc.add_control("C_MonthSign", MonthSign);
                this.previewStr = "C_MonthSign";
                break;
            case "5":
                var VIPWelfare = new C_VIPWelfare();
                this._root.MVCManagerInc.add_control("C_VIPWelfare", VIPWelfare);
                this.previewStr = "C_VIPWelfare";
                break;
            case "6":
                var MysticalShop = new C_MysticalShop();
                this._root.MVCManagerInc.add_control("C_MysticalShop", MysticalShop);
                this.previewStr = "C_MysticalShop";
                break;
            case "8":
                var MysticalPeople = new C_MysticalPeople();
                this._root.MVCManagerInc.add_control("C_MysticalPeople", MysticalPeople);
                this.previewStr = "C_MysticalPeople";
                break;
            case "11":
                break;
            case "16":
                var MonthGift = new C_MonthGift();
                this._root.MVCManagerInc.add_control("C_MonthGift", MonthGift);
                this.previewStr = "C_MonthGift";
                break;
            case "18":
                var WeekenShop = new C_WeekenShop();
                this._root.MVCManagerInc.add_control("C_WeekenShop", WeekenShop);
                this.previewStr = "C_WeekenShop";
                break;
            case "10":
                var LimitHero = new C_LimitHero();
                this._root.MVCManagerInc.add_control("C_LimitHero", LimitHero);
                this.previewStr = "C_LimitHero";
                break;
            case "9":
                var SearchTreasure = new C_SearchTreasure();
                this._root.MVCManagerInc.add_control("C_SearchTreasure", SearchTreasure);
                this.previewStr = "C_SearchTreasure";
                break;
            case "14":
                break;
            case "4":
                var Welfare = new C_WelfareActivity();
                this._root.MVCManagerInc.add_control("C_WelfareActivity", Welfare);
                this.previewStr = "C_WelfareActivity";
                break;
            case "17":
                var limitExchange = new C_LimitExchange();
                this._root.MVCManagerInc.add_control("C_LimitExchange", limitExchange);
                this.previewStr = "C_LimitExchange";
                break;
            case "15":
                var LuckyTurn = new C_LuckyTurn();
                this._root.MVCManagerInc.add_control("C_LuckyTurn", LuckyTurn);
                this.previewStr = "C_LuckyTurn";
                break;
            case "13":
                var TotalLogin = new C_TotalLoginReward();
                this._root.MVCManagerInc.add_control("C_TotalLoginReward", TotalLogin);
                this.previewStr = "C_TotalLoginReward";
                break;
            case "12":
                var RechargeGift = new C_RechargeGift();
                this._root.MVCManagerInc.add_control("C_RechargeGift", RechargeGift);
                this.previewStr = "C_RechargeGift";
                break;
            case "3":
                var AddPhysical = new C_AddPhysical();
                this._root.MVCManagerInc.add_control("C_AddPhysical", AddPhysical);
                this.previewStr = "C_AddPhysical";
                break;
            case "2":
                var GrowthProject = new C_GrowthProject();
                this._root.MVCManagerInc.add_control("C_GrowthProject", GrowthProject);
                this.previewStr = "C_GrowthProject";
                break;
            case "1":
                var FirstRecharge = new C_FirstRecharge();
                this._root.MVCManagerInc.add_control("C_FirstRecharge", FirstRecharge);
                this.previewStr = "C_FirstRecharge";
                break;
            case "23":
                var servicelist = new C_ServiceListRank();
                this._root.MVCManagerInc.add_control("C_ServiceListRank", servicelist);
                this.previewStr = "C_ServiceListRank";
                break;
            // Both ids share one controller. After adding it, the matching type is passed in,
            // "38-21" or "38-22", built from the id.
            case "21":
            case "22":
                var RechargeActivity = new C_RechargeActivity();
                this._root.MVCManagerInc.add_control("C_RechargeActivity", RechargeActivity);
                this.previewStr = "C_RechargeActivity";
                var _type = "38-" + id;
                RechargeActivity.Modeler.initType(_type);
                break;
            case "24":
                var SingleRecharge = new C_SingleRecharge();
                this._root.MVCManagerInc.add_control("C_SingleRecharge", SingleRecharge);
                this.previewStr = "C_SingleRecharge";
                break;
            case "25":
                var LimitShop = new C_LimitShop();
                this._root.MVCManagerInc.add_control("C_LimitShop", LimitShop);
                this.previewStr = "C_LimitShop";
                break;

            case "26":
                var LimitWheel = new C_LimitWheel();
                this._root.MVCManagerInc.add_control("C_LimitWheel", LimitWheel);
                this.previewStr = "C_LimitWheel";
                break;
        }
    }

    /// <summary>
    /// Does no work by itself; it only changes how the next Php_38_1 response chooses and scrolls
    /// to an activity.
    /// </summary>
    public void returnActivity(string id)
    {
        this.isRetrun = true;
        this.retrunId = id;
    }

    /// <summary>
    /// Finds the position of id in jsonList, capped so that the last four buttons still fill the
    /// view. With 10 entries, a match at 8 returns 6 and a match at 3 returns 3. An unknown id
    /// returns -1.
    /// </summary>
    int getIndexById(string id)
    {
        var length = this.jsonList.Count;
        var returnIndex = -1;
        for (var i = 0; i < length; i++)
        {
            string data = this.jsonList[i]["id"];
            if (id == data)
            {
                // With fewer than four entries, length - 4 is negative. For example, with 3
                // entries a match at 0 gives 0 > -1, so the method returns -1.
                if (i > (length - 4))
                    returnIndex = length - 4;
                else
                    returnIndex = i;
                break;
            }
        }
        return returnIndex;
    }
}
