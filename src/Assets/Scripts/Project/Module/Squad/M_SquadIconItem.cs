/*
 * Drives one slot in a row of squad icons, either for the player's own squad or, when markTag is
 * 2, for viewing another player's squad. The owning screen calls init with the slot index, then
 * setMarkTag, then setIconInfo when viewing others, and then SetInfo to pick the slot's look.
 * Clicks go either to the M_Squad model fetched from the MVC manager under "C_Squad" or to the
 * M_ViewOtherSquad passed to setMarkTag. SetSelectedBorder toggles the hover frame, and on_click
 * also checks that frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class M_SquadIconItem : ModelBase {
	public V_SquadIconItem Viewer;
	public C_SquadIconItem Controler;

	private string heroId;
	private string backId;
	private int heroIndex;

	private int markTag;//1我的阵容2查看别人阵容
	private int userLv;
	private int dressId_icon;
	private int gender;
	private string heroId_icon;
	private M_ViewOtherSquad viewerModeler;

	private static Dictionary<string,int> jw;

	public void init(int _index){
		heroIndex = _index;
		// -1 makes getNextJiesuoLv fall back to the logged-in user's level until setMarkTag
		// supplies the viewed player's level.
		userLv = -1;
		
		EventCenter.instance().asyn_add(this, "Php_17_1");
		EventCenter.instance().asyn_add(this, "Php_17_1_error");
		// The three buttons share on_click and are told apart by the name carried in their
		// EventData.
		Viewer.IconBtn.onClick.Add(new EventDelegate(this,"on_click",new EventData((object)this,"IconBtn")));
		Viewer.AddBtn.onClick.Add(new EventDelegate(this,"on_click",new EventData((object)this,"AddBtn")));
		Viewer.XiaohuobanBtn.onClick.Add(new EventDelegate(this,"on_click",new EventData((object)this,"XiaohuobanBtn")));
		Viewer.JiesuoBtn.onClick.Add(new EventDelegate(this, "on_jiesuo_click", new UIWidgetContainer.EventData( this,null)));
	}


	public void Destroy(){

	}

	public void on_click(EventData e){
		switch((e.Name)){
		case "IconBtn":
			{
				// The hover frame is active only on the selected slot, so clicking the slot that
				// is already selected does nothing.
				if(Viewer.HoverObj.activeSelf){
					return;
				}
				if(markTag == 2){
					viewerModeler.heroChanged(heroIndex);
				}else{
					M_Squad modeler = (_root.MVCManagerInc.get_model("C_Squad") as M_Squad);
					modeler.heroChanged(heroIndex);
				}
				break;
			}
		case "AddBtn":
			{
				// Adding a hero works only on the player's own squad; in view mode this button
				// does nothing.
				if(markTag != 2){
					M_Squad modeler = (_root.MVCManagerInc.get_model("C_Squad") as M_Squad);
					modeler.heroAdd(heroIndex);
				}
				break;
			}
		case "XiaohuobanBtn":
			{
				// backId is "-2" only after SetInfo state 3, and only then on the own squad does
				// M_Squad open the Xiaohuoban view; every other case calls viewerModeler.
				if("-2" == backId && markTag != 2){
					M_Squad modeler = (_root.MVCManagerInc.get_model("C_Squad") as M_Squad);
					modeler.OnFetter();
				}else{
					viewerModeler.OnFetter();
				}
				break;
			}
		}
	}

	void on_jiesuo_click(){
		if(markTag != 2){
			SceneConfig.instance().show_systemTips(string.Format(_root.getLanguageByCode(10629),getNextJiesuoLv()));
		}
		
	}

	/// <summary>
	/// Returns the first threshold above the current level, checked in the order 2, 5, 18, 24, with
	/// a cap of 30. Level 10 gives 18, and any level of 24 or more gives 30. These are the same
	/// steps at which M_ViewOtherSquad.initIcon adds a slot.
	/// </summary>
	private int getNextJiesuoLv(){
		int curLv = (userLv > 0? userLv : _root.UserInfo["level"].AsInt);
		if(curLv < 2){
			return 2;
		}
		else if(curLv < 5){
			return 5;
		}
		else if(curLv < 18){
			return 18;
		}
		else if(curLv < 24){
			return 24;
		}else{
			return 30;
		}
	}

	/// <summary>
	/// state 3 is the Xiaohuoban slot, 4 a slot with the "suo" sprite and the next level, 5 a hero
	/// and 2 an empty add slot; any other value changes nothing. Only state 5 reads hero, so the
	/// other states accept null.
	/// </summary>
	public void SetInfo(Hero hero, int state){
		if(state == 3){
			Viewer.AddObj.SetActive(false);
			Viewer.Icon.gameObject.SetActive(false);
			Viewer.JiesuoBtn.gameObject.SetActive(false);
			Viewer.XiaohuobanObj.SetActive(true);
			heroId = "-1";
			backId = "-2";
		}else if(state == 4){
			Viewer.AddObj.SetActive(false);
			Viewer.JiesuoIcon.spriteName = "suo";
			Viewer.Icon.gameObject.SetActive(false);
			Viewer.JiesuoLevel.text = _root.getLanguageByCode(10525).Replace("$X$",getNextJiesuoLv() + string.Empty);
			backId = "-1";
		}
		else if(state == 5){
			heroId = hero.getId();
			backId = hero.getBackId();
			Viewer.AddObj.SetActive(false);
			Viewer.JiesuoBtn.gameObject.SetActive(false);
			Viewer.Icon.gameObject.SetActive(true);
			if(markTag != 2){
				Viewer.Icon.spriteName = HeroIconUtil.getHeadPicBySelf(hero, _root);
			}else{
				// In view mode the dress head is used only for the hero matching the id from
				// setIconInfo, and only when that dress id is above 0.
				if(hero.getId() == heroId_icon){
					if(dressId_icon > 0){
						Viewer.Icon.spriteName = HeroIconUtil.getHeadPicByOther(dressId_icon, gender, _root);
					}else{
						Viewer.Icon.spriteName = hero.getHeadpic();
					}
				}else{
					Viewer.Icon.spriteName = hero.getHeadpic();
				}
			}
			string bgSpriteName = ColorBgUtil.getBgColor2ByIndex(hero.getColor());
			Viewer.IconBg.spriteName = bgSpriteName;
		}else if(state == 2){
			Viewer.AddObj.SetActive(true);
			Viewer.Icon.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Call this before any click or SetInfo, because markTag decides both the icon source and
	/// which model receives clicks.
	/// </summary>
	public void setMarkTag(int _markTag, int _userLv, M_ViewOtherSquad _modeler){
		viewerModeler = _modeler;
		userLv = _userLv;
		markTag = _markTag;
	}

	/// <summary>
	/// These are read only by SetInfo state 5 in view mode, so they must be set before that call.
	/// </summary>
	public void setIconInfo(int dressId, int gender, string heroId){
		dressId_icon = dressId;
		this.gender = gender;
		heroId_icon = heroId;
	}

	public void SetSelectedBorder(int _index){
		if(_index == heroIndex){
			Viewer.HoverObj.SetActive(true);
		}else{
			Viewer.HoverObj.SetActive(false);
		}
	}
}
