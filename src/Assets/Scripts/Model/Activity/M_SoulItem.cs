/*
 * Drives one row of the soul list. setInfo fills the row from a Goods item, including an ability
 * line computed from sg_affix. The row's button opens the upgrade screen by default, or, after
 * setSoulListItem, sends an equip request. The reply arrives as the Php_18_10 event, which is
 * subscribed in init and removed in Destroy. The handler closes the list only in a row whose equip
 * button was pressed.
 */
using System;
using SimpleJSON;
using UnityEngine;

public class M_SoulItem : ModelBase {
    public V_SoulItem Viewer = null;
    public C_SoulItem Controler = null;

    private Goods goodsInfo;

    /// <summary>
    /// Set to 1 when this row's equip button is pressed; Php_18_10 closes the list only for such
    /// rows.
    /// </summary>
    private int mark;

    /// <summary>
    /// 0 by default, which makes the button open the upgrade screen; setSoulListItem sets it to 1
    /// so the button equips instead.
    /// </summary>
    private int myBtnType;

    // Use this for initialization
    public void init () {
        Viewer.Upgrade.onClick.Add(new EventDelegate(this, "on_Upgrade_click", new EventData(this, null)));
        Viewer.IconClick.onClick.Add(new EventDelegate(this, "on_Icon_click", new EventData(this, null)));
        EventCenter.instance().asyn_add(this, "Php_18_10");
    }
     
    public void Destroy() {
        EventCenter.instance().remove(this, "Php_18_10");
    }

    public void requestEquip() {

        int[] indexList = new int[3];
        // The squad model supplies the target: index 0 is the hero id, index 1 is the item id
        // being replaced and index 2 is the slot position, matching the request fields below.
        indexList = GameObject.Find("C_Squad").GetComponent<M_Squad>().saveSoulIdAndHeroId();

        JSONArray array_ = GameObject.Find("C_Squad").GetComponent<M_Squad>().passSoulsInfo();
        int selectedCategory = goodsInfo.getCategory();

        // Rejects the equip with a tip if a slot other than the target position already holds a
        // soul of the same category; the target slot itself is skipped, so a same-category soul
        // can be replaced there.
        for (int i = 0; i < array_.Count; i++) {
            JSONNode temp_ = array_[i];
            if (temp_ != null) {
                JSONNode itemInfo = _root.BagDataInc.getItemInfoById(temp_[0].Value);
                if (itemInfo != null) {
                    int tempCategory = itemInfo["category"].AsInt;

                    if (tempCategory == selectedCategory && i != indexList[2]) {
                        SceneConfig.instance().show_systemTips(_root.getLanguageByCode(LanguageCode.TYPE1028));

                        return;
                    }
                }
            }
        }

        JSONNode d_ = new JSONClass();

        d_["code"] = "18-10";

        d_["data"] = new JSONClass();
        d_["data"]["user_hero_id"].AsInt = indexList[0];
        d_["data"]["new_user_item_id"].AsInt = goodsInfo.getId();
        d_["data"]["old_user_item_id"].AsInt = indexList[1];
        d_["data"]["position"].AsInt = indexList[2];

        // The reply is handled in Php_18_10.
        _root.NetProxyInc.send_to_socket_php(d_, true);
    }

    public void Php_18_10(EventData e) {
        if (mark == 1) {
            _root.MVCManagerInc.del_control("C_SoulList");
        }
        else {
            return;
        }
    }

    public void setInfo(Goods goods) {
        goodsInfo = goods;
        //set view
        Viewer.Level.text = goods.getStrengthlevel().ToString();

        Viewer.SoulName.text = ColorBgUtil.getNameColorBgIndex(goods.getColor()) + goods.getName();
        Viewer.Star.text = goods.getStars().ToString();

        // The equipped-on label is only turned on, for souls with a positive hero id; nothing here
        // turns it off.
        if(0 < goods.getHeroId()) {
            Viewer.EquippedOn.text = goods.getDes();
            Viewer.EquippedOn.transform.active = true;
        }

        Viewer.Quality.text = goods.getQuality().ToString();
        Viewer.SoulPic.spriteName = goods.getSmallIcon();
        Viewer.SoulBg.spriteName = ColorBgUtil.getBgColor2ByIndex(goods.getColor());

        string ability_ = goods.getAbilitydata();
        string level_i = goods.getStrengthlevel().ToString();

        if (ability_ == string.Empty) {
            Viewer.Des.text = _root.getLanguageByCode(LanguageCode.TYPE1019) + "+" + goods.getSellexp().ToString();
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

        // The value is field 1 plus strength level times field 2, as in the details popup; a
        // missing or non-numeric field makes indexing or int.Parse throw.
        int outPutAbility_ = int.Parse(temp_[1]) + int.Parse(level_i) * int.Parse(temp_[2]);
        Viewer.Des.text = attr_ + "+" + outPutAbility_.ToString();
    }

    public void on_Upgrade_click(EventData e) {
        if (myBtnType == 1) {
            mark = 1;
            requestEquip();
        } else if(myBtnType == 0) {
            _root.MVCManagerInc.add_control_json(_root.MVCConfig["UpgradeFightSoul"]);

            GameObject.Find("UpgradeFightSoul").GetComponent<M_UpgradeFightSoul>().setSoulInfo(goodsInfo, 0, -1);
        }
    }

    public void on_Icon_click(EventData e) {
        //send data
        C_SoulInfo cSoulInfoInstance = new C_SoulInfo();
        _root.MVCManagerInc.add_control("C_SoulInfo", cSoulInfoInstance);
        GameObject.Find("SoulInfo").GetComponent<M_SoulInfo>().getGoodsInfo(goodsInfo);
        GameObject.Find("SoulInfo").GetComponent<M_SoulInfo>().setInfoA();
    }

    /// <summary>
    /// Puts the row in equip mode: the icon's collider is disabled so taps no longer open the
    /// details popup, and the button now sends an equip request.
    /// </summary>
    public void setSoulListItem () {
        (Viewer.IconClick.transform.GetComponent("BoxCollider") as BoxCollider).enabled = false;

        myBtnType = 1;
    }
}
