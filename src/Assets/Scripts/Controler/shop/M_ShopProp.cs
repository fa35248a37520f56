/*
 * Fills one prop row of the shop from its server entry plus item-table data, prices it by how
 * often it was bought, and sends the entry to the "C_Shop" controller when its buy button is
 * clicked.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using SimpleJSON;

public class M_ShopProp : ModelBase
{
    public V_ShopProp Viewer;
    public C_ShopProp Controler;

    private int index = 0;
    private JSONNode propinfo;

    public void init()
    {
        Viewer.BuyBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, null)));
    }

    public void setInfo(JSONNode info, int _index)
    {
        index = _index;
        propinfo = info;

        float maxRatio = info["maxratio"].AsFloat;//最大倍率
        int buyTimes = info["buynums"].AsInt;//已经购买的次数
        int basePrice = info["gold"].AsInt;//价格

        // With maxratio above 1 the price grows with purchases: the multiplier is buys + 1, capped
        // at maxratio. For example, gold 50 and maxratio 3 gives 100 after 1 buy and 150 after 5.
        if (maxRatio > 1.0f)
        {
            Viewer.Price.text = (Mathf.Min(maxRatio, buyTimes + 1) * basePrice).ToString();//增长的价格
        }
        else
        {
            Viewer.Price.text = basePrice.ToString();
        }
        
        JSONNode itemInfo = _root.BagDataInc.getItemInfoById(info["item_id"].Value);
        if (itemInfo != null)
        {
            // The item name is stored in the entry so the node sent by on_click carries it.
            propinfo["name"] = itemInfo["name"].Value;
            Viewer.Name.text = itemInfo["name"].Value;
            Viewer.Des.text = itemInfo["intro"].Value;
            Viewer.Icon.spriteName = itemInfo["icon1"].Value;
            int stars = itemInfo["stars"].AsInt;
            int colorLevel = itemInfo["color"].AsInt;
            Viewer.IconBg.spriteName = ColorBgUtil.getBgColor1ByIndex(colorLevel);
        }

        int maxnums = info["maxbuynums"].AsInt;//0无限制
        // 0 blanks the tip; otherwise $X$ in the text becomes the buys left, so max 5 with 2
        // bought shows 3.
        if (maxnums == 0)
        {
            Viewer.MaxNumTip.text = string.Empty;
        }
        else
        {
            Viewer.MaxNumTip.text = _root.getLanguageByCode(10006).Replace("$X$", (maxnums - buyTimes).ToString());//次数限制
        }

    }

    public void on_click(EventData e)
    {
        _root.MVCManagerInc.send("C_Shop", "propBuyClick",propinfo);
    }

}
