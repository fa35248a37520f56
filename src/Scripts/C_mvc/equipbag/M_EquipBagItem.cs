/*
 * Drives one row of an item list (equipment, treasure, prop, combine piece or fashion) whose look
 * and actions depend on the markTag passed to SetInfo. SetInfo stores the goods, markTag, backId
 * and any fashion data, fills the view, shows or hides Btns[0..3] and can bind each button to
 * on_btns_click with its index as the event name. init binds the icon to on_icon_click. Both click
 * handlers read the state SetInfo stored, so SetInfo must run before any click. Each handler opens
 * or updates other controls through _root.MVCManagerInc by name.
 */
using System;
using UnityEngine;


public class M_EquipBagItem : ModelBase {
        public V_EquipBagItem Viewer;
        public C_EquipBagItem Controler;

        private string backId;
        private int category;
        /// <summary>
        /// Chooses the EquipBagItemType branch in SetInfo and in both click handlers; it stays 0
        /// until SetInfo sets it.
        /// </summary>
        private int markTag=0;
        private Goods goodInfo;
        private FashionData m_FashionData;

        public void init(){
                Viewer.IconBtn.onClick.Add (new EventDelegate (this, "on_icon_click", new EventData(this, null)));

        }

        public void Destroy(){
        }


    public void Awake()
    {
    }

    /// <summary>
    /// Bound in init; opens a detail control chosen by markTag, while equipDrop, fashionBag and any
    /// unmatched tag do nothing.
    /// </summary>
    private void on_icon_click()
    {
        switch (markTag)
        {
            case EquipBagItemType.equipBag:
                // Goods with a suit id above zero open the suit variant and always pass 1 as its
                // tag; other goods pass markTag through unchanged.
                if (0 < goodInfo.getSuit_id())
                {
                    C_SuitEquipInfo c_squipinfo = new C_SuitEquipInfo();
                    // The suit control is registered under the same "C_EquipInfo" name as the
                    // plain one, so a del_control("C_EquipInfo") removes whichever is open.
                    _root.MVCManagerInc.add_control("C_EquipInfo", c_squipinfo);
                    c_squipinfo.Modeler.SetInfo(goodInfo, 1);
                }
                else
                {
                    C_EquipInfo c_squipinfo = new C_EquipInfo();
                    _root.MVCManagerInc.add_control("C_EquipInfo", c_squipinfo);
                    c_squipinfo.Modeler.SetInfo(goodInfo, markTag);
                }
                break;
            case EquipBagItemType.equipDrop:
                break;
            case EquipBagItemType.treausreBag:
                C_TreasureInfo c = new C_TreasureInfo();
                _root.MVCManagerInc.add_control("C_TreasureInfo", c);
                c.Modeler.SetInfo(goodInfo, EquipBagItemType.treasureEquip);
                break;
            case EquipBagItemType.prop:
                C_PropItemTips c1 = new C_PropItemTips();
                _root.MVCManagerInc.add_control("C_PropItemTips", c1);
                c1.Modeler.setGoodInfo(goodInfo);
                break;
            case EquipBagItemType.fashionBag:
                break;
        }
    }

    /// <summary>
    /// e.Name is the button index ("0" to "3") set in the binding loop at the end of SetInfo; the
    /// same index means a different action per markTag, and index/tag pairs not handled here do
    /// nothing.
    /// </summary>
    public void on_btns_click(EventData e){
                switch (e.Name) {
                case "0":
                        if (markTag == EquipBagItemType.equipBag) {
                                C_EquipStrength c = new C_EquipStrength ();
                                _root.MVCManagerInc.add_control("C_EquipStrength",c);
                                c.Modeler.setInfo(goodInfo,EquipBagItemType.equipBag);
                                _root.MVCManagerInc.hide_control ("C_EquipBag");
                        } else if (markTag == EquipBagItemType.treausreBag) {
                                C_TreasureStrength c = new C_TreasureStrength ();
                                _root.MVCManagerInc.add_control("C_TreasureStrength",c);
                                c.Modeler.setInfo(goodInfo,EquipBagItemType.treasureEquip);
			} else if (markTag == EquipBagItemType.equipComBine) {
				(_root.MVCManagerInc.get_model ("C_EquipBag") as M_EquipBag).check_drop (goodInfo);
			} else if(markTag == EquipBagItemType.fashionBag) {
				// The bag control is deleted and the people info hidden before the fashion
				// strength panel is added; m_FashionData, set only in the fashionBag branch of
				// SetInfo, is passed by ref.
				_root.MVCManagerInc.del_control ("C_EquipBag");
				_root.MVCManagerInc.hide_control ("C_PeopleInfo");
				C_FashionStrength c = new C_FashionStrength();
				_root.MVCManagerInc.add_control("C_FashionStrength",c);
				c.Modeler.setStrengthInfo(ref m_FashionData);
			}
			break;
                case "1":
			if (markTag == EquipBagItemType.equipBag) {
				if (SceneConfig.instance ().checkSystemOpen (SystemType.EquipBaptize, true)) {
					(_root.MVCManagerInc.get_model ("C_EquipBag") as M_EquipBag).EquipInfoWash (backId);
				}
			} else if (markTag == EquipBagItemType.equipComBine) {
				(_root.MVCManagerInc.get_model ("C_EquipBag") as M_EquipBag).onEquipSpCombine (backId);
			}
			break;
		case "2":
			if (markTag == EquipBagItemType.equipDrop) {
				(_root.MVCManagerInc.get_model ("C_Squad") as M_Squad).onEquipClick (goodInfo);
				(_root.MVCManagerInc.get_model ("C_ChangeEquip") as M_ChangeEquip).on_Close_click ();
			} else if (markTag == EquipBagItemType.prop) {
				(_root.MVCManagerInc.get_model ("C_Bag") as M_Bag).onGoodsUse (goodInfo);
			}
			break;
		case "3":
			if (markTag == EquipBagItemType.treausreBag && SceneConfig.instance ().checkSystemOpen (SystemType.TreasurePurify, true)) {
				C_TreasureRefining c = new C_TreasureRefining ();
				_root.MVCManagerInc.add_control ("C_TreasureRefining", c);
				c.Modeler.setInfo (goodInfo, EquipBagItemType.treasureEquip);
			} 
			break;
		}
		// Sent after every button press, including ones that matched no branch.
		EventCenter.instance().asyn_send (this, "checkNextNode", null);
	}

	/// <summary>
	/// boo decides whether the buttons get on_btns_click handlers; onClick.Add appends, so each
	/// call with true adds another handler per button.
	/// </summary>
	public void SetInfo(Goods good, bool boo, int _markTag)
		{
		goodInfo = good;
		markTag = _markTag;
		category = good.getCategory();
		Viewer.Type.text = HeroUtil.getGoodTypeLabelByType(good.getType(), good.getCategory());
		Viewer.Name.text = ColorBgUtil.getNameColorBgIndex(good.getColor()) + good.getName();
		Viewer.IconBg.spriteName = ColorBgUtil.getBgColor1ByIndex(good.getColor());
		

        // Equipment-style rows show stats, then keep buttons by tag: equipBag keeps 0 and 1,
        // equipDrop keeps only 2, treasure keeps 0 and 3.
        if (markTag == EquipBagItemType.equipBag || markTag == EquipBagItemType.equipDrop || markTag == EquipBagItemType.treausreBag)
        {
                    Viewer.Des.text = good.getDes();
			Viewer.Star.text = good.getStars() + string.Empty;
			Viewer.Level.text = good.getStrengthlevel() + string.Empty;
			Viewer.Bouns.text = good.getBouns();
                	Viewer.Quality.text = good.getQuality() + string.Empty;
			if (markTag == EquipBagItemType.equipBag) {
				Viewer.Btns [2].gameObject.SetActive (false);
				Viewer.Btns [3].gameObject.SetActive (false);
			} else if (markTag == EquipBagItemType.equipDrop) {
				Viewer.Btns [0].gameObject.SetActive (false);
				Viewer.Btns [1].gameObject.SetActive (false);
				Viewer.Btns [3].gameObject.SetActive (false);
			} else {
				Viewer.Btns [2].gameObject.SetActive (false);
				Viewer.Btns [1].gameObject.SetActive (false);
			}
		if (0 < good.getSuit_id ()) {
			Viewer.SuitEffect.SetActive (true);
		} else {
			Viewer.SuitEffect.SetActive (false);
		}
// Forward level is shown only for treasure goods, and a level of 0 shows as empty text.
if (goodInfo.getType() == HTYPEConst.Treasure)
    {
        Viewer.ForwardLv.text = 0 < goodInfo.getForwardlevel()
            ? goodInfo.getForwardlevel().ToString()
            : string.Empty;
    }
}
else if (markTag == EquipBagItemType.equipComBine || markTag == EquipBagItemType.prop)
{
            // Count and combine state apply to combine pieces and props; for example, needs 10
            // with count 7 shows NotClooected and hides button 1, while count 10 shows button 1.
            int num = good.getCount();
            Viewer.Num.text = _root.getLanguageByCode(10142) + num;
			Viewer.Des.text = good.getIntro();
			if(good.getCombineneeds()<=num){
				Viewer.NotClooected.SetActive(false);
				Viewer.Btns[1].gameObject.SetActive(true);
			}else{
				Viewer.NotClooected.SetActive(true);
				Viewer.Btns[1].gameObject.SetActive(false);
			}
                        // Goods of type 10 hide button 2 whatever their tag.
                        if (good.getType ()== 10) {
                                Viewer.Btns [2].gameObject.SetActive (false);
                        }
			// Runs after the count check, so a prop ends with buttons 0 and 1 and NotClooected
			// hidden; a combine piece loses button 2 instead.
			if (markTag == EquipBagItemType.prop) {
				Viewer.Btns [0].gameObject.SetActive (false);
				Viewer.Btns [1].gameObject.SetActive (false);
				Viewer.NotClooected.SetActive (false);
			} else {
				Viewer.Btns [2].gameObject.SetActive (false);
			}
		}

		// Fashion rows replace the name, icon and bonus text with FashionData values and leave
		// only button 0 visible.
		if(markTag == EquipBagItemType.fashionBag)
		{
			FashionData ff = FashionDao.getFashionByGoods(good);
            m_FashionData = ff;
			Viewer.Name.text = ColorBgUtil.getNameColorBgIndex(good.getColor())  + ff.getFashionName();
			Viewer.Icon.spriteName = ff.getSmallIcon();
            Viewer.IconBg.spriteName = ColorBgUtil.getBgColor1ByIndex(good.getColor());
            	Viewer.IconB.normalSprite = ff.getSmallIcon();
			Viewer.Des.gameObject.SetActive(false);
            
            		Viewer.Star.text = good.getStars() + string.Empty;
			Viewer.Level.text = good.getStrengthlevel() + string.Empty;
			Viewer.Bouns.text = ff.getBoundAttr();
                	Viewer.Quality.text = good.getQuality() + string.Empty;
			
			Viewer.Btns[0].gameObject.SetActive(true);
			Viewer.Btns[1].gameObject.SetActive(false);
			Viewer.Btns[2].gameObject.SetActive(false);
			Viewer.Btns[3].gameObject.SetActive(false);

			if 		(0 < good.getSuit_id ()) 
			{
				Viewer.SuitEffect.SetActive (true);
			} 
			else 
			{
				Viewer.SuitEffect.SetActive (false);
    			}
		}
        

		// Goods of types other than 1, 5 and 14 switch to ItemIconAtlas; those three keep the
		// atlas already on the icon.
		if (good.getType() != 1
            && good.getType() != 5
            && good.getType() != 14) {
			Viewer.Icon.atlas = Viewer.ItemIconAtlas;
		}
		// Fashion rows skip this so the FashionData icon set above is not overwritten.
		if (markTag != EquipBagItemType.fashionBag) {
			Viewer.Icon.spriteName = good.getSmallIcon ();
			Viewer.IconB.normalSprite = good.getSmallIcon ();
		}

        if (boo) {
			int i = 0;
			foreach (MVCEventTrigger mm in Viewer.Btns) {
				// Each button's event name is its position in Btns, which on_btns_click switches
				// on.
				mm.onClick.Add (new EventDelegate (this, "on_btns_click", new EventData (this, i.ToString ())));
				i++;
			}
		}
		// Read later by the wash and combine actions of on_btns_click.
		backId = good.getBackId ();
	}

}
