/*
 * Represents one buyable row of the weekend shop. setItemInfo stores the server fields, looks up
 * the name, icon, intro and hero id in the bag data, and then draws the row. Clicking the exchange
 * button sends a type 2 38-8 request with the row index and passes the row's reward details to
 * C_WeekenShop for its reward panel. Clicking the icon opens hero info.
 */
using SimpleJSON;

public class M_WeekenShopBuyItem : ModelBase
{
    public C_WeekenShopBuyItem Controler;
    public V_WeekenShopBuyItem Viewer;
    private string count;
    private string heroId;
    private string icon;
    private string id;
    private string index;
    private string intro;
    private int max;
    private string name;
    private string needCost;
    private string type;

    public M_WeekenShopBuyItem()
    {
    }

    public void init()
    {
        this.Viewer.ChangeBtn.onClick.Add(
            new EventDelegate(this, "change_onClick", new EventData(this, null)));
        this.Viewer.IconBtn.onClick.Add(
            new EventDelegate(this, "icon_on_Click", new EventData(this, null)));
    }

    public void setItemInfo(string _id, string _needCost, string _max, string _type, string _count, string _index)
    {
        this.count = _count;
        this.id = _id;
        this.max = int.Parse(_max);
        this.needCost = _needCost;
        this.type = _type;
        this.index = _index;
        // The lookup has to run before setItemView, which reads the fields it fills; an id that
        // isn't found leaves those fields null.
        this.querySQL();
        this.setItemView();
    }

    private void querySQL()
    {
        var _json = this._root.BagDataInc.getItemInfoById(this.id);
        if (_json != null)
        {
            this.icon = _json["icon1"].Value;
            this.name = _json["name"].Value;
            this.intro = _json["intro"].Value;
            this.heroId = _json["combine_id"].Value;
        }
    }

    private void setItemView()
    {
        this.Viewer.Name.text = this.name;
        this.Viewer.NeedCost.text = this.needCost;
        this.Viewer.Count.text = this.count;
        this.Viewer.Icon.spriteName = this.icon;
        this.refreshMax(this.max);
        // Resource type "4" uses language text 10520 and its own icon. Every other type uses text
        // 10015 followed by a full-width colon.
        if (this.type == "4")
        {
            this.Viewer.NeedType.text = this._root.getLanguageByCode(10520);
            this.Viewer.NeedTypeIcon.spriteName = "w_0310";
        }
        else
        {
            this.Viewer.NeedType.text = this._root.getLanguageByCode(10015) + "：";
            this.Viewer.NeedTypeIcon.spriteName = "w_0202";
        }
    }

    /// <summary>
    /// Runs on the first draw and on tag 2 replies. A max of 0 greys the row and disables the
    /// exchange button's collider. A nonzero max only updates the text, so a row that has been
    /// disabled stays disabled.
    /// </summary>
    public void refreshMax(int max)
    {
        this.Viewer.Max.text = this._root.getLanguageByCode(10521) + max;
        if (max == 0)
        {
            this.Viewer.Gray.ChangeGrey();
            var _collider = this.Viewer.ChangeBtn.transform.GetComponent<UnityEngine.BoxCollider>();
            _collider.enabled = false;
        }
    }

    private void change_onClick()
    {
        var _jsonNode = new JSONClass();
        _jsonNode["code"] = "38-8";
        _jsonNode["data"]["type"] = "2";
        // The row position assigned by setBuyItemList, identifying this row in the request.
        _jsonNode["data"]["index"] = this.index;
        this._root.NetProxyInc.send_to_socket_php(_jsonNode, true);
        var _newJson = new JSONClass();
        _newJson["name"] = this.name;
        _newJson["count"] = this.count;
        _newJson["icon"] = this.icon;
        _newJson["intro"] = this.intro;
        // The reward details are pushed before the reply arrives; the shop only shows its reward
        // panel when the tag 2 reply comes in.
        this._root.MVCManagerInc.send("C_WeekenShop", "setRewardInfo", _newJson);
    }

    private void icon_on_Click()
    {
        // heroId comes from the item's combine_id field in the bag data.
        var hero = this._root.heroService.LoadSampleById(this.heroId);
        var info = new C_HeroInfo();
        this._root.MVCManagerInc.add_control("C_HeroInfo", info);
        info.Modeler.SetInfo(hero, 2);
    }
}
