/*
 * Drives the weekend shop screen through the 38-8 request. init sends a type 1 request and the
 * refresh button sends type 3; every reply arrives in Php_38_8. There, status chooses between the
 * open panel (buy list plus preview) and the not-open panel (upcoming items), and tag chooses
 * between first load, updating after a purchase and rebuilding the buy list. Buy-row controllers
 * are kept in itemList so that later replies can update them by position. A one-second timer
 * counts coolTime down into the countdown label that matches status.
 */
using System.Collections;
using SimpleJSON;
using UnityEngine;

public class M_WeekenShop : ModelBase
{
    public V_WeekenShop Viewer;
    public C_WeekenShop Controler;
    /// <summary>
    /// Remaining seconds, taken from the server's remaintime; TimerCount shows this value and then
    /// decrements it on each tick.
    /// </summary>
    private int coolTime;
    /// <summary>
    /// Buy-row controllers, kept in server array order so that a tag 2 reply can match row i to
    /// array element i.
    /// </summary>
    private ArrayList itemList = new ArrayList();
    /// <summary>
    /// Kept as the raw server string; the code only ever compares it with "true" and "false".
    /// </summary>
    private string status;
    /// <summary>
    /// The reply kind: 1 means first load, 2 means after a purchase, 3 means rebuild the buy list;
    /// any other value skips the list handling.
    /// </summary>
    private int tag;

    public M_WeekenShop()
    {
    }

    public void init()
    {
        // The handler is registered before the request goes out so the reply is not missed.
        // Handlers and button callbacks are bound by method name, so renaming these private
        // methods breaks them.
        EventCenter.instance().asyn_add(this, "Php_38_8");

        this.Viewer.PreviewBtn.onClick.Add(
            new EventDelegate(this, "open_preview", new EventData(this, null)));
        this.Viewer.PreviewPanelCloseBtn.onClick.Add(
            new EventDelegate(this, "close_preview", new EventData(this, null)));
        this.Viewer.RefreshBtn.onClick.Add(
            new EventDelegate(this, "refresh_click", new EventData(this, null)));

        this.Viewer.RewardCloseBtn.onClick.Add(
            new EventDelegate(this, "close_reward", new EventData(this, null)));
        this.Viewer.RewardConfirmBtn.onClick.Add(
            new EventDelegate(this, "close_reward", new EventData(this, null)));

        this.sendPhpMessage();
    }

    private void sendPhpMessage()
    {
        var _jsonNode = new JSONClass();
        _jsonNode["code"] = "38-8";
        _jsonNode["data"]["type"] = "1";
        this._root.NetProxyInc.send_to_socket_php(_jsonNode, true);
    }

    private void Php_38_8(EventData e)
    {
        JSONNode _json = new JSONClass();
        var _jsonArray = new JSONArray();
        _json = e.Data as JSONNode;
        _jsonArray = _json["content"]["weekendshoplist"] as JSONArray;
        // int.Parse throws if tag or remaintime is missing or not numeric, and in that case
        // nothing on the view changes.
        this.tag = int.Parse(_json["content"]["tag"]);
        this.status = _json["content"]["status"];
        this.coolTime = int.Parse(_json["content"]["remaintime"]);
        if (this.status == "true")
        {
            this.Viewer.ChangeTimes.text = _json["content"]["residue"];
            this.Viewer.RefreshTimes.text = _json["content"]["itemcounts"];
            this.Viewer.JadesoulCount.text = _json["content"]["purse"]["jadesoul"];
            switch (this.tag)
            {
                case 1:
                    // The timer starts immediately and repeats every second, so the first tick
                    // shows the full remaining time.
                    this.InvokeRepeating("TimerCount", 0, 1);
                    this.setBuyItemList(_jsonArray);
                    this.setPreviewItemList(_jsonArray);
                    break;
                case 2:
                    // Only the max values are refreshed here. The reply array must have at least
                    // as many rows as itemList, in the same order, for the indexing to line up.
                    for (var i = 0; i < this.itemList.Count; i++)
                    {
                        var item = this.itemList[i] as C_WeekenShopBuyItem;
                        var _data = _jsonArray[i];
                        var max = int.Parse(_data["max"]);
                        item.Modeler.refreshMax(max);
                    }

                    // Shows the reward panel, which setRewardInfo already filled when the buy
                    // button was clicked.
                    this.Viewer.RewardPanel.SetActive(true);
                    break;
                case 3:
                    // The old rows are destroyed and detached first, so the grid lays out only the
                    // new ones.
                    this.destroyItemList();
                    this.setBuyItemList(_jsonArray);
                    break;
            }

            this.Viewer.HasOpenPanel.SetActive(true);
            this.Viewer.NotOpenPanel.SetActive(false);
        }
        else
        {
            // In the not-open state, upcoming items go into Grid1 only; these controllers are not
            // added to itemList.
            this.setItemList(_jsonArray);
            this.Viewer.HasOpenPanel.SetActive(false);
            this.Viewer.NotOpenPanel.SetActive(true);
            this.InvokeRepeating("TimerCount", 0, 1);
        }
    }

    private void open_preview()
    {
        this.Viewer.PreviewPanel.SetActive(true);
    }

    private void close_preview()
    {
        this.Viewer.PreviewPanel.SetActive(false);
    }

    private void refresh_click()
    {
        // This is a type 3 request; its reply comes back through the same Php_38_8 handler.
        var _jsonNode = new JSONClass();
        _jsonNode["code"] = "38-8";
        _jsonNode["data"]["type"] = "3";
        this._root.NetProxyInc.send_to_socket_php(_jsonNode, true);
    }

    private void setItemList(JSONArray _jsonArray)
    {
        for (var i = 0; i < _jsonArray.Count; i++)
        {
            // Setting the parent keeps the world scale, so localScale is reset to one to match the
            // grid.
            var item = Instantiate(this.Viewer.Item1) as Transform;
            item.parent = this.Viewer.Grid1.transform;
            item.localScale = Vector3.one;
            var item2 = new C_WeekenShopItem();
            // The controller is registered with the MVC manager before Build. The model object
            // goes under this shop's transform, while the view sits in the grid.
            this._root.MVCManagerInc.add_control("C_WeekenShopItem", item2);
            item2.Build(item.gameObject, this.transform);
            JSONNode _data = new JSONClass();
            _data = _jsonArray[i];
            var id = _data["id"];
            var count = _data["count"];
            item2.Modeler.setItemInfo(id, count);
        }

        // Grid layout and the scroll reset run once, after every row exists.
        this.Viewer.Grid1.Reposition();
        this.Viewer.ScrollView1.ResetPosition();
    }

    private void setBuyItemList(JSONArray _jsonArray)
    {
        for (var i = 0; i < _jsonArray.Count; i++)
        {
            var item = Instantiate(this.Viewer.Item2) as Transform;
            item.parent = this.Viewer.Grid2.transform;
            item.localScale = Vector3.one;
            var item2 = new C_WeekenShopBuyItem();
            this._root.MVCManagerInc.add_control("C_WeekenShopBuyItem", item2);
            item2.Build(item.gameObject, this.transform);
            JSONNode _data = new JSONClass();
            _data = _jsonArray[i];
            var id = _data["id"];
            var max = _data["max"];
            var needCost = _data["needcost"];
            var type = _data["resourcetype"];
            var count = _data["count"];
            // The row's position as a string; the row sends it back as index when it is bought.
            var index = i.ToString();
            item2.Modeler.setItemInfo(id, needCost, max, type, count, index);
            this.itemList.Add(item2);
        }

        this.Viewer.Grid2.Reposition();
        this.Viewer.ScrollView2.ResetPosition();
    }

    private void setPreviewItemList(JSONArray _jsonArray)
    {
        for (var i = 0; i < _jsonArray.Count; i++)
        {
            // Uses the same cell type as the not-open list, placed in the preview panel's grid.
            var item = Instantiate(this.Viewer.Item1) as Transform;
            item.parent = this.Viewer.PreviewGrid.transform;
            item.localScale = Vector3.one;
            var item2 = new C_WeekenShopItem();
            this._root.MVCManagerInc.add_control("C_WeekenShopItem", item2);
            item2.Build(item.gameObject, this.transform);
            JSONNode _data = new JSONClass();
            _data = _jsonArray[i];
            var id = _data["id"];
            var count = _data["count"];
            item2.Modeler.setItemInfo(id, count);
        }

        this.Viewer.PreviewGrid.Reposition();
        this.Viewer.PreviewScrollView.ResetPosition();
    }

    //倒计时计算
    private void TimerCount()
    {
        // CancelInvoke with no arguments stops every Invoke on this component. For example,
        // remaintime 3 shows 3, 2 and 1 over three ticks, and the fourth tick stops the timer with
        // the label left at 1.
        if (this.coolTime <= 0)
        {
            this.CancelInvoke();
        }
        else
        {
            // Status "false" writes the not-open countdown label; any other value writes the
            // open-panel label.
            if (this.status == "false")
            {
                this.Viewer.CoolTime1.text = StringUtil.getFormatTime(this.coolTime);
            }
            else
            {
                this.Viewer.CoolTime2.text = StringUtil.getFormatTime(this.coolTime);
            }

            this.coolTime--;
        }
    }

    private void destroyItemList()
    {
        if (this.itemList != null)
        {
            for (var i = 0; i < this.itemList.Count; i++)
            {
                var item = this.itemList[i] as C_WeekenShopBuyItem;
                item.Destroy();
            }

            this.itemList.Clear();
            // Unparents whatever is left under Grid2, so that later Reposition calls don't count
            // those objects.
            this.Viewer.Grid2.transform.DetachChildren();
        }
    }

    /// <summary>
    /// Called by name through the MVC manager when a buy row is clicked, before the purchase reply
    /// arrives. The count is prefixed with language text 10142.
    /// </summary>
    public void setRewardInfo(JSONNode _jsonData)
    {
        this.Viewer.RewardName.text = _jsonData["name"];

        this.Viewer.RewardIntro.text = _jsonData["intro"];
        this.Viewer.RewardIcon.spriteName = _jsonData["icon"];
        this.Viewer.RewardCount.text = this._root.getLanguageByCode(10142) + _jsonData["count"];
    }

    /// <summary>
    /// Bound to both the close button and the confirm button.
    /// </summary>
    private void close_reward()
    {
        this.Viewer.RewardPanel.SetActive(false);
    }
}
