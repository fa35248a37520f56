/*
 * Drives an item tip popup. setInfo, setGoodInfo, setGiftInfo or setHeroInfo fills the icon,
 * background, coloured name, intro and count, and may store a Goods or Hero. A tap on the icon
 * then uses that stored object to open a further detail panel. init must run after Viewer is
 * assigned, and each button is wired only if the view has it. Closing removes the "C_PropItemTips"
 * control.
 */
using UnityEngine;
using SimpleJSON;

public class M_PropItemTips : ModelBase{
	
	public V_PropItemTips Viewer;
	
	public C_PropItemTips Controler;
	
	private Goods m_good;
	private Hero m_hero;
	
	public M_PropItemTips () {
	}
	
	public void init() {
		if (Viewer.CloseBtn != null) {
			Viewer.CloseBtn.onClick.Add (new EventDelegate (this, "on_click", new EventData (this, (string)null)));
		}
		
		if (Viewer.IconBtn != null) {
			Viewer.IconBtn.onClick.Add (new EventDelegate (this, "on_IconBtn_click", new EventData (this, (string)null)));
		}
	}
	
	public void on_click (EventData e) {
		_root.MVCManagerInc.del_control ("C_PropItemTips");
	}
	
	public void setInfo(JSONNode info) {

		// The Goods looked up by id only picks the atlas and background colour. When it is not
		// found, the background falls back to info["color"]; the name colour always comes from
		// info["color"].
		string id = info ["id"];
		m_good = _root.BagDataInc.LoadSampleById(id);

		if(m_good!=null)
		{
			int itemType = m_good.getType();
			
			if( itemType == 5){
				Viewer.Icon.atlas = Viewer.Atlas[1];
			} else if(itemType == 1 || itemType == 14){
				Viewer.Icon.atlas = Viewer.Atlas[1];
			} else if(itemType == 7){
				Viewer.Icon.atlas = Viewer.Atlas[3];
			} else if(itemType == 12){
				Viewer.Icon.atlas = Viewer.Atlas[2];
			} else  {
				Viewer.Icon.atlas = Viewer.Atlas[0];
				
			}
		}
		
		int stars = info["stars"].AsInt;
		
		// icon1 is the field the icon cell overwrites for fashion items, so a gender-specific
		// sprite shows here.
		Viewer.Icon.spriteName = info["icon1"];
		Viewer.Num.text = info["count"];
		
		Viewer.IconBg.spriteName = ColorBgUtil.getBgColor1ByIndex(m_good != null ? m_good.getColor() : info["color"].AsInt);
		Viewer.Name.text = ColorBgUtil.getNameColorBgIndex(info["color"].AsInt) + info["name"];
		Viewer.Intro.text = info["intro"];
	}
	
	public void setGoodInfo(Goods good) {
		
		m_good = good;
		
		int stars = good.getStars ();
		
		Viewer.Icon.spriteName = good.getSmallIcon ();
		
		Viewer.IconBg.spriteName = ColorBgUtil.getBgColor1ByIndex(good.getColor());
		Viewer.Name.text = ColorBgUtil.getNameColorBgIndex(good.getColor()) + good.getName();
		Viewer.Intro.text = good.getIntro();
		// The count is prefixed with localized text code 10142, as in the gift and hero variants.
		Viewer.Num.text = _root.getLanguageByCode (10142) + good.getCount ();
	}

	public void setGiftInfo(int color, string name, string icon, string intro, string count, int itemType, bool isSuit, string itemId=null) {

		if (isSuit) {
			Viewer.SuitEffect.SetActive(true);
		}

		// Without itemId, m_good keeps any value from an earlier call and still drives the icon
		// tap.
		if (itemId!=null) {
			m_good = _root.BagDataInc.LoadSampleById (itemId);
		}

		// Only these item types switch atlas; any other type keeps the atlas the view already has.
		if(itemType == 1 || itemType == 5 || itemType == 14){
			Viewer.Icon.atlas = Viewer.Atlas[0];
		}

		
		Viewer.Icon.spriteName = icon;

		Viewer.IconBg.spriteName = ColorBgUtil.getBgColor1ByIndex(color);
		Viewer.Name.text = ColorBgUtil.getNameColorBgIndex(color) + name;

		Viewer.Intro.text = intro;
		Viewer.Num.text = _root.getLanguageByCode (10142) + count;
	}

	public void setHeroInfo(string[] rewardinfo) {

		// Uses the same pipe-split reward layout: index 1 is the hero id and index 2 is shown as
		// the count.
		m_hero = HeroServiceDao.instance().LoadSampleById(rewardinfo[1]);


		Viewer.Icon.atlas = Viewer.Atlas[3];
		Viewer.Icon.spriteName = m_hero.getHeroIcon();
		
		Viewer.Num.text = _root.getLanguageByCode (10142) + rewardinfo[2];
		
		Viewer.IconBg.spriteName = ColorBgUtil.getBgColor1ByIndex(m_hero.getColor());
		Viewer.Name.text = ColorBgUtil.getNameColorBgIndex(m_hero.getColor()) + m_hero.getName();
		Viewer.Intro.text = m_hero.getIntro();
	}
	
	
	
	
	private void on_IconBtn_click () {
		// The hero and goods branches are independent, so if both fields are set, one tap opens
		// two panels.
		if (m_hero != null) {
			C_HeroInfo controler = new C_HeroInfo ();
			_root.MVCManagerInc.add_control ("C_HeroInfo", controler);
			
			controler.Modeler.SetInfo (m_hero, 3);
		}
		
		string combineId = null;
		if (m_good != null) {
			
			// For item type 7 the combine id is a hero id; for type 5 it is a Goods id whose
			// suit_id picks the equipment panel. Other types open nothing.
			combineId = m_good.getCombineId();
			
			if (m_good.getType() == 7) {
				
				Hero hero = _root.heroService.LoadSampleById(combineId);
				
				C_HeroInfo controler = new C_HeroInfo ();
				_root.MVCManagerInc.add_control ("C_HeroInfo", controler);
				
				controler.Modeler.SetInfo (hero, 3);
				
			} else if(m_good.getType() == 5) {
				
				Goods good = _root.BagDataInc.LoadSampleById(combineId);

				if (0 < good.getSuit_id ()) {
					C_SuitEquipInfo controler = new C_SuitEquipInfo ();
					_root.MVCManagerInc.add_control ("C_EquipInfo", controler);
					controler.Modeler.SetInfo (good, 6);
				} else {
					C_EquipInfo controler = new C_EquipInfo ();
					_root.MVCManagerInc.add_control ("C_EquipInfo", controler);
					controler.Modeler.SetInfo (good, 6);
				}
			}
		}
	}
}
