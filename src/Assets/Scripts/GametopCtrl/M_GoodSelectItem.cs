/*
 * Fills one selectable goods row and forwards its checkbox changes. setInfo stores the row index,
 * mode tag and goods, and fills the labels, price and icon. In change, markTag then routes a
 * toggle: 1 sends a message to C_RefineChoose, 2 goes to the equipment sell model, and any other
 * value goes to the strengthen chooser, which caps selections at five.
 */
using UnityEngine;
using SimpleJSON;

public class M_GoodSelectItem : ModelBase {
	public V_GoodSelectItem Viewer;
	public C_GoodSelectItem Controler;
	private int index;
	private int markTag;
	private Goods goodInfo;
	
	public void init(){
		// EventDelegate.Set replaces existing onChange callbacks, so running init again does not
		// double the calls.
		EventDelegate.Set (Viewer.Check.onChange,new EventDelegate.Callback(change));
	}
	
	public void setInfo(Goods good,int mIndex,int mType){
		index = mIndex;
		markTag = mType;
		goodInfo = good;
		int _stars = good.getStars();
		int _type = good.getType();
		int _category = good.getCategory();
		int _color = good.getColor();
		Viewer.Name.text = ColorBgUtil.getNameColorBgIndex(_color) + good.getName();
		Viewer.Stars.text = _stars.ToString();
		Viewer.Quality.text = good.getQuality().ToString();
		Viewer.TypeName.text = HeroUtil.getGoodTypeLabelByType (_type, _category);
		Viewer.Intro.text = good.getBouns ();
		// Type 11 goods show the strength level and forward level in their own labels and hide the
		// plain level label. Other types do the reverse.
		if(_type == 11){
			Viewer.TreasureLevel.text = "+" + good.getStrengthlevel ();
			Viewer.TreasureDiamons.text = good.getForwardlevel().ToString();
			Viewer.Level.gameObject.SetActive(false);
		}else{
			Viewer.Level.text = good.getStrengthlevel().ToString();
			Viewer.TreasureDiamons.gameObject.SetActive(false);
			Viewer.TreasureLevel.gameObject.SetActive(false);
		}
		// The default price is sell copper plus strength coppers. Mode 1 hides it, and mode 3
		// swaps the coin sprite and shows sell exp plus strength exps.
		Viewer.Price.text = (good.getSellcoppper () + good.getStrengthcoppers ()).ToString ();
		if(markTag == 1){
			Viewer.Price.gameObject.SetActive(false);
		}else if(markTag == 3){
			Viewer.CoinIcon.spriteName = "w_0211";
			Viewer.CoinIcon.MakePixelPerfect();
			Viewer.Price.text = (goodInfo.getSellexp () + goodInfo.getStrengthexps ()).ToString ();
			if(BagParam.bagType == 5 || BagParam.bagType == 10){
				Viewer.Num.text = _root.getLanguageByCode(10142) + good.getCount().ToString ();
				Viewer.Intro.text = good.getIntro();
			}
		}else if(BagParam.bagType == 5 || BagParam.bagType == 10){
			Viewer.Num.text = _root.getLanguageByCode(10142) + good.getCount().ToString ();
			Viewer.Intro.text = good.getIntro();
		}
		// The atlas is switched before spriteName is set, so the name is looked up in
		// ItemIconAtlas for every type except 1 and 5.
		if (goodInfo.getType () != 1 && goodInfo.getType () != 5) {
				Viewer.Icon.atlas = Viewer.ItemIconAtlas;
		} 
		Viewer.Icon.spriteName = good.getSmallIcon();
		Viewer.IconBg.spriteName = ColorBgUtil.getBgColor1ByIndex(_color);
	}
	
	public void setValue(bool mValue){
		Viewer.Check.value = mValue;
	}
	
	public void setValueByStar(bool[] boos){
		bool b = false;
		for(int i=0;i<3;i++){
			// Needs at least three flags, and flag i matches goods with i+1 stars. For example,
			// {false,true,false} checks only 2-star goods.
			if(boos[i] && (i+1 == goodInfo.getStars())){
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
			(_root.MVCManagerInc.get_model ("C_EquipSell") as M_EquipSell).onSelectChange(goodInfo.getId(), Viewer.Check.value);
		}else{
			int num = (_root.MVCManagerInc.get_model ("strengthchoose") as M_StrengthChoose).getSelectNum();

			// When five are already selected, a new check is undone and a tip is shown instead of
			// notifying the chooser.
			if(num >= 5 && Viewer.Check.value){
				Viewer.Check.value = false;
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10440));
				return;
			}

			(_root.MVCManagerInc.get_model ("strengthchoose") as M_StrengthChoose).onSelectChange(goodInfo.getBackId(), Viewer.Check.value);
		}
	}
}
