/*
 * Shows details for one equipment or treasure item and routes its replace, unload, strengthen and
 * wash buttons. SetInfo fills the view: treasures get strength, refinement and a bond list built
 * from "sg_treasure" and "sg_profit" data; other goods get a strength cap and an optional suit
 * section. SetInfo also sets the button layout from markTag and stores backId, category and type
 * for on_click. Each action calls the squad or bag model, or opens another control, then goes
 * through on_close_click, which deletes both info controls and sends "checkNextNode".
 * setViewOthers must be called before SetInfo for its level to be used.
 */
using System;
using SimpleJSON;
using UnityEngine;

public class M_EquipInfo : ModelBase {
        public V_EquipInfo Viewer;
        public C_EquipInfo Controler;

	private string backId;

	private int category;
	private int euqipType;
	private int markTag=0;
	private string parentName;
	private Goods goodInfo;
	private int userLv;
	/// <summary>
	/// Set only by setViewOthers; on_close_click shows it again when markTag is 7.
	/// </summary>
	private M_ViewOtherSquad ViewOtherSquad;
	public void init(){
		Viewer.CloseBtn.onClick.Add (new EventDelegate (this, "on_close_click", new EventData(this, null)));
		Viewer.ConfirmBtn.onClick.Add (new EventDelegate (this, "on_close_click", new EventData(this, null)));
		Viewer.ReplaceBtn.onClick.Add (new EventDelegate (this, "on_click", new EventData(this, "ReplaceBtn")));
		Viewer.UnloadBtn.onClick.Add (new EventDelegate (this, "on_click", new EventData(this, "UnloadBtn")));				
		Viewer.StrengthBtn.onClick.Add (new EventDelegate (this, "on_click", new EventData(this, "StrengthBtn")));	
		Viewer.WashBtn.onClick.Add (new EventDelegate (this, "on_click", new EventData(this, "WashBtn")));
	}
	
	public void Destroy(){
		cleanControls();
	}	

	private void cleanControls(){

	}

	/// <summary>
	/// Deletes both the treasure and the equipment info controls whichever one is open, so this one
	/// close path serves both panels.
	/// </summary>
	private void on_close_click(){
        if (markTag == 7)
        {
            ViewOtherSquad.Show();
        }
        _root.MVCManagerInc.del_control("C_TreasureInfo");
        _root.MVCManagerInc.del_control("C_EquipInfo");
		EventCenter.instance().asyn_send (this, "checkNextNode", null);
    }
    private void on_click(EventData e) {
		switch (e.Name) {
		case "ReplaceBtn":
			// Weapons pass their category as is, other goods pass category + 4; for example,
			// category 2 becomes 6.
			if (euqipType == HTYPEConst.Weapon)
				(_root.MVCManagerInc.get_model ("C_Squad") as M_Squad).initChangeEquip (category);
				else
				(_root.MVCManagerInc.get_model ("C_Squad") as M_Squad).initChangeEquip (category + 4);
				on_close_click ();
				break;
			case "UnloadBtn":
				(_root.MVCManagerInc.get_model ("C_Squad") as M_Squad).onEquipPutDown (backId);
				on_close_click ();
			break;
		case "StrengthBtn":
			// The equipBag and squadInfo branches reload the goods from BagDataInc by parsing
			// backId as an int, hide their parent panel and add C_PeopleInfo with null; any other
			// tag goes to treasure strengthening with the stored goodInfo.
			if (markTag == EquipBagItemType.equipBag) {
				C_EquipStrength c = new C_EquipStrength ();
				_root.MVCManagerInc.add_control("C_EquipStrength",c);
				c.Modeler.setInfo(_root.BagDataInc.getGoodsById(int.Parse(backId)),markTag);
				_root.MVCManagerInc.hide_control ("C_EquipBag");
				_root.MVCManagerInc.add_control("C_PeopleInfo", null);
			} else if (markTag == EquipBagItemType.squadInfo) {
				C_EquipStrength c = new C_EquipStrength ();
				_root.MVCManagerInc.add_control("C_EquipStrength",c);
				c.Modeler.setInfo(_root.BagDataInc.getGoodsById(int.Parse(backId)),markTag);
				_root.MVCManagerInc.hide_control ("C_Squad");
				_root.MVCManagerInc.add_control("C_PeopleInfo", null);
			} else {
				C_TreasureStrength c = new C_TreasureStrength ();
				_root.MVCManagerInc.add_control("C_TreasureStrength",c);
				c.Modeler.setInfo(goodInfo,markTag);
				_root.MVCManagerInc.del_control("C_TreasureInfo");
			}
			on_close_click();
			break;
		case "WashBtn":
			// A markTag above 2 goes to refining; this closes only when the system check passes.
			// Lower tags go to baptize through the bag or squad model, chosen by tag.
			if (2 < markTag) {
				if (SceneConfig.instance ().checkSystemOpen (SystemType.TreasurePurify, true)) {
					C_TreasureRefining c = new C_TreasureRefining ();
					_root.MVCManagerInc.add_control ("C_TreasureRefining", c);
					c.Modeler.setInfo (goodInfo, markTag);
					_root.MVCManagerInc.del_control ("C_TreasureInfo");
					on_close_click ();
				}
			} else if (SceneConfig.instance ().checkSystemOpen (SystemType.EquipBaptize, true)) {
				if (markTag == EquipBagItemType.equipBag) {
					(_root.MVCManagerInc.get_model ("C_EquipBag") as M_EquipBag).EquipInfoWash (backId);


				} else if (markTag == EquipBagItemType.squadInfo) {
					(_root.MVCManagerInc.get_model ("C_Squad") as M_Squad).EquipInfoWash (backId);
				}
				on_close_click ();
			}
			break;
		}
	}

	public void SetInfo(Goods good,int _markTag){
		markTag = _markTag;
		goodInfo = good;
		// A level already set by setViewOthers is kept if positive; otherwise the player's own
		// level is read from UserInfo.
		userLv = 0 < userLv ? userLv : _root.UserInfo["level"].AsInt;
		if (good.getType () == HTYPEConst.Treasure) {
			JSONNode treasureData = _root.getData ("sg_treasure", good.getItemId().ToString());
			string bouns = ( string)treasureData ["profitdata"];
			Viewer.StrengthLv.text = string.Format(_root.getLanguageByCode(10143) + ":{0}",good.getStrengthlevel());
			Viewer.StrengthLv2.text =  "+" + good.getStrengthlevel();
			Viewer.NextProperty.text = HeroUtil.calculate_treasure_unlock_bouns (goodInfo);

			// 觉醒加成
			int forwardlevel = goodInfo.getForwardlevel();
			// Refine data has the form "type|value", and the value is multiplied by the forward
			// level: "5|20" at level 2 shows 40 next to the name for bonus type 5.
			if (0 < forwardlevel) {
				JSONNode forWard = _root.BagDataInc.HasRefine (goodInfo);
				string extraData = ( string)forWard ["refineabilitydata"];
				if (string.Empty != extraData) {
					string[] sub1 = extraData.Split ('|');
					Viewer.RefineProperty.text = string.Format ("{0}:    {1}", HeroUtil.getBounsNameByType (int.Parse (sub1 [0])), (int.Parse (sub1 [1]) * forwardlevel));
				} 
			} else {
				Viewer.RefineProperty.text = _root.getLanguageByCode(10434);
			}

			// Each row of profitdata gives a hero id in column 0 and a profit id in column 1;
			// items stack 152 units apart, so row 2 sits at y = -349.
			if (string.Empty != bouns) {
				string[][] sub = StringUtil.str2Array (bouns);
				int len = sub.Length;
				for (int i = 0; i < len; i++) {
					JSONNode temp = _root.getData ("sg_profit", sub [i][1]);

					Transform vq = Instantiate (Viewer.TreasurejibanItem) as Transform;
					vq.parent = Viewer.TreasurejibaGroup;
					vq.localPosition = new Vector3 (330, -45 - i * 152, 0);
					vq.localScale = Vector3.one;

					TreasureJibanItem ff = vq.GetComponent<TreasureJibanItem> ();
					// The check comes after instantiation, so a row whose first field is "1" still
					// takes its position but gets no init.
					if ("1".Equals (sub [i][0])) {
						continue;
					}
					ff.init (temp, _root.heroService.LoadSampleById (sub [i][0]), _root);
					Viewer.Table.repositionNow = true;
				}
			} else {
				Viewer.TreasurejibaGroup.gameObject.SetActive (false);
			}
		} else {
			// Non-treasure goods show strength as "level/cap" with cap = userLv * 2; at level 40
			// the cap reads 80.
			Viewer.StrengthLv.text = string.Format ("{0}{1}{2}{3}", _root.getLanguageByCode(10143) + ":",good.getStrengthlevel (),"/",userLv * 2);
			Viewer.NextProperty.text = HeroUtil.calculate_equip_eachLv_add (goodInfo);

			if (0 < goodInfo.getSuit_id()) {
				JSONNode suitJson = _root.heroService.getSuitEquipProperty (goodInfo);
				if (null != suitJson) {
					Viewer.SuitTitle.text = ( string)suitJson ["title"];
					int ff = suitJson ["actived"].AsInt;
					string xx = ( string)suitJson ["suitids"];
					string[] dd = xx.Split (',');
					// The first four ids in suitids are shown; bit i+1 of "actived" greys slot i.
					// With actived 6 (binary 110), slots 0 and 1 are greyed and slots 2 and 3 are
					// not.
					for (int i = 0; i < 4; i++) {
						Goods equip = _root.BagDataInc.LoadSampleById (dd [i]);
						Viewer.SuitIcon [i].spriteName = equip.getSmallIcon ();
						int color = equip.getColor ();
						Viewer.SuitIconBg [i].spriteName = ColorBgUtil.getBgColor1ByIndex (color);
						Viewer.SuitName [i].text = ColorBgUtil.getNameColorBgIndex (color) + equip.getName ();

						if ((1 << (i + 1) & ff) > 0) {
							Viewer.SuitEffect [i].SetActive (false);
							Viewer.SuitGrays[i].ChangeGrey();
							Viewer.SuitName[i].text = "[989692]" + equip.getName ();
						}
					}

					// Suit bonus tiers need 2, 3 and 4 owned pieces; a tier below its count gets a
					// grey colour prefix, so num 3 greys only bouns3.
					int num = int.Parse ((string)suitJson["hasEquipNum"]);
					Viewer.SuitBouns [0].text = (2 <= num ? string.Empty : "[989692]") + ( string)suitJson ["bouns1"];
					Viewer.SuitBouns [1].text = (3 <= num ? string.Empty : "[989692]") + ( string)suitJson ["bouns2"];
					Viewer.SuitBouns [2].text = (4 <= num ? string.Empty : "[989692]") + ( string)suitJson ["bouns3"];
				} else {
					SceneConfig.instance().show_systemTips("database bug, take weapon to fuck designer");
				}
			}
		}

		Viewer.Icon.spriteName = good.getSmallIcon ();
                Viewer.Quality.text = good.getQuality().ToString();
                // Goods with backId "-1" run calculate_equip_bouns first; its return value is
                // unused, so it is called for its effect on good before getBouns is read.
                if ("-1".Equals(good.getBackId())) {
                    HeroUtil.calculate_equip_bouns(good);
                }
                Viewer.CurrentProperty.text = good.getBouns();

		int num1 = good.getStars ();
		int color1 = good.getColor ();
		Viewer.EquipName.text = ColorBgUtil.getNameColorBgIndex(color1) + good.getName ();
		Viewer.IconBg.spriteName = ColorBgUtil.getBgColor1ByIndex (color1);

		for (int i = 0; i < Viewer.Stars.Length; i++) {
			// Shows one star object per star; any beyond Viewer.Stars.Length are not shown.
			if (i < num1) {
				Viewer.Stars [i].SetActive (true);
			} else {
				Viewer.Stars [i].SetActive (false);
			}
		}
		Viewer.StarGrid.repositionNow = true;

		backId = good.getBackId ();
		category = good.getCategory();
		euqipType = good.getType();
		// Tags above 4 show only Confirm; equipBag keeps only Strength, placed higher for suit
		// goods; treasureEquip puts Strength and Wash side by side. Other tags leave the buttons
		// as they are.
		if (4 < markTag) {
			Viewer.ReplaceBtn.gameObject.SetActive(false);
			Viewer.UnloadBtn.gameObject.SetActive (false);
			Viewer.WashBtn.gameObject.SetActive (false);
			Viewer.StrengthBtn.gameObject.SetActive (false);
			Viewer.ConfirmBtn.gameObject.SetActive(true);
		} else if (markTag == EquipBagItemType.equipBag ) {
			Viewer.ReplaceBtn.gameObject.SetActive(false);
			Viewer.UnloadBtn.gameObject.SetActive (false);
			Viewer.WashBtn.gameObject.SetActive (false);
			if(0 < goodInfo.getSuit_id ())	{
				Viewer.StrengthBtn.transform.localPosition =  new Vector3 (0, 48, 0);
			} else {
				Viewer.StrengthBtn.transform.localPosition =  new Vector3 (0, -236, 0);
			}
		} else if (markTag == EquipBagItemType.treasureEquip) {
			Viewer.ReplaceBtn.gameObject.SetActive(false);
			Viewer.UnloadBtn.gameObject.SetActive (false);
			Viewer.StrengthBtn.transform.localPosition = new Vector3 (-100, 48, 0);
			Viewer.WashBtn.transform.localPosition = new Vector3 (100, 48, 0);
		}
	}

	/// <summary>
	/// Must be called before SetInfo, because SetInfo keeps a positive userLv instead of reading
	/// the player's level.
	/// </summary>
	public void setViewOthers(M_ViewOtherSquad _modeler,int _userLv){
		ViewOtherSquad = _modeler;
		userLv = _userLv;
	}

}
