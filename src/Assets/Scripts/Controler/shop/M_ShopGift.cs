/*
 * Fills one gift row of the shop from its server entry merged with item-table data, and forwards
 * clicks. The buy button hands the gift node to the "C_Shop" controller, and the icon opens a
 * reward preview. setInfo must run first, since both handlers read the giftinfo and rewarddata it
 * stores.
 */
using UnityEngine;
using System.Security.Cryptography;
using SimpleJSON;

public class M_ShopGift : ModelBase
{
    public V_ShopGift Viewer;
    public C_ShopGift Controler;

    private int index = 0;
    private JSONNode giftinfo;
    private string rewarddata;

    public void init()
    {
        Viewer.BuyBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, null)));
        Viewer.IconBtn.onClick.Add(new EventDelegate(this, "on_IconBtn_click", new EventData(this, null)));
    }

    /// <summary>
    /// 奖品预览
    /// </summary>
    /// <param name="e"></param>
    public void on_IconBtn_click(EventData e)
    {
        // Opens the preview with the item's reward data and the gift's needvip value, then fires
        // "checkNextNode".
        if (rewarddata != string.Empty)
        {
            C_GiftPreview control = new C_GiftPreview();
            _root.MVCManagerInc.add_control("C_GiftPreview", control);

            control.Modeler.setRewardInfo(rewarddata, giftinfo["needvip"].Value);
            EventCenter.instance().asyn_send(this, "checkNextNode", null);
        }
    }

    /// <summary>
    /// The item's intro and name are written back into the gift node, so the node later sent by
    /// on_click carries them.
    /// </summary>
    public void setInfo(JSONNode info,int _index)
    {
        index = _index;
        giftinfo = info;
        JSONNode itemInfo = _root.BagDataInc.getItemInfoById(info["item_id"].Value);
        if (itemInfo != null)
        {
            rewarddata = itemInfo["rewarddata"].Value;
            giftinfo["intro"] = itemInfo["intro"].Value;
            giftinfo["name"] = itemInfo["name"].Value;
            Viewer.Des.text = itemInfo["intro"].Value;
            Viewer.Icon.spriteName = itemInfo["icon1"].Value;
            int stars = itemInfo["stars"].AsInt;
            int colorLevel = itemInfo["color"].AsInt;
            Viewer.IconBg.spriteName = ColorBgUtil.getBgColor1ByIndex(colorLevel);
        }

        Viewer.Name.text = info["needvip"];
        Viewer.OriginalPrice.text = info["originalgold"];
        Viewer.Price.text = info["gold"];
        int maxTimes = info["maxbuynums"].AsInt;
        int currentTimes = info["buynums"].AsInt;

        // When no purchases remain, the button text changes and the row is greyed out; for
        // example, max 3 with 3 bought gives 0, and a max of 0 greys the row as well. Nothing here
        // reverses the grey on a later call.
        if (maxTimes - currentTimes <= 0)//灰化
        {
            Viewer.BuyBtnLabel.text = _root.getLanguageByCode(10007);
            Viewer.Gray.ChangeGrey();
        }
       
    }

    public void on_click(EventData e)
    {
        _root.MVCManagerInc.send("C_Shop", "giftBuyClick",giftinfo);
        
    }

}
