/*
 * Fills and drives the soul details popup. Callers either store an item with getGoodsInfo and then
 * call setInfoA, or pass loose values to setInfoB. Both render the name, background, level cap and
 * stars, plus an ability line whose label comes from the local sg_affix table. Buttons close the
 * popup by removing the C_SoulInfo control, open the upgrade screen for a bag soul or an equipped
 * soul, or swap to the soul list.
 */
using System;
using SimpleJSON;
using UnityEngine;

public class M_SoulInfo : ModelBase {
    public V_SoulInfo Viewer = null;
    public C_SoulInfo Controler = null;

    private Goods goodsInfo;

    // Use this for initialization
    public void init () {
        Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_CloseBtn_click", new EventData(this, null)));
        Viewer.CloseViewBtn.onClick.Add(new EventDelegate(this, "on_CloseViewBtn_click", new EventData(this, null)));
        Viewer.UpgradeBtn.onClick.Add(new EventDelegate(this, "on_UpgradeBtn_click", new EventData(this, null)));

        Viewer.CloseViewBtn2.onClick.Add(new EventDelegate(this, "on_CloseViewBtn2_click", new EventData(this, null)));

        Viewer.EquipedSoulUpgrade.onClick.Add(new EventDelegate(this, "on_EquipedSoulUpgrade_click", new EventData(this, null)));
        Viewer.EquipedSoulChange.onClick.Add(new EventDelegate(this, "on_EquipedSoulChange_click", new EventData(this, null)));
    }
     
    public void Destroy() {
    }

    public void on_CloseBtn_click(EventData e) {
        _root.MVCManagerInc.del_control("C_SoulInfo");
    }

    public void on_CloseViewBtn_click(EventData e) {
        _root.MVCManagerInc.del_control("C_SoulInfo");
    }

    public void on_UpgradeBtn_click(EventData e) {
        _root.MVCManagerInc.add_control_json(_root.MVCConfig["UpgradeFightSoul"]);

        GameObject.Find("UpgradeFightSoul").GetComponent<M_UpgradeFightSoul>().setSoulInfo(goodsInfo, 0, -1);

    }

    public void on_CloseViewBtn2_click(EventData e) {
        _root.MVCManagerInc.del_control("C_SoulInfo");
    }

    public void on_EquipedSoulUpgrade_click(EventData e) {
        // The hero index is read from the squad model and passed with mode 3, whereas the bag
        // upgrade button passes mode 0 and -1.
        int heroIndex = (_root.MVCManagerInc.get_model("C_Squad") as M_Squad).passHeroIndex();

        _root.MVCManagerInc.add_control_json(_root.MVCConfig["UpgradeFightSoul"]);

        ((_root.MVCManagerInc.get_model("C_UpgradeFightSoul")) as M_UpgradeFightSoul).setSoulInfo(goodsInfo, 3, heroIndex);
    }

    public void on_EquipedSoulChange_click(EventData e) {
        C_SoulList cSoulListInstance = new C_SoulList(); ;

        _root.MVCManagerInc.add_control("C_SoulList", cSoulListInstance);

        _root.MVCManagerInc.del_control("C_SoulInfo");
    }

    public void setInfoA() {
        Goods goods = goodsInfo;
        JSONNode userInfo = _root.UserInfo;

        int level_ = userInfo["level"].AsInt;
        int color_ = goods.getColor();

        //viewShow
        Viewer.SoulName.text = ColorBgUtil.getNameColorBgIndex(color_) + goods.getName();
        Viewer.SoulBg.spriteName = ColorBgUtil.getBgColor2ByIndex(color_);
        Viewer.SoulType.text = goods.getIntro();

        string goodsLevel_ = goods.getStrengthlevel().ToString();

        // The level cap rises by 5 for every 10 player levels using integer division; for example,
        // player level 23 gives (2 + 1) * 5 = 15.
        string nextLevel = ((level_ / 10 + 1) * 5).ToString();
        Viewer.SoulLevel.text = goodsLevel_ + "/" + nextLevel;

        int star_ = goods.getStars();

        setStarShow(star_);

        Viewer.SoulPic.spriteName = goods.getSmallIcon();

        string ability_ = goods.getAbilitydata();

        // Souls without ability data show a language string and their sell experience instead of a
        // stat.
        if (ability_ == string.Empty) {
            Viewer.SoulTypeName.text = _root.getLanguageByCode(LanguageCode.TYPE1019) + ":[ff00ff] +" + goods.getSellexp().ToString();
            return;
        }

        // Ability data is split on '|': field 0 is the affix id looked up in sg_affix, field 1 is
        // a base value and field 2 is the gain per strength level; parsing throws if field 1 or 2
        // is missing or not numeric.
        string[] temp_ = ability_.Split('|');
        JSONNode table_;
        string attr_ = string.Empty;

        string tempAttr = temp_[0];
        int attrId;
        // A non-numeric id leaves attrId at 0, and the query still runs.
        int.TryParse(tempAttr, out attrId);
        string sqlA = "SELECT * FROM sg_affix WHERE A =" + attrId;

        SQLiteQuery pQuery = new SQLiteQuery(_root.ConnDBInc.DB, sqlA);

        // Column B of the last matching row becomes the label; with no match the label stays
        // empty.
        while (pQuery.Step()) {
            table_ = pQuery.GetOneData();
            attr_ = table_["B"];
        }

        pQuery.Release();

        // The shown value is base + level * gain, so data 5|10|2 at level 3 gives 10 + 3 * 2 = 16.
        int outPutAbility_ = int.Parse(temp_[1]) + int.Parse(goodsLevel_) * int.Parse(temp_[2]);
        Viewer.SoulTypeName.text = attr_ + ":[ff00ff] +" + outPutAbility_.ToString();
    }

    public void setInfoB(string name, int color, string intro, int star, string ability, string _sellExp, string _sprite) {
        JSONNode userInfo = _root.UserInfo;

        int level_ = userInfo["level"].AsInt;

        //viewShow
        Viewer.SoulName.text = ColorBgUtil.getNameColorBgIndex(color) + name;
        Viewer.SoulBg.spriteName = ColorBgUtil.getBgColor2ByIndex(color);
        Viewer.SoulType.text = intro;

        string nextLevel = ((level_ / 10 + 1) * 5).ToString();
        Viewer.SoulPic.spriteName = _sprite;
        // These souls carry no strength level, so the level shows as 0 and the ability value below
        // is field 1 without scaling.
        Viewer.SoulLevel.text = "0/" + nextLevel;

        int star_ = star;

        setStarShow(star_);

        Viewer.UpgradeT.active = false;

        Viewer.CloseT1.active = false;
        Viewer.CloseT2.active = true;

        string ability_ = ability;

        if (ability == string.Empty) {
            Viewer.SoulTypeName.text = _root.getLanguageByCode(LanguageCode.TYPE1019) + ":[ff00ff] +" + _sellExp;
            return;
        }

        string[] temp_ = ability_.Split('|');
        JSONNode table_;
        string attr_ = string.Empty;

        string tempAttr = temp_[0];
        int attrId;
        int.TryParse(tempAttr, out attrId);
        string sqlA = "SELECT * FROM sg_affix WHERE A =" + attrId;

        SQLiteQuery pQuery = new SQLiteQuery(_root.ConnDBInc.DB, sqlA);

        while (pQuery.Step()) {
            table_ = pQuery.GetOneData();
            attr_ = table_["B"];
        }

        pQuery.Release();

        Viewer.SoulTypeName.text = attr_ + ":[ff00ff] +" + temp_[1];
    }

    /// <summary>
    /// Only turns star objects on and never off. Odd counts use indexes 0 to 4 (1 uses 2; 3 uses 1,
    /// 2 and 3; 5 uses 0 to 4), while even counts use the separate group 5 to 8 (2 uses 6 and 7; 4
    /// uses 5 to 8). Counts outside 1 to 5 show nothing.
    /// </summary>
    public void setStarShow(int num) {
        switch(num) {
            case 1:
            Viewer.Stars[2].active = true;
            break;
            case 2:
            Viewer.Stars[6].active = true;
            Viewer.Stars[7].active = true;
            break;
            case 3:
            Viewer.Stars[1].active = true;
            Viewer.Stars[2].active = true;
            Viewer.Stars[3].active = true;
            break;
            case 4:
            Viewer.Stars[5].active = true;
            Viewer.Stars[6].active = true;
            Viewer.Stars[7].active = true;
            Viewer.Stars[8].active = true;
            break;
            case 5:
            Viewer.Stars[1].active = true;
            Viewer.Stars[2].active = true;
            Viewer.Stars[3].active = true;
            Viewer.Stars[4].active = true;
            Viewer.Stars[0].active = true;
            break;
        }
    }

    public void getGoodsInfo(Goods goods) {
        goodsInfo = goods;
    }

    /// <summary>
    /// Switches the bottom bar to BottomT2, lowers the background's bottom anchor and shifts the
    /// panel down by 13.5 units.
    /// </summary>
    public void EquipSoulPopup() {
        Viewer.BottomT1.active = false;
        Viewer.BottomT2.active = true;
        Viewer.BgRect.bottomAnchor.Set(0f, -127f);
        Viewer.transform.localPosition = new Vector3(0, -13.5f, 0);
    }
}
