/*
 * Shows one reward cell (icon, name and count) in the weekend shop's upcoming and preview lists.
 * The name, icon and hero id are filled from the bag data by item id. Clicking the icon opens hero
 * info for the item's combine_id.
 */
using SimpleJSON;

public class M_WeekenShopItem : ModelBase
{
    public C_WeekenShopItem Controler;
    public V_WeekenShopItem Viewer;
    private string count;
    private string heroId;
    private string icon;
    private string name;

    public M_WeekenShopItem()
    {
    }

    public void init()
    {
        this.Viewer.IconBtn.onClick.Add(
            new EventDelegate(this, "icon_on_click", new EventData(this, null)));
    }

    public void setItemInfo(string _id, string _count)
    {
        this.count = _count;
        // If the id isn't found, name and icon keep their previous values (null on a fresh cell),
        // and count is still shown.
        var _json = this._root.BagDataInc.getItemInfoById(_id);
        if (_json != null)
        {
            this.icon = _json["icon1"].Value;
            this.name = _json["name"].Value;
            this.heroId = _json["combine_id"].Value;
        }

        this.setItemView();
    }

    private void setItemView()
    {
        this.Viewer.Name.text = this.name;
        this.Viewer.Count.text = this.count;
        this.Viewer.Icon.spriteName = this.icon;
    }

    /// <summary>
    /// Empty; this cell holds nothing to release.
    /// </summary>
    public void Destroy()
    {
    }

    private void icon_on_click()
    {
        var info = new C_HeroInfo();
        this._root.MVCManagerInc.add_control("C_HeroInfo", info);
        var hero = this._root.heroService.LoadSampleById(this.heroId);
        info.Modeler.SetInfo(hero, 2);
    }
}
