/*
 * Shows one numbered soul slot of a hero in the squad screen. A slot can be hidden, filled, empty
 * (with a plus icon) or locked when the player's level is below the slot's required level. Awake
 * wires both click triggers and calls setShow, so root and Index must already be set by then.
 * initData then fills the slot's content. Either click first stores heroId and Index on the
 * M_Squad component of the "C_Squad" object, then registers a C_SoulInfo or C_SoulList controller
 * with root's MVC manager.
 */
using UnityEngine;

public class SoulInfo : MonoBehaviour {

    public UILabel SoulName;
    public UISprite Icon;
    public UISprite IconBg;
    public UILabel SoulLevel;
    public MVCEventTrigger IconBtn;
    public MVCEventTrigger AddBtn;
    public Goods goodInfo;
    public MainCore root;
    public int Index;
    public Transform LockT;
    public Transform SoulT;
    public Transform PlusIcon;

    private Goods goodsInfo;
    private int heroId;

	private void Awake ()
    {
        // Each handler gets an EventData whose source is this component. The handlers do not read
        // its contents.
        IconBtn.onClick.Add(new EventDelegate(this, "on_IconBtn_click", new EventData(this, null)));
        AddBtn.onClick.Add(new EventDelegate(this, "on_AddBtn_click", new EventData(this, null)));
        setShow();
	}

    public void on_IconBtn_click(EventData e)
    {
        // heroId is the value last parsed by initData, and stays 0 if initData has not run.
        GameObject.Find("C_Squad").GetComponent<M_Squad>().setOldSoulId(heroId, Index);
        C_SoulInfo ControlInst = new C_SoulInfo();
        root.MVCManagerInc.add_control("C_SoulInfo",ControlInst);
        // The modeler is called in this order: the popup is built, then it is given goodsInfo,
        // then setInfoA runs.
        ControlInst.Modeler.EquipSoulPopup();
        ControlInst.Modeler.getGoodsInfo(goodsInfo);
        ControlInst.Modeler.setInfoA();
    }

    public void on_AddBtn_click(EventData e)
    {
        GameObject.Find("C_Squad").GetComponent<M_Squad>().setOldSoulId(heroId, Index);
        // Unlike the icon click, the list controller receives no goods data. It has only the slot
        // that was just stored on M_Squad.
        C_SoulList ControlInst = new C_SoulList();
        root.MVCManagerInc.add_control("C_SoulList", ControlInst);
    }

    /// <summary>
    /// 传入精魄数据
    /// </summary>
    public void initData(Goods good,string _heroId)
    {
        // _heroId must be numeric text for int.Parse. The value "0" means the slot has no hero, so
        // content and plus are hidden and the background is set to index 1 and made unclickable.
        goodsInfo = good;
        heroId = int.Parse(_heroId);
        if (_heroId == "0")
        {
            SoulT.active = false;
            PlusIcon.active = false;
            IconBg.spriteName = ColorBgUtil.getBgColor2ByIndex(1);
            (IconBg.transform.GetComponent("BoxCollider") as BoxCollider).enabled = false;
            return;
        }
        // Filled slot: shows the colored name, strength level, small icon and a background
        // matching the goods color, with the background's collider off.
        if (goodsInfo != null)
        {
            (IconBg.transform.GetComponent("BoxCollider") as BoxCollider).enabled = false;
            SoulName.text = ColorBgUtil.getNameColorBgIndex(good.getColor()) + good.getName();
            SoulLevel.text = good.getStrengthlevel().ToString();
            Icon.spriteName = good.getSmallIcon();
            IconBg.spriteName = ColorBgUtil.getBgColor2ByIndex(good.getColor());
            PlusIcon.active = false;
            SoulT.active = true;
        }
        else
        {
            // Empty slot: the plus shows and the background is clickable unless the player is
            // below the slot's level. For example, Index 2 needs level 45, so a level 44 player
            // sees LockT and no plus.
            IconBg.spriteName = ColorBgUtil.getBgColor2ByIndex(1);
            SoulT.active = false;
            PlusIcon.active = true;
            (IconBg.transform.GetComponent("BoxCollider") as BoxCollider).enabled = true;
            int reLevel = getRequireLevel();
            if (root.UserInfo["level"].AsInt < reLevel)
            {
                PlusIcon.active = false;
                LockT.active = true;
                (IconBg.transform.GetComponent("BoxCollider") as BoxCollider).enabled = false;
            }
        }
    }

    public void setShow()
    {
        // This method only ever hides LockT and never shows it. Locking here means turning off the
        // background collider and the plus.
        int level = root.UserInfo["level"].AsInt;
        int reLevel = getRequireLevel();
        if (reLevel != 0)
        {
            if (level >= reLevel)
            {
                LockT.active = false;
            }
            else
            {
                (IconBg.transform.GetComponent("BoxCollider") as BoxCollider).enabled = false;
                PlusIcon.active = false;
            }
        }
        // A requirement of 0 comes only from an Index outside 0–7, and such a slot cannot be
        // clicked through its background.
        if (reLevel == 0)
        {
            (IconBg.transform.GetComponent("BoxCollider") as BoxCollider).enabled = false;
        }
    }

    /// <summary>
    /// 0 = open 1 = second
    /// </summary>
    public int getRequireLevel()
    {
        // Required player level for each Index: slot 0 needs 1, slot 3 needs 50 and slot 7 needs
        // 80. Any other Index falls through and returns 0.
        int lv = 0;
        switch (Index)
        {
            case 0: lv = 1; break;
            case 1: lv = 40; break;
            case 2: lv = 45; break;
            case 3: lv = 50; break;
            case 4: lv = 60; break;
            case 5: lv = 70; break;
            case 6: lv = 75; break;
            case 7: lv = 80; break;
        }
        return lv;
    }
}
