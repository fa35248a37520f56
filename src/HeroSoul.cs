/*
 * Renders one hero-soul entry: its name, a progress count against the amount needed to combine,
 * its stars, and the nation and quality of the hero it combines into. The icon opens details of
 * that target hero in mode 3, and the combine button passes the soul's back id to the hero list
 * model.
 */
using UnityEngine;
using SimpleJSON;

/// <summary>
/// 神将魂界面Item
/// </summary>
public class M_GeneralsSoulItem : ModelBase
{
    public V_GeneralsSoulItem Viewer;
    public C_GeneralsSoulItem Controller;

    Goods goodinfo;

    public M_GeneralsSoulItem()
        : base()
    { }

    public void init()
    {
        AddEventListener();
    }

    public void initData(Goods goods, int cardCount)
    {
        goodinfo = goods;
        BagData BagData = _root.BagDataInc;
        Viewer.Name.text = ColorBgUtil.getNameColorBgIndex(goods.getColor()) + goods.getName();
        Viewer.Lv.text = "Lv. 1";
        // The owned count is always drawn in red, whatever its value.
        Viewer.ProgressNum.text = "[FF0000]" + cardCount + "/[6a3906]" + goods.getCombineneeds() + "";
        Viewer.Icon.spriteName = goods.getSmallIcon();
        Viewer.Icon.gameObject.GetComponent<UIButton>().normalSprite = goods.getSmallIcon();
        // The combine button appears only when the count equals the requirement exactly; any other
        // count, including one above it, shows the unable sign.
        if (cardCount == goods.getCombineneeds())
        {
            Viewer.UnableSignObj.SetActive(false);
            Viewer.MixupBtnObj.SetActive(true);
        }
        else
        {
            Viewer.UnableSignObj.SetActive(true);
            Viewer.MixupBtnObj.SetActive(false);
        }
        int i = 0, l = Viewer.Stars.Length;
        int starnum = goodinfo.getStars();
        for (i = 0; i < l; i++)
        {
            if (i < starnum)
                Viewer.Stars[i].gameObject.SetActive(true);
            else
                Viewer.Stars[i].gameObject.SetActive(false);
        }
        Viewer.StarGrid.Reposition();

        // Nation and quality background come from a sample of the target hero, not from the soul
        // goods.
        Hero hero = _root.heroService.LoadSampleById(goods.getCombineId());
        Viewer.Nation.spriteName = HeroUtil.getNationSpriteName(hero.getNation(), hero.getStars());
        int color = hero.getColor();
        Viewer.QuanlityIcon.spriteName = ColorBgUtil.getBgColor1ByIndex(color);
    }

    /// <summary>
    /// 注册事件
    /// </summary>
    private void AddEventListener()
    {
        // The icon's EventData name selects the HeroInfo case in on_click.
        Viewer.IconBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "HeroInfo")));
        Viewer.MixupBtn.onClick.Add(new EventDelegate(this, "on_combine_click", new EventData(this, null)));
    }

    private void on_click(EventData e)
    {
        switch(e.Name)
        {
            case "HeroInfo":                
                HeroInfoClick();
                break;
        }
    }

    /// <summary>
    /// 合成
    /// </summary>
    private void on_combine_click()
    {
        (_root.MVCManagerInc.get_model("C_Generals") as M_Generals).onHeroCombineClick(goodinfo.getBackId());
    }

    /// <summary>
    /// 武将详情
    /// </summary>
    private void HeroInfoClick()
    {
        C_HeroInfo controler = new C_HeroInfo();
        _root.MVCManagerInc.add_control("C_HeroInfo", controler);
        controler.Modeler.SetInfo(_root.heroService.LoadSampleById(goodinfo.getCombineId()), 3);
    }
}
