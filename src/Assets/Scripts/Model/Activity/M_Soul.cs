/*
 * Drives one soul icon cell, whose behaviour depends on a mode set by setInfo or setBgAndName.
 * Mode 0 opens the soul details popup for a bag item. Mode 1 opens that popup with loose display
 * values. Mode 2 makes the cell a toggle that adds the soul to, or removes it from, the
 * UpgradeFightSoul selection and its experience preview. Selection is kept both in clickState and
 * in whether SelectedBg is active, and setSelect and setSelectCancel change both the same way a
 * click does.
 */
using SimpleJSON;
using UnityEngine;

public class M_Soul : ModelBase {
    public V_Soul Viewer = null;
    public C_Soul Controler = null;

    private Goods thisGoods;
    /// <summary>
    /// Mode read by on_click: 0 shows bag item details, 1 shows details from stored values, 2
    /// toggles upgrade selection, and any other value makes clicks do nothing.
    /// </summary>
    private int   InfoType;
    private string soulName;
    private int color;
    private string soulIntro;
    private string soulSprite;
    private int soulStar;
    private string soulAbility;
    private string sellExp;
    /// <summary>
    /// 0 means unselected and 1 means selected; it starts at 0 and is flipped by mode 2 clicks and
    /// by setSelect and setSelectCancel.
    /// </summary>
    private int clickState;

    private C_Soul thisSoul;

    // Use this for initialization
    public void init () {
        Viewer.PicClick.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, null)));

        thisSoul = new C_Soul();
    }
     
    public void Destroy() {
    }

    public void setInfo(Goods goods, int kind, C_Soul _tempCSoul, int _star = 0) {
        InfoType = kind;

        thisGoods = goods;

        thisSoul = _tempCSoul;

        soulStar = _star;

        soulStar = goods.getStars();
        
        color = goods.getColor();
        //set view
        Viewer.Level.text = goods.getStrengthlevel().ToString();

        Viewer.name.text = ColorBgUtil.getNameColorBgIndex(goods.getColor()) + goods.getName();
        Viewer.Pic.spriteName = goods.getSmallIcon();
        Viewer.SoulBg.spriteName = ColorBgUtil.getBgColor2ByIndex(goods.getColor());
    }

    public void setBgAndName(string name, int color, string sprite, string intro, int star, string ability, string _sellExp) {
        // Always mode 1, so a click passes the stored values to setInfoB instead of reading a
        // Goods item.
        InfoType = 1;

        //name color
        Viewer.name.text = ColorBgUtil.getNameColorBgIndex(color) + name;

        Viewer.Pic.spriteName = sprite;
        soulSprite = sprite;

        //data
        soulName = name;
        this.color = color;
        soulIntro = intro;
        soulStar = star;
        soulAbility = ability;
        sellExp = _sellExp;

        Viewer.SoulBg.spriteName = ColorBgUtil.getBgColor2ByIndex(color);
    }

    public void on_click(EventData e) {
        if (InfoType == 0) {
            //send data
            C_SoulInfo cSoulInfoInstance = new C_SoulInfo();
            _root.MVCManagerInc.add_control("C_SoulInfo", cSoulInfoInstance);
            // getGoodsInfo must come before setInfoA, which renders from the goods it stored.
            GameObject.Find("SoulInfo").GetComponent<M_SoulInfo>().getGoodsInfo(thisGoods);
            GameObject.Find("SoulInfo").GetComponent<M_SoulInfo>().setInfoA();
        } else if (InfoType == 1) {
            C_SoulInfo cSoulInfoInstance = new C_SoulInfo();
            _root.MVCManagerInc.add_control("C_SoulInfo", cSoulInfoInstance);
            GameObject.Find("SoulInfo").GetComponent<M_SoulInfo>().setInfoB(soulName, color, soulIntro, soulStar, soulAbility, sellExp, soulSprite);
        } else if (InfoType == 2) {          
            // Each click flips the state, and adding or removing passes the same soul to the
            // upgrade panel so its selection and exp preview stay in step with the highlight.
            if (clickState == 0) {
                Viewer.SelectedBg.active = true;
                clickState = 1;

                provideExpAdd();

                GameObject.Find("UpgradeFightSoul").GetComponent<M_UpgradeFightSoul>().addSelectedSoul(thisSoul);
            } else if(clickState == 1) {
                Viewer.SelectedBg.active = false;
                clickState = 0;

                provideExpReduce();

                GameObject.Find("UpgradeFightSoul").GetComponent<M_UpgradeFightSoul>().removeSelectedSoul(thisSoul);
            }
        }
    }

    public void setSelect() {
        Viewer.SelectedBg.active = true;
        clickState = 1;

        provideExpAdd();

        GameObject.Find("UpgradeFightSoul").GetComponent<M_UpgradeFightSoul>().addSelectedSoul(thisSoul);
    }

    public void setSelectCancel() {
        Viewer.SelectedBg.active = false;
        clickState = 0;

        provideExpReduce();

        GameObject.Find("UpgradeFightSoul").GetComponent<M_UpgradeFightSoul>().removeSelectedSoul(thisSoul);
    }

    /// <summary>
    /// Reports selection from the highlight's visibility rather than clickState; every method in
    /// this class sets both together.
    /// </summary>
    public bool whetherSelected() {
        if(Viewer.SelectedBg.active) {
            return true;
        }

        return false;
    }

    public void provideExpAdd() {
        GameObject.Find("UpgradeFightSoul").GetComponent<M_UpgradeFightSoul>().setAddedExpInfo(thisGoods);
    }

    public void provideExpReduce() {
        GameObject.Find("UpgradeFightSoul").GetComponent<M_UpgradeFightSoul>().setReducedExpInfo(thisGoods);
    }

    public int getSoulStar() {
        return soulStar;
    }
}
