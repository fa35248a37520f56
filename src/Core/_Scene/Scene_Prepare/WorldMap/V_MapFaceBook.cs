/*
 * Shows one guild shop entry: its price, its remaining purchases, a level requirement for entries
 * that are not type 1, and a reward icon. Buying sends an exchange request. init must run before
 * initData because initData reads _root. The buy button passes the stored id to the C_GuildShop
 * model.
 */
using UnityEngine;
using System;


public class GuildShopItem : MonoBehaviour
{

    private MainCore _root;

    private string id;

    private string itemid;

    public UILabel ItemName;

    public UILabel Price;

    public UILabel CanBuyNum;

    public UISprite Icon;

    public UISprite IconBg;

    public UILabel NeedLevel;

    public MVCEventTrigger BuyBtn;

    public MVCEventTrigger IconBtn;

    public Transform IconItem;


    // Use this for initialization
    public void init(MainCore root)
    {

        _root = root;
        BuyBtn.onClick.Add(new EventDelegate(this, "on_buy_click", new EventData(this, null)));

    }

    public void initData(SimpleJSON.JSONNode _data, int _type)
    {

        int storelevel = _root.GuildInfo["teaminfo"]["storelevel"].AsInt;
        int needlevel = _data["needlevel"].AsInt;
        id = _data["id"];
        string rewarddata = _data["rewarddata"];
        // rewarddata must hold at least two '|'-separated parts; the second one is kept as itemid,
        // so "a|b|c" gives "b".
        itemid = rewarddata.Split('|')[1];

        Price.text = _data["worth"];

        // Type 1 uses text 10216 and has no level check. Other types use text 10217 and show the
        // required level when the guild store level is below it.
        if (1 == _type)
        {
            CanBuyNum.text = "[ff0000]" + _root.getLanguageByCode(10171) + "[00ff00] " +
                                _root.getLanguageByCode(10216) + _data["remainnums"] + _root.getLanguageByCode(10069);

        }
        else
        {
            CanBuyNum.text = "[ff0000]" + _root.getLanguageByCode(10171) + "[00ff00] " +
                                _root.getLanguageByCode(10217) + _data["remainnums"] + _root.getLanguageByCode(10069);
            if (storelevel < needlevel)
            {
                NeedLevel.text = _root.getLanguageByCode(10218) + needlevel + _root.getLanguageByCode(10219);
                NeedLevel.gameObject.SetActive(true);
            }
            else {
                NeedLevel.gameObject.SetActive(false);            
            }
        }

        // Each call clones a new icon holder under this entry at a fixed offset and fills it from
        // rewarddata.
        Transform parent = Instantiate(IconItem) as Transform;
        parent.parent = transform;
        parent.localPosition = new Vector3(-148f, 22f, 0f);
        parent.localScale = Vector3.one;
        C_CommonIcon controller = new C_CommonIcon();
        controller.Build(parent.gameObject, transform);
        controller.Modeler.setRewardInfo(rewarddata);

    }

    private void on_buy_click()
    {
        M_GuildShop modelScript = _root.MVCManagerInc.get_model("C_GuildShop") as M_GuildShop;
        modelScript.sendCodeExchange(id);
    }

    public void destroy()
    {
        // Destroys the entry's whole object, including any icon holders under it.
        Destroy(gameObject);
    }
}
