/*
 * Drives the squad screen: it tracks which lineup slot is selected, builds the row of lineup icons
 * and the hero portraits from the player level and the hero service, and fills the property panel
 * with the selected hero's stats, equipment, treasures and fight souls. It also builds the bond
 * icons and bond text. Button clicks and child views send "18-x" JSON requests through the socket
 * proxy. The replies arrive on the Php_18_x handlers registered in init, which refresh the hero
 * list and the bag and then redraw. The shared state is selectHeroIndex, _herobackId, lineUpNum
 * and oneKeyType. init must run after Viewer and _root are set, and Destroy unregisters the same
 * seven handlers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class M_Squad : ModelBase 
{
	/// <summary>
	/// Read once in init and never refreshed here. It decides how many lineup slots exist, which
	/// bond icons are unlocked, and the cap shown after the strengthen level.
	/// </summary>
	private int Lv; //当前玩家等级，用来判断出击的人上限是否需要初始化
	public V_Squad Viewer;
	public C_Squad Controler;
	/// <summary>
	/// Holds one icon per slot, and the list index equals the lineup position. initIcon only
	/// appends to it, so it never shrinks.
	/// </summary>
	private List<C_SquadIconItem> iconList; //出击中的人物列表
	/// <summary>
	/// Values 0-5 are lineup positions and 6 means the bond panel. A value equal to lineUpNum means
	/// the empty "add" slot is selected.
	/// </summary>
	private int selectHeroIndex; //当前选中的武将位置
	private int selectEquipIndex; //当前点击的装备index
	/// <summary>
	/// Backend id of the selected hero, sent as user_hero_id. It is "-1" while an empty slot is
	/// selected, and EquipInfo and initChangeEquip return early in that case.
	/// </summary>
	private string _herobackId;
	
	private const int MAX_JIBAN_ICONS = 5;
	private const int JIBAN_ICON_INDEX = 6;
	/// <summary>
	/// Set in initRoleIcon from the lineup count. heroChanged treats every position at or above it
	/// as the empty add slot.
	/// </summary>
	private int lineUpNum;	//当前上阵的武将数量
	private int lineUpStatus;
	/// <summary>
	/// Set by initIcon from Lv and ranges from 1 to 6. At 6, initRoleIcon opens an extra add slot.
	/// </summary>
	private int lineupmax; //当前出战区域人数上限
	/// <summary>
	/// Stays true until the first initRoleIcon pass has auto-selected the hero at position 0.
	/// </summary>
	private bool initRole;
	private int clickSoulId;
	private int clickSoulIndex;
	/// <summary>
	/// 0 means the equipment view and 1 means the fight-soul view. It picks the one-key request
	/// (18-7 or 18-8) and the target of the ZenSoul button.
	/// </summary>
	private int oneKeyType = 0;
	/// <summary>
	/// Last fightsouldata array stored by setSelectHero, returned unchanged by passSoulsInfo.
	/// </summary>
	private SimpleJSON.JSONArray soulInfo;
	/// <summary>
	/// The lists must exist before initIcon and initJibanIcon use them, and Lv must be read before
	/// initIcon sizes the slots. Handlers are registered by method name, so renaming a Php_18_x
	/// method breaks its dispatch.
	/// </summary>
	public void init()
	{	
		jibanTextItemList = new List<SquadJibanTextItem>();
		iconList = new List<C_SquadIconItem>();
		//当前玩家等级
 		Lv = _root.UserInfo["level"].AsInt;
		initRole = true;
		EventCenter.instance().asyn_add(this, "Php_18_7");
		EventCenter.instance().asyn_add(this, "Php_18_5");
		EventCenter.instance().asyn_add(this, "Php_18_10");
		EventCenter.instance().asyn_add(this, "Php_18_11");
		EventCenter.instance().asyn_add(this, "Php_18_12");
		EventCenter.instance().asyn_add(this, "Php_18_13");
		EventCenter.instance().asyn_add(this, "Php_18_8");
		// FetterBtn and HeroInfoBtn both route to the same "HeroInfo" action.
		Viewer.DoubtfulBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "Doubtful")));
		Viewer.ZenSoulBtn.onClick.Add(new EventDelegate(this,"on_click",new EventData(this,"ZenSoul")));
		Viewer.FetterBtn.onClick.Add(new EventDelegate(this,"on_click",new EventData(this,"HeroInfo")));
		Viewer.HeroInfoBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, "HeroInfo")));
		Viewer.OneKeyEquipBtn.onClick.Add(new EventDelegate(this,"on_click",new EventData(this,"OneKeyEquip")));
		Viewer.FashionDressBtn.onClick.Add(new EventDelegate(this,"on_click",new EventData(this,"FashionDress")));
		// onFinished runs when the scroll view centers on a child, so swiping also changes the
		// selection.
		Viewer.CenterChild.onCenter = new UICenterOnChild.OnCenterCallback(onFinished);
		// The fixed counts assume 6 equipment slots and 8 soul slots in the viewer arrays.
		for (int i = 0; i < 6; i++)
		{
			Viewer.Equips[i].root = _root;
		}
		for (int i = 0; i < 8; i++)
		{
			Viewer.Souls[i].root = _root;
		}
		for (int i = 0; i < MAX_JIBAN_ICONS; i++)
		{
			// Bond slot positions interleave by side: left gets even numbers and right gets odd
			// ones. i=0 gives 6 and 7, and i=4 gives 14 and 15. initJibanIcon inverts this
			// mapping.
			Viewer.JibanIconsL[i].Build(_root, 2*i + 6);
			Viewer.JibanIconsR[i].Build(_root, 2*i + 7);
		}
		//出战可选人物界面
		initIcon();
		//初始化当前英雄
		initRoleIcon();
		// Order matters: initRoleIcon reads iconList.Count built by initIcon, and initJibanIcon
		// loops over lineUpNum set by initRoleIcon.
		initJibanIcon();
	}
	
	public void Show () //角色界面显示与隐藏的时候
	{
		// Re-applies the current selection with scrolling, so the portrait strip returns to the
		// selected hero.
		heroChanged(selectHeroIndex);
	}
	
	/// <summary>
	/// Reactivates the viewer, then rebuilds icons and portraits before reselecting, because
	/// heroChanged depends on lineUpNum.
	/// </summary>
	public void refresh(){
		((UnityEngine.Component)Viewer).gameObject.SetActive(true);
		initIcon();
		initRoleIcon();
		heroChanged(selectHeroIndex);
	}
	
	void onFinished(GameObject obj)
	{

		// Child objects are named by 1-based position, so "3" becomes index 2.
		int index = int.Parse(obj.name)-1;
		if (index == selectHeroIndex) return;
		// Passes scroll false because the centering already moved the strip.
		this.heroChanged(index, false);
		this.initSquadIcons(index);
	}
	
	/// <summary>
	/// Slides the icon row toward the given slot using a pitch of 110. Index 0 moves when x &lt;
	/// 107, to -3. Index 2 moves when x &lt; -113, to -223. Index 4 moves when x &lt; 107, to -113.
	/// Index 3 never moves it.
	/// </summary>
	private void initSquadIcons(int index)
	{
		switch(index)
		{
			case 0:
			case 1:
			case 2:
			if(Viewer.IconGroup.transform.localPosition.x <  -3 - (index - 1) * (100 + 10)) //第一个位置
			{
				SpringPanel.Begin(Viewer.IconGroup.gameObject, new Vector3(-3 -  index  * (100 + 10), Viewer.IconGroup.transform.localPosition.y, 0), 100f);
			}
			break;
			case 3:
			
			break;
			case 4:
			case 5:
			case 6:
			if(Viewer.IconGroup.transform.localPosition.x <  -3 + (index-3) * (100 + 10))
			{
				SpringPanel.Begin(Viewer.IconGroup.gameObject, new Vector3(-3 - (index - 3)  * (100 + 10), Viewer.IconGroup.transform.localPosition.y, 0), 100f);
			}
			break;
		}
	}
	
	/// <summary>
	/// Dispatches button actions by the name stored in the EventData when init wired the buttons.
	/// </summary>
	private void on_click(EventData e)
	{
		switch(e.Name)
		{
			case "Doubtful":
			{
				C_LineUp u = new C_LineUp();
				_root.MVCManagerInc.add_control("C_LineUp", u);
			}
			break;
			case "ZenSoul":
			{
				if(oneKeyType == 0) {
					// Below level 35 a tip is shown and the view stays on equipment.
					if(_root.UserInfo["level"].AsInt < 35) {
						SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10465));
						return;
					}
					//跳转到战魂界面
					changeToSoulsView();
				} else if(oneKeyType == 1) {
					//跳转到装备界面
					changeToEquipsView();
				}

			}
			break;
			case "HeroInfo":
			{
				HeroInfoClick();
			}
			break;
			case "OneKeyEquip":
			{
				oneKeyEquip_sendCode();
			}
			break;
			case "FashionDress":
			{
				intoFashionDress();
			}
			break;
		}
	}
	
	private void intoFashionDress() {
		// Removes this screen's controller before opening the fashion screen, which is told it
		// came from entry type 1.
		_root.MVCManagerInc.del_control("C_Squad");
		
		C_FashionDress u = new C_FashionDress();
		_root.MVCManagerInc.add_control("C_FashionDress", u);
		u.Modeler.setComeInType(1);
	}

	/// <summary>
	/// One-key wear for the selected hero. Equipment mode sends 18-7 only when the EquipStrength
	/// system is open. Soul mode sends 18-8 without that check. Replies land in Php_18_7 and
	/// Php_18_8.
	/// </summary>
	private void oneKeyEquip_sendCode() {
		if(oneKeyType == 0) {
			//装备
			if(SceneConfig.instance().checkSystemOpen(SystemType.EquipStrength)) {
				JSONNode _send = new JSONClass();
				_send["code"] = "18-7";
				_send["data"] = new JSONClass();
				_send["data"]["user_hero_id"] =_herobackId;
				_root.NetProxyInc.send_to_socket_php(_send);
			}
		} else if(oneKeyType == 1) {
			//战魂
			JSONNode _send = new JSONClass();
			_send["code"] = "18-8";
			_send["data"] = new JSONClass();
			_send["data"]["user_hero_id"] = _herobackId;
			_root.NetProxyInc.send_to_socket_php(_send);
			
		}
	}

	private void HeroInfoClick()
	{
		// Position 6 (the bond view) has no hero info to show.
		if (6 <= selectHeroIndex) return;
		// initIcon marks occupied positions with 0. A -1 entry opens hero selection instead of the
		// info view.
		if(HeroIdArr[selectHeroIndex] == -1)
		{
			C_ChangeHero u = new C_ChangeHero();
			_root.MVCManagerInc.add_control("C_ChangeHero", u);
			_root.MVCManagerInc.hide_control("C_Squad");
		}
		else
		{
			C_HeroInfo u = new C_HeroInfo();
			_root.MVCManagerInc.add_control("C_HeroInfo", u);
			u.Modeler.SetInfo(_root.heroService.loadDataByBackId(_herobackId), 1);
			Viewer.gameObject.SetActive(false);
		}
		// Sent on both branches, presumably for a guide step, but not when the bond view returns
		// early.
		EventCenter.instance().asyn_send(this,"checkNextNode", null);
	}
	
	/*
	 *装备点击后的方法
	 */
	public void EquipInfo(Goods good)
	{
		if ("-1" == _herobackId) return;
		// Type 11 opens treasure tips. Otherwise a positive suit id picks the suit panel. All
		// three panels register under the same "C_EquipInfo" key.
		int type = good.getType();
		if(type == 11)
		{
			//宝物tips
			C_TreasureInfo treasure = new C_TreasureInfo();
			_root.MVCManagerInc.add_control("C_EquipInfo", treasure);
			treasure.Modeler.SetInfo(good, 4);
		}
		else 
		{
			if(0 < good.getSuit_id())
			{
				C_SuitEquipInfo equip = new C_SuitEquipInfo();						
				_root.MVCManagerInc.add_control("C_EquipInfo", equip);
				equip.Modeler.SetInfo(good, 2);
			}
			else
			{
				C_EquipInfo equip = new C_EquipInfo();
				_root.MVCManagerInc.add_control("C_EquipInfo", equip);
				equip.Modeler.SetInfo(good, 2);
			}
		}
		EventCenter.instance().asyn_send(this,"checkNextNode", null);
	}
	
	public void Php_18_7(EventData _v)
	{
		int code = (_v.Data as SimpleJSON.JSONNode)["code"].AsInt;
		// Code 0 means success. The hero list and bag are refreshed, then the selected hero is
		// reloaded by back id so the panel shows the new items.
		if(code == 0)
		{
			SimpleJSON.JSONNode content = (_v.Data as SimpleJSON.JSONNode)["content"];
			_root.heroService.updateHeroList(content);
			_root.BagDataInc.analyseArrayDatas(content["itemlist"].AsArray);
			
			Hero selectHero = _root.heroService.loadDataByBackId(_herobackId);
			setSelectHero(selectHero);
		}
		// Sent whatever the reply code, unlike Php_18_8.
		EventCenter.instance().asyn_send(this, "checkNextNode", null);
	}
	/**
	 * 装备穿戴成功后触发此消息
	 */
	private void Php_18_10(EventData _v)
	{
		int code = (_v.Data as SimpleJSON.JSONNode)["code"].AsInt;
		if(code == 0)
		{
			SimpleJSON.JSONNode content = (_v.Data as SimpleJSON.JSONNode)["content"];
			_root.heroService.updateHeroList(content);
			_root.BagDataInc.analyseArrayDatas(content["itemlist"].AsArray);
			
			initIcon();
			heroChanged(selectHeroIndex);
		}
	}
	
	/// <summary>
	/// Reply to the 18-11 put-down request from onEquipPutDown, with the same refresh as a put-on.
	/// </summary>
	public void Php_18_11(EventData _v)
	{
		int code = (_v.Data as SimpleJSON.JSONNode)["code"].AsInt;
		if(code == 0)
		{
			SimpleJSON.JSONNode content = (_v.Data as SimpleJSON.JSONNode)["content"];
			_root.heroService.updateHeroList(content);
			_root.BagDataInc.analyseArrayDatas(content["itemlist"].AsArray);
			
			initIcon();
			heroChanged(selectHeroIndex);
		}
	}

	/// <summary>
	/// Reply to 18-12 (a hero placed in a bond slot). Only the bond icons and texts are redrawn.
	/// </summary>
	private void Php_18_12(EventData _v)
	{
		int code = (_v.Data as SimpleJSON.JSONNode)["code"].AsInt;
		if(code == 0)
		{
			SimpleJSON.JSONNode content = (_v.Data as SimpleJSON.JSONNode)["content"];
			_root.heroService.updateHeroList(content);
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10466));
			initJibanIcon();
		}
	}
	
	/// <summary>
	/// Reply to 18-13 from jibanPutdown, which redraws the bond icons.
	/// </summary>
	private void Php_18_13(EventData _v)
	{
		int code = (_v.Data as SimpleJSON.JSONNode)["code"].AsInt;
		if(code == 0)
		{
			SimpleJSON.JSONNode content = (_v.Data as SimpleJSON.JSONNode)["content"];
			_root.heroService.updateHeroList(content);
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10467));
			initJibanIcon();
		}
	}

	/// <summary>
	/// Reply to the soul one-key request 18-8. It refreshes the panel but sends no checkNextNode.
	/// </summary>
	private void Php_18_8(EventData _v)
	{
		int code = (_v.Data as SimpleJSON.JSONNode)["code"].AsInt;
		if(code == 0)
		{
			SimpleJSON.JSONNode content = (_v.Data as SimpleJSON.JSONNode)["content"];
			_root.heroService.updateHeroList(content);
			_root.BagDataInc.analyseArrayDatas(content["itemlist"].AsArray);
			Hero selectHero = _root.heroService.loadDataByBackId(_herobackId);
			setSelectHero(selectHero);
		}
	}

	/// <summary>
	/// One flag per position 0-6. initIcon sets occupied positions to 0, and HeroInfoClick reads
	/// entries below 6.
	/// </summary>
	private int[] HeroIdArr = new int[7] { -1, -1, -1, -1, -1, -1, - 2};
	/// <summary>
	/// Remembers the clicked slot category and hides this view while the change-equipment screen is
	/// open.
	/// </summary>
	public void initChangeEquip(int category)
	{
		if ("-1" == _herobackId) return;
		selectEquipIndex = category;
		C_ChangeEquip u = new C_ChangeEquip();
		_root.MVCManagerInc.add_control("C_ChangeEquip", u);
		u.Modeler.equipInit(category);
		Viewer.gameObject.SetActive(false);
	}
	public void EquipInfoWash(string _id)
	{
		if(SceneConfig.instance().checkSystemOpen(SystemType.EquipBaptize))
		{
			Goods goods = _root.BagDataInc.getGoodsById(int.Parse(_id));
			// Items under 4 stars only show a tip. For example, a 3-star item never opens the wash
			// screen.
			if(goods != null && 4 > goods.getStars())
			{
				showTipsPanel(1, _root.getLanguageByCode(10059), _root.getLanguageByCode(10468));
				return;
			}
			
			C_EquipWash u = new C_EquipWash();
			_root.MVCManagerInc.add_control("C_EquipWash", u);
			u.Modeler.setInfo(goods, 2);
			
			Viewer.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// The hero id comes from the lineup hero whose position equals selectHeroIndex. If none
	/// matches, user_hero_id is left out.
	/// </summary>
	public void onEquipPutDown(string _equipId)
	{
		JSONNode JO = new JSONClass();
		JO["code"] = "18-11";
		JO["data"] = new JSONClass();
		
		List<Hero> lineList = _root.heroService.getAllLineUpHeros();
		foreach(Hero h in lineList)
		{
			if(selectHeroIndex == h.getPosition())
			{
				JO["data"]["user_hero_id"] = h.getBackId();
			}
		}
		JO["data"]["user_item_id"] = _equipId;
		_root.NetProxyInc.send_to_socket_php(JO);
	}
	
	/*
	 *人物的阵势改变时，各个值重新初始化。上阵武将
	 */
	public void heroChanged(int _heroPostion)
	{
		heroChanged(_heroPostion, true);
	}
	
	/// <summary>
	/// Ignores _index. It selects the add slot at lineUpNum, scrolls to it and hands a fresh Hero
	/// to setSelectHero.
	/// </summary>
	public void heroAdd(int _index)
	{
		selectHeroIndex = lineUpNum;
		setSelectedBorder(selectHeroIndex);
		Viewer.PropertyPanel.gameObject.SetActive(true);
		SpringPanel.Begin(Viewer.RoleIconScroll.gameObject,(Viewer.RoleIcons[selectHeroIndex].transform.parent.localPosition) * -1, 100);
		setSelectHero(new Hero());	
		EventCenter.instance().asyn_send(this,"checkNextNode", null);
	}
	
	public void jibanAdd(int _index)
	{
		// Storing the bond position here makes HeroUp send 18-12, since the position is above 5.
		selectHeroIndex = _index;
		C_ChangeHero u = new C_ChangeHero();
		_root.MVCManagerInc.add_control("C_ChangeHero", u);
		_root.MVCManagerInc.hide_control("C_Squad");
	}
	
	public void jibanPutdown(string heroid)
	{
		JSONNode JO = new JSONClass();
		JO["code"] = "18-13";
		JO["data"] = new JSONClass();
		JO["data"]["user_hero_id"] = heroid;
		_root.NetProxyInc.send_to_socket_php(JO);
	}
	
	/// <summary>
	/// Closes any open lineup picker first. Positions of 6 or more switch to the bond view, hide
	/// the property panel and pin the index to 6.
	/// </summary>
	private void heroChanged(int _heroPostion, bool scroll)
	{
		_root.MVCManagerInc.del_control("C_LineUp");
		if(6 <= _heroPostion)
		{
			//关闭上阵武将图标
			selectHeroIndex = 6;
			setSelectedBorder(selectHeroIndex);
			Viewer.PropertyPanel.gameObject.SetActive(false);
		}
		else 
		{
			
			Viewer.PropertyPanel.gameObject.SetActive(true);
			//头像滚动条重置到当前武将
			if(scroll)
			{
				// The strip is moved by the negated local position of the icon's parent, which
				// centers that icon.
				SpringPanel.Begin(Viewer.RoleIconScroll.gameObject,(Viewer.RoleIcons[_heroPostion].transform.parent.localPosition) * -1, 100);
			}
			// An empty position selects the add slot instead. selectHeroIndex is overwritten after
			// setSelectHero, which may have changed it.
			if(lineUpNum <= _heroPostion) //+新增
			{
				setSelectHero(new Hero());
				selectHeroIndex = lineUpNum;
				setSelectedBorder(selectHeroIndex);
			}
			else
			{
				Viewer.PropertyPanel.parent = Viewer.MainPanel.transform;
				Viewer.PropertyPanel.localPosition = new Vector3(0, 0, 0);
				
				// Matches heroes by stored position, not list order. If no hero has this position,
				// the selection stays as it was.
				for (int i = 0; i < lineUpNum; i++) // 搜索当前上阵武将
				{
					if(_heroPostion == _root.heroService.getAllLineUpHeros()[i].getPosition())
					{
						setSelectHero(_root.heroService.getAllLineUpHeros()[i]);
						selectHeroIndex =_heroPostion;
						setSelectedBorder(selectHeroIndex);
						break;
					}
				}
			}
		}
	}
	
	/**
	 * 战魂装备穿戴的方法
	 */
	public void onEquipClick(Goods good)
	{
		JSONNode JO = new JSONClass();
		JO["code"] = "18-10";
		JO["data"] = new JSONClass();
		
		List<Hero> lineList = _root.heroService.getAllLineUpHeros();
		foreach(Hero h in lineList)
		{
			if(selectHeroIndex == h.getPosition())
			{
				JO["data"]["user_hero_id"] = h.getBackId();
			}
		}
		int type = good.getType();
		int category = good.getCategory();
		if(type == 1)
		{
			JO["data"]["old_user_item_id"] = Viewer.Equips[category-1].getId();
		}
		else
		{
			JO["data"]["old_user_item_id"] = Viewer.Equips[6 - category].getId();
		}
		JO["data"]["new_user_item_id"] = good.getBackId();
		_root.NetProxyInc.send_to_socket_php(JO);
	}

	
	public void OnFetter() //显示羁绊面板的时候
	{
		SpringPanel.Begin(Viewer.RoleIconScroll.gameObject, (Viewer.FetterPanel.localPosition) * -1, 100);
		// Position 6 hides the property panel, so the scroll flag has no effect here.
		heroChanged(6, true);
	}
	
	//上阵
	private void HeroUp(string _backId)
	{
		JSONNode JO = new JSONClass();
		JO["code"] = "18-5";
		// Positions above 5 are bond slots, which use 18-12 instead of 18-5.
		if(5 < selectHeroIndex)
		{
			JO["code"] = "18-12";
		}
		JO["data"] = new JSONClass();
		JO["data"]["user_hero_id"] = _backId;
		JO["data"]["position"] = selectHeroIndex +"";
		_root.NetProxyInc.send_to_socket_php(JO);
	}
	
	private void Php_18_5(EventData _v)
	{
		int code = (_v.Data as SimpleJSON.JSONNode)["code"].AsInt;
		if(code == 0)
		{
			SimpleJSON.JSONNode content = (_v.Data as SimpleJSON.JSONNode)["content"];
			_root.heroService.updateHeroList(content);
			_root.BagDataInc.analyseArrayDatas(content["itemlist"].AsArray);
			
			// The lineup reply also carries the user's site value, which is copied into the shared
			// UserInfo.
			_root.UserInfo["site"] = content["userinfo"]["site"];
			
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10466));
			initIcon();
			initRoleIcon();
			heroChanged(selectHeroIndex);
		}
	}
	
	//初始化出战上阵队伍中英雄的图片边框背景
	private void setSelectedBorder(int _heroPostion)
	{
		int Lc = iconList.Count;
		for (int i = 0; i < Lc; i++) 
		{
			iconList[i].SetSelectedBorder(_heroPostion);
		}
	}
	//设置选中武将的状态面板数值
	private void setSelectHero(Hero hero)
	{
		int heroStars = Viewer.stars.Length;
		if(-1 == hero.getLockon()) //没有武将时，清空
		{
			Viewer.BasePropertys[0].text = string.Empty;
			Viewer.BasePropertys[1].text = string.Empty;
			Viewer.BasePropertys[2].text = string.Empty;
			Viewer.BasePropertys[3].text = string.Empty;
			Viewer.HeroLevel.text = string.Empty;
			Viewer.HeroStrengthenLv.text = string.Empty;
			Viewer.HeroIntro.text = string.Empty;
			Viewer.HeroName.text = string.Empty;
			Viewer.QualityValue.text = string.Empty;
			
			for (int i = 0; i < heroStars; i++)
			{
				Viewer.stars[i].SetActive(false);
			}
			foreach(EquipInfo equip in Viewer.Equips)
	        {
				equip.initData(null);
	        }
	        foreach(SoulInfo soul in Viewer.Souls)
	        {
				soul.initData(null, "0");
	        }
			_herobackId = "-1";
			selectHeroIndex = lineUpNum;
			return;
		}
		JSONNode heroInfo = _root.heroService.getHeroInfoById(hero.getBackId());
		Viewer.BasePropertys[0].text = heroInfo["HP"];
		Viewer.BasePropertys[1].text = heroInfo["PHYADEF"];
		Viewer.BasePropertys[2].text = heroInfo["MAGICDEF"];
		Viewer.BasePropertys[3].text = heroInfo["ATK"];
		Viewer.QualityValue.text = heroInfo["quality"];
		Viewer.HeroLevel.text = string.Format(_root.getLanguageByCode(10469)+ "+{0}", heroInfo["forwardlevel"].AsInt);
		// The strengthen level is shown against the player level, for example "12/30".
		Viewer.HeroStrengthenLv.text = string.Format(_root.getLanguageByCode(10143) + "：{0}/{1}", heroInfo["strengthlevel"].AsInt, Lv);
		Viewer.HeroIntro.text = heroInfo["jiban"];//特殊技能介绍
		Viewer.HeroName.text = ColorBgUtil.getNameColorBgIndex(hero.getColor()) + heroInfo["name"];
		int star = heroInfo["stars"].AsInt;
		// Shows the first `star` objects, so 3 stars light slots 0-2.
		for(int i = 0; i < heroStars ; i++)
        {
        	if(i < star)
			{
        		Viewer.stars[i].SetActive(true);
			}
        	else
			{
        		Viewer.stars[i].SetActive(false);
			}
        }
		Viewer.StarGrid.Reposition();
		// All slots are cleared before filling, so slots missing from the data end up empty.
		foreach(EquipInfo equip in Viewer.Equips)
		{
			equip.initData(null);
		}
		foreach(SoulInfo soul in Viewer.Souls)
		{
			soul.initData(null, hero.getBackId());
		}
		
		if(null != heroInfo["equipdata"])
		{
			//定位装备栏索引
			JSONArray equips = heroInfo["equipdata"].AsArray;
			int equipLenght = equips.Count;
			for (int i = 0; i < equipLenght; i++)
			{
				// Each entry is an array whose element [1] is the user item id, looked up in the
				// bag.
				Goods good = _root.BagDataInc.getGoodsById(equips[i][1].AsInt);
				int category = good.getCategory();
				Viewer.Equips[category-1].initData(good);
				
			}
		}
		if(null != heroInfo["treasuredata"])
		{
			//定位宝物索引
			JSONArray souls = heroInfo["treasuredata"].AsArray;
			
			int soulLenght = souls.Count;	
			for (int i = 0; i < soulLenght; i++)
			{
				Goods good = _root.BagDataInc.getGoodsById(souls[i][1].AsInt);
				int category = good.getCategory();
				// Treasures fill slots from the end: category 1 goes to slot 5 and category 2 to
				// slot 4.
				Viewer.Equips[6-category].initData(good);
			}
		}
		
		if(null != heroInfo["fightsouldata"])
		{
			//定位战魂索引
			JSONArray souls = heroInfo["fightsouldata"].AsArray;
			soulInfo = souls;
			int soulLenght = souls.Count;	
			// Souls go into slots in array order rather than by category. Items missing from the
			// bag are skipped, and their slot stays cleared.
			for (int i = 0; i < soulLenght; i++)
			{
				Goods good = _root.BagDataInc.getGoodsById(souls[i][1].AsInt);
				if(good == null)
				{
					continue;
				}
				int category = good.getCategory();
				Viewer.Souls[i].initData(good, hero.getBackId());
			}
		}
		Viewer.Power.text = _root.UserInfo["strength"];
		Viewer.Coin.text = _root.UserInfo["copper"];
		Viewer.Gold.text = _root.UserInfo["gold"];
		
		_herobackId = hero.getBackId();
		// The selection follows the hero's stored position, and the early-return branch does not
		// reach this line.
		selectHeroIndex = hero.getPosition();
		
		Viewer.JiBanScrollView.ResetPosition();
	}


	//创建Icon列表
	private void initIcon()
	{
		lineupmax = 1;
		int	 itemNum = 3; // 刚开始出战区域为三个
		if(Lv >= 2)
		{ 
			itemNum++; //二级开放第四个
			lineupmax = 2;
		}
		if(Lv >= 5)
		{
			lineupmax = 3;
			itemNum++; //五级开放第五个
		}
		if(Lv >= 18)
		{
			lineupmax = 4;
			itemNum++; //十八级开放第六个
		}
		if(Lv >= 24)
		{
			lineupmax = 5;
			itemNum++; //二十四级开放第七个
		}
		if(Lv >= 30)
		{
			lineupmax = 6;
		}
		int Lc = iconList.Count;
		//创建角色图标上限
		for (int i = 0; i < itemNum; i++) 
		{
			// Only icons beyond those already built are created, so their states below are applied
			// when an icon is first made.
			if(Lc > i) continue;
			Transform obj = UnityEngine.Object.Instantiate( Viewer.IconCopyObj ) as Transform;
			obj.parent = Viewer.IconGroup;
			//武将出战起始坐标
			obj.localPosition = new Vector3(-192 + (i * (100 + 5)), 373, 0);
			obj.localScale = new Vector3(1, 1, 1);
			
			C_SquadIconItem model = new C_SquadIconItem();
			model.Build(obj.gameObject, this.transform, i);
			//如果是开放下最后一格
			if(i == itemNum - 1)
			{
				model.SetInfo(null, 3);
			}
			//如果是倒数第二格 未开放
			else if(i == itemNum - 2 && Lv < 30)
			{
				model.SetInfo(null, 4);
			}
			
			iconList.Add(model);
		}
		//出战英雄
		List<Hero> lineArr = _root.heroService.getAllLineUpHeros();
		//武将状态标记
		int position = 0;
		foreach(Hero h in lineArr)
		{
			position = h.getPosition();
			
			// -1 marks an unplaced hero, and the last icon is reserved. At Lv 10, positions 0-3
			// can be filled.
			if(position != -1 && position < itemNum-1) //-1为武将空缺
			{
				HeroIdArr[position] = 0;
				C_SquadIconItem item = iconList[position];
				item.SetInfo(h, 5);
			}
		}
	}
	
	private void initJibanIcon()
	{
		// Each side's icon i stays locked while Lv is under its threshold. At Lv 45, left icons
		// 0-1 and right icon 0 are open.
		for (int i = 0; i < MAX_JIBAN_ICONS; i++)
		{
			if(Lv < jibanActiveLevelsL[i])
			{
				Viewer.JibanIconsL[i].initIcon(true, null);
			}
			else
			{
				Viewer.JibanIconsL[i].initIcon(false, null);
			}
			
			if(Lv < jibanActiveLevelsR[i])
			{
				Viewer.JibanIconsR[i].initIcon(true, null);
			}
			else
			{
				Viewer.JibanIconsR[i].initIcon(false, null);
			}
		}
		List<Hero> list = _root.heroService.getJibanList();
		{
			int position;
			for(int i = 0; i < list.Count; i++)
			{
				position = list[i].getPosition();
				// Odd positions go to the right side: 9 maps to R[1]. Even positions go to the
				// left: 12 maps to L[3].
				if((position & 1) == 1) //右边
				{
					Viewer.JibanIconsR[(position - 7) /2].initIcon(false, list[i]);
				}
				else //左边
				{
					Viewer.JibanIconsL[(position - 6) /2].initIcon(false, list[i]);
				}
			}
		}
		//羁绊文本
		clearJibanText();
		List<Hero> lineup = _root.heroService.getAllLineUpHeros();
		int currentPosition = 0;
		SquadJibanTextItem item;
		Transform bg;
		Transform obj;
		Transform jibanTitle;
		Transform parent = Viewer.JibanTextTable.transform;
		for(int i = 0; i < lineUpNum; i++)
		{
			currentPosition = lineup[i].getPosition();
			bg = UnityEngine.Object.Instantiate(Viewer.SquadJibanBg) as Transform; //初始化背景
			bg.parent = parent;
			// Named by lineup position, which lets other code find a hero's panel.
			bg.gameObject.name = currentPosition.ToString();
			bg.localScale = Vector3.one;
			bg.localPosition = Vector3.zero;
			Dictionary<string, JSONNode> data = _root.heroService.getHeroJibanText(lineup[i]);
			int index = 1;
			int activeNum = 0;

			foreach(KeyValuePair<string, JSONNode> kvp in data)
			{
				obj = UnityEngine.Object.Instantiate(Viewer.JibanTextItem) as Transform;
				obj.parent = bg;
				obj.localScale = Vector3.one;
				// Rows start at y -70 and step down 80, so the second row sits at -150.
				obj.localPosition = new Vector3(0, 10 + index * (-80), 0);
				item = obj.GetComponent<SquadJibanTextItem>();
				item.init(kvp.Key, kvp.Value);
				if(kvp.Value["active"].AsBool)
				{
					activeNum ++;
				}
				index++;
			}
			jibanTitle = UnityEngine.Object.Instantiate(Viewer.JibanNameItem) as Transform;
			jibanTitle.parent = bg;
			jibanTitle.localScale = Vector3.one;
			jibanTitle.localPosition = Vector3.zero;
			item = jibanTitle.GetComponent<SquadJibanTextItem>();
			item.initJibanTitle(lineup[i], activeNum);
			// Height grows by 80 per row. For 3 entries it is 90 + 3*80 = 330.
			bg.GetComponent<SquadJibanTextItem>().Bg.height = 90 + (index - 1) *80;
			jibanTextItemList.Add(bg.GetComponent<SquadJibanTextItem>());
		}
		Viewer.JibanTextTable.repositionNow = true;
	}
	
	private void clearJibanText()
	{
		// Destroys from the end, then clears the list that initJibanIcon refills.
		for(int i = jibanTextItemList.Count; i >0; i--)
		{
			GameObject.Destroy(jibanTextItemList[i-1].gameObject);
		}
		jibanTextItemList.Clear();
	}
	
	//初始化Icon和滚动条
	private void initRoleIcon()
	{
		int Lc = iconList.Count;
		lineUpNum = _root.heroService.getAllLineUpHeros().Count;
		if(0 < lineUpNum)
		{
			Hero h;
			SceneConfig config = SceneConfig.instance();
			for (int i = 0; i < lineUpNum; i++) 
			{
				h = _root.heroService.getAllLineUpHeros()[i];
				//先激活
				Viewer.RoleIcons[h.getPosition()].transform.parent.gameObject.SetActive(true);
				//读取头像
				Viewer.RoleIcons[h.getPosition()].mainTexture = config.LoadTexture("DialogHead/"+
					HeroIconUtil.getQuanjiangPicBySelf(h, _root), "Squad");
				Viewer.RoleIcons[h.getPosition()].MakePixelPerfect(); //MakePixelPerfect 适应widge的大小
				int star = h.getStars();
				int position = h.getPosition();
				//5星以上，金边武将背景显示
				if(star > 4 )
				{
					Viewer.SeniorHeroBg[position].gameObject.SetActive(true);
					Viewer.LowHeroBg[position].spriteName = "";
				}
				else
				{
					Viewer.SeniorHeroBg[position].gameObject.SetActive(false);
					Viewer.LowHeroBg[position].spriteName = _root.getHeroIconBgSpriteByStars(star);
				}
				// Only on the first run after init: the hero at position 0 becomes the initial
				// selection.
				if(h.getPosition() == 0 && initRole) 
				{
					initRole = false;
					setSelectHero(h);
					setSelectedBorder(h.getPosition());
				}
			}
			
			//新增加一个武将位置。问号显示
			if(lineUpNum < 6 && lineUpNum < Lc - 2)
			{
				Viewer.RoleIcons[lineUpNum].transform.parent.gameObject.SetActive(true);
				Viewer.RoleIcons[lineUpNum].mainTexture = SceneConfig.instance().LoadTexture("DialogHead/ren","Squad");
				Viewer.RoleIcons[lineUpNum].MakePixelPerfect();
				Viewer.SeniorHeroBg[lineUpNum].gameObject.SetActive(false);
				Viewer.LowHeroBg[lineUpNum].spriteName = "";
			}
			//大于三十级，角色界面有六人上阵，特殊方式处理，增加新武将位
			if(lineupmax == 6 && lineUpNum < lineupmax)
			{
				Viewer.RoleIcons[lineUpNum].transform.parent.gameObject.SetActive(true);
				Viewer.RoleIcons[lineUpNum].mainTexture = SceneConfig.instance().LoadTexture("DialogHead/ren","Squad");
				Viewer.RoleIcons[lineUpNum].MakePixelPerfect();//MakePixelPerfect 适应widge的大小
				Viewer.SeniorHeroBg[lineUpNum].gameObject.SetActive(false);
				Viewer.LowHeroBg[lineUpNum].spriteName = "";
			}
			//添加完Icon图标，进行组件排列
			Viewer.Grid.repositionNow = true;
		}
		else
		{
			//出击部队中英雄数量数据不存在
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10470));
		}
	}
	
	/// <summary>
	/// Instantiates the tips prefab under the NGUI root at the origin with unit scale, then sets
	/// its text and type.
	/// </summary>
	private void showTipsPanel(int type, string title, string content)
	{
		Transform panel = UnityEngine.Object.Instantiate(Viewer.TipsPanel) as Transform;
		panel.parent = SceneConfig.instance().NGUIRoot;
		panel.localScale = new Vector3(1, 1, 1);
		panel.localPosition = new Vector3(0, 0, 0);
		TipPanel tip = panel.GetComponent<TipPanel>();
		tip.init(title, content);
		tip.setType(type);
	}
	
	public void Destroy() 
	{	//删除事件监听
		// Must mirror the registrations in init so no handler runs after this model is gone.
		EventCenter.instance().remove(this, "Php_18_7");
		EventCenter.instance().remove(this, "Php_18_5");
		EventCenter.instance().remove(this, "Php_18_10");
		EventCenter.instance().remove(this, "Php_18_11");
		EventCenter.instance().remove(this, "Php_18_12");
		EventCenter.instance().remove(this, "Php_18_13");
		EventCenter.instance().remove(this, "Php_18_8");
		cleanControls();
		SceneConfig.instance().ReleaseTexture("Squad");
	}
	
	/**
	 * 清空控制器
	 */
	private void cleanControls()
	{
	}
	
	/// <summary>
	/// Switches to the soul panel, and the button now offers the equipment view. It sets one-key
	/// mode 1. _index is not used.
	/// </summary>
	public void changeToSoulsView(int _index = -1)
	{
		//战魂出战装备界面
		Viewer.SoulOrEquip.text = _root.getLanguageByCode(10537);
		Viewer.SoulOrEquipPic.spriteName = "equipment_n";
		Viewer.EquipT.active = false;
		Viewer.FightSoulT.active = true;
		oneKeyType = 1;
	}
	/// <summary>
	/// Reverses changeToSoulsView and restores one-key mode 0.
	/// </summary>
	public void changeToEquipsView()
	{
		//武将出战装备界面
		Viewer.SoulOrEquip.text = _root.getLanguageByCode(10538);
		Viewer.SoulOrEquipPic.spriteName = "zhanhun_n";
		Viewer.FightSoulT.active = false;
		Viewer.EquipT.active = true;
		oneKeyType = 0;
	}
	
	//点选战魂出战时存储战魂在上阵武将身上索引
	public void setOldSoulId(int _id, int _index) {
		clickSoulId = _id;
		clickSoulIndex = _index;
	}
	/// <summary>
	/// Returns [selected hero id, clicked soul id, soul slot index]. An empty selection yields -1
	/// as the hero id.
	/// </summary>
	public int[] saveSoulIdAndHeroId() {
		int[] ids= new int[3];
		ids[0] = int.Parse(_herobackId);
		ids[1] = clickSoulId;
		ids[2] = clickSoulIndex;
		return ids;
	}
	
	//战魂替换后战力刷新
	public SimpleJSON.JSONArray passSoulsInfo () {
		return soulInfo;	
	}
	
	/// <summary>
	/// Exposes the selection, which is 6 while the bond view is open.
	/// </summary>
	public int passHeroIndex() {
		return selectHeroIndex;
	}
	
	
	//special羁绊界面
	private List<SquadJibanTextItem> jibanTextItemList;
	/// <summary>
	/// Player level needed to unlock each left bond slot, compared in initJibanIcon.
	/// </summary>
	private int[] jibanActiveLevelsL = new int[MAX_JIBAN_ICONS] { 25,40,60,70,80};
	private int[] jibanActiveLevelsR = new int[MAX_JIBAN_ICONS] { 30,50,65,75,85};
	static Dictionary<string, int> jv;

}
