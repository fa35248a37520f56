/*
 * Fills one selectable hero row and forwards its checkbox changes. markTag picks both the price
 * shown and where change sends a toggle. Tag 1 messages C_RefineChoose with the row index, 2 goes
 * to the hero strengthen chooser with a five-pick cap and an exp price, and 3 goes to the generals
 * sell model with a copper price.
 */
using UnityEngine;
using SimpleJSON;

public class M_HeroSelectItem : ModelBase {
	public V_HeroSelectItem Viewer;
	public C_HeroSelectItem Controler;
	private int index;
	private int markTag;
	private Hero heroInfo;
	
	public void init(){
		EventDelegate.Set (Viewer.Check.onChange,new EventDelegate.Callback(change));
	}	
	
	public void setInfo(Hero hero,int mIndex,int mType){
		index = mIndex;
		markTag = mType;
		if(hero != null){
			heroInfo = hero;
			int _stars = hero.getStars();
			int _color = hero.getColor();
			Viewer.Name.text = ColorBgUtil.getNameColorBgIndex(_color) + hero.getName();
			Viewer.IconBg.spriteName = ColorBgUtil.getBgColor1ByIndex(_color);
			Viewer.Level.text = "Lv." + hero.getStrengthlevel();
			Viewer.Quality.text = hero.getQuality().ToString();
			Viewer.Nation.spriteName = HeroUtil.getNationSpriteName(heroInfo.getNation(), heroInfo.getStars());
			Viewer.Icon.spriteName = hero.getHeroIcon();
			int length = Viewer.StarObjs.Length;
			for(int i = _stars ;i < length; i ++){
				if(i < _stars){
					Viewer.StarObjs[i].SetActive(true);
				}else{
					Viewer.StarObjs[i].SetActive(false);
				}
			}
			// Re-lays out the star row after the visibility changes above.
			Viewer.StarGrid.Reposition();
		}
		
		if(markTag == 1){
			Viewer.Price.gameObject.SetActive(false);
		}else if(markTag == 2){
			Viewer.coinObj.gameObject.SetActive(false);
			Viewer.expObj.gameObject.SetActive(true);
			// The exp price is sell exp plus strength exp. Mode 3 shows sell copper alone.
			Viewer.Price.text = (heroInfo.getSellexp () + heroInfo.getStrengthexp ()).ToString ();
		}else if(markTag == 3){
			Viewer.expObj.gameObject.SetActive(false);
			Viewer.coinObj.gameObject.SetActive(true);
			Viewer.Price.text = (heroInfo.getSellcopper () ).ToString ();
		}
	}
	
	public void setValue(bool mValue){
		Viewer.Check.value = mValue;
	}
	
	public void setValueByStar(bool[] boos){
		bool b = false;
		for(int i=0;i<4;i++){
			// Needs at least four flags, and flag i matches heroes with i+1 stars. For example,
			// setting only flag 3 matches 4-star heroes.
			if(boos[i] && (i+1 == heroInfo.getStars())){
				b = true;
			}
		}
		setValue (b);
	}
	
	public void change(){
		if(markTag == 1){
			JSONNode _values = new JSONClass();
			_values["index"] = index.ToString();
			_values["value"] = Viewer.Check.value.ToString();
			_root.MVCManagerInc.send("C_RefineChoose","onSelectChange",_values);
		}else if(markTag == 2){

			int num = (_root.MVCManagerInc.get_model ("herostrenthchoose") as M_StrengthChoose).getSelectNum();
			// A sixth check is reverted and a tip is shown. Unchecking always passes this test.
			if(num >= 5 && Viewer.Check.value){
				Viewer.Check.value = false;
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10440));
				return;
			}

			(_root.MVCManagerInc.get_model ("herostrenthchoose") as M_StrengthChoose).onSelectChange(heroInfo.getBackId(), Viewer.Check.value);
		}else if(markTag == 3){
			(_root.MVCManagerInc.get_model ("C_GeneralsSell") as M_GeneralsSell).onSelectChange(heroInfo.getBackId(), Viewer.Check.value);
		}
	}
}
