/*
 * Shows another player's squad from a server reply. initData reads the user info and hero list and
 * splits the heroes into the battle lineup (positions 0 to 5) and a wider list that also holds
 * jiban slots. It then builds the role textures, the top icon row, the jiban icons and the jiban
 * text panels. Selection moves through heroChanged, reached from M_SquadIconItem clicks, the
 * drag-centre callback and OnFetter, and setSelectHero fills the chosen hero's stats and
 * equipment. init must run before initData, and Destroy releases the textures loaded under the
 * ViewOtherSquad tag.
 */
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class M_ViewOtherSquad : ModelBase {
	public V_Squad Viewer;
	public C_Squad Controler;

	public delegate void OnCloseCallBack();
	public OnCloseCallBack confirm;
	private int[] HeroIdArr = new int[]{-1, -1, -1, -1, -1, -1, -2};//阵容；没有的时候，替换为小伙伴的id,-1代表武将位置未解锁， 0代表武将位置未上阵，-2代表要替补的小伙伴
	private bool initFalg;
	private ArrayList iconList;
	private int selectHeroIndex;
	private int selectEquipIndex;
	private string _herobackId;
	private const int MAX_JIBAN_ICONS = 5;//默认出现的羁绊按钮个数
	/// <summary>
	/// Positions from 6 up are jiban slots. Even positions map to JibanIconsL[(pos - 6) / 2] and
	/// odd ones to JibanIconsR[(pos - 7) / 2], so position 9 lands on JibanIconsR[1] and position
	/// 10 on JibanIconsL[2].
	/// </summary>
	private const int JIBAN_ICON_INDEX = 6;
	
	//角色编队状态时的id、性别等数据
	private JSONNode userinfo;
	private JSONNode teaminfo;
	private JSONArray herolistdata;
	/// <summary>
	/// lineupHeroList holds only positions 0 to 5 and drives the icons and selection.
	/// lineupHeroList2 holds every hero whose position is 0 or more, and the stat, profit and jiban
	/// calculations receive it.
	/// </summary>
	private List<Hero> lineupHeroList;
	private List<Hero> lineupHeroList2;
	private int dressId_icon;
	private int gender;
	private string heroId_icon;

	private int lineUpNum;//阵容数量
	
	//所有羁绊开启等级
	private int[] jibanActiveLevelsL = new int[]{25, 40, 60, 70, 80};
	/// <summary>
	/// These are the levels at which each left and right jiban icon stops showing as locked,
	/// matched by index. At level 45 the first two left icons and the first right icon are open.
	/// </summary>
	private int[] jibanActiveLevelsR = new int[]{30, 50, 65, 75, 85};
	private List<SquadJibanTextItem> jibanTextItemList;//存储用来显示的激活信息

	public void init () {
		initFalg = false;
		jibanTextItemList = new List<SquadJibanTextItem>();
		iconList = new ArrayList();
		lineupHeroList2 = new List<Hero>();
		lineupHeroList = new List<Hero>();
		Viewer.DoubtfulBtn.onClick.Add(new EventDelegate(this,"on_close_click", new UIWidgetContainer.EventData(this,null)));
		Viewer.HeroInfoBtn.onClick.Add(new EventDelegate(this, "HeroInfoClick", new UIWidgetContainer.EventData(this,null)));
		Viewer.ZenSoulBtn.onClick.Add(new EventDelegate(this, "on_zenSoul_click", new UIWidgetContainer.EventData(this,null)));
		Viewer.FetterBtn.onClick.Add(new EventDelegate(this, "HeroInfoClick", new UIWidgetContainer.EventData(this,null)));
		Viewer.CenterChild.onCenter = onFinished;
		// There are six equipment slots: equipment categories fill them from the front and
		// treasures from the back (see setSelectHero).
		for(int i=0;i<6;i++){
			Viewer.Equips[i].root = _root;
		}
		for(int i=0;i<5;i++){
			// Each icon is built with its slot position: 6, 8 … 14 on the left and 7, 9 … 15 on
			// the right. initJibanIcon uses the same mapping.
			Viewer.JibanIconsL[i].Build(_root, 2*i + 6);
			Viewer.JibanIconsR[i].Build(_root, 2*i + 7);
			Viewer.JibanIconsL[i].setViewOtherSquad(this);
			Viewer.JibanIconsR[i].setViewOtherSquad(this);
		}
	}
	
	public void Show(){
		Viewer.gameObject.SetActive(true);
	}

	void on_close_click (){
		if(confirm != null){
			confirm();
		}
		// The optional confirm callback runs before the controller tears this view down.
		Controler.DestroyViewOtherSquad();
	}
	//------------英雄拖拽结束时---------------
	private void onFinished(GameObject obj){
		// Centred children are named with 1-based numbers, so the name "3" selects index 2, and a
		// non-numeric name makes int.Parse throw. scroll is false because the centring has already
		// moved the panel.
		int index = int.Parse(obj.name) - 1;
		if(index == selectHeroIndex){
			return;
		}
		heroChanged(index,false);
		initSquadIcons(index);
	}
	//------------初始化选中小伙伴夹层背景-------------
	private void initSquadIcons(int index){
		switch(index){
		case 0: case 1: case 2:
			// Slots are 110 apart. For index 1 the group springs to x -113 when it sits left of
			// -3, and index 3 never moves it.
			if(Viewer.IconGroup.transform.localPosition.x < -3 - (index - 1)*110){
				SpringPanel.Begin(Viewer.IconGroup.gameObject, new Vector3(-3 - (index)*110, Viewer.IconGroup.transform.localPosition.y, 0), 100f);
			}
			break;
		case 3:
			break;
		case 4: case 5: case 6:
			if(Viewer.IconGroup.transform.localPosition.x < -3 + (index - 3)*110){
				SpringPanel.Begin(Viewer.IconGroup.gameObject, new Vector3(-3 - (index - 3)*110, Viewer.IconGroup.transform.localPosition.y, 0), 100f);
			}
			break;
		}
	}

	//----------武将详情按键-------------
	void HeroInfoClick(){
		// getHeroByIndex returns null when no lineup hero sits at selectHeroIndex. This view is
		// hidden after the detail screen opens, and the detail screen gets this model through
		// setViewOthers.
		C_HeroInfo controler = new C_HeroInfo ();
		_root.MVCManagerInc.add_control ("C_HeroInfo", controler);
		controler.Modeler.setViewOthers(this);
		controler.Modeler.SetInfo(getHeroByIndex(),4);
		Viewer.gameObject.SetActive(false);
	}

	void on_zenSoul_click(){
		SceneConfig.instance().show_systemTips(StringUtil.maintenanceCode);
	}
	//---------打开装备详情
	public void EquipInfo(Goods good){
		if ("-1" == _herobackId) {//空位置不显示宝物信息
			return;
		}
		// Type 11 is a treasure. Other goods open the suit view when their suit id is above 0 and
		// the plain equipment view otherwise. All three register under the "C_EquipInfo" key and
		// get mode 7 with the viewed player's level.
		if(good.getType() == 11){
			C_TreasureInfo controler = new C_TreasureInfo();
			_root.MVCManagerInc.add_control ("C_EquipInfo", controler);
			controler.Modeler.setViewOthers(this, userinfo["level"].AsInt);
			controler.Modeler.SetInfo(good, 7);
		}else{
			if(0 < good.getSuit_id()){
				C_SuitEquipInfo controler = new C_SuitEquipInfo();
				_root.MVCManagerInc.add_control ("C_EquipInfo", controler);
				controler.Modeler.setViewOthers(this, userinfo["level"].AsInt);
				controler.Modeler.SetInfo(good, 7);
			}else{
				C_EquipInfo controler = new C_EquipInfo();
				_root.MVCManagerInc.add_control ("C_EquipInfo", controler);
				controler.Modeler.setViewOthers(this, userinfo["level"].AsInt);
				controler.Modeler.SetInfo(good, 7);
			}
		}
		Viewer.gameObject.SetActive(false);
	}
	
	//------------初始化数据------------
	public void initData(JSONNode _data)
	{
		int code = _data["code"].AsInt;
		// Any non-zero code leaves the view unfilled.
		if (0 == code) {
			JSONNode content = _data["content"];
			userinfo = content["userinfo"];
			herolistdata = content["herolist"].AsArray;

			int Lv = userinfo ["level"].AsInt;
			//----------编队---------
			//----------创建武将--------
			foreach(JSONNode obj in herolistdata){
				int position = obj["position"].AsInt;
				Hero hero = _root.heroService.LoadSampleById((string)obj["hero_id"]);
				hero.setBackData(obj);
				//将羁绊伙伴的武将id放入羁绊集合
				if(-1 < position){
					lineupHeroList2.Add(hero);
					if(position < 6){
						if(hero.getPosition() == 0){
							hero.setName((string)userinfo["nickname"]);
						}
						lineupHeroList.Add(hero);
					}
				}
			}
			//----------编队信息------------
			string roleName = (string)userinfo["nickname"];
			string teamName = string.Empty;
			if(0 < userinfo["team_id"].AsInt){
				teamName = (string)content["teaminfo"]["name"];
			}
			Viewer.OtherUserName.text = string.Format("[ffff00]{0}[ffffff]{1}",string.Empty, roleName, string.Empty != teamName ? "[" + teamName + "]":string.Empty);
			//----------人物编队滚动头像----------
			initRoleIcon();
			//----------创建顶部的小伙伴----------
			initIcon(Lv);
			// initRoleIcon has to come before initIcon, since it copies the dress id, hero id and
			// gender from userinfo into the fields initIcon hands to each icon item.
			initJibanIcon(Lv);
		}
	}
	//---------切换至小伙伴详情-------
	public void OnFetter(){
		// Scrolls to the Xiaohuoban panel and selects slot 6, which hides the property panel.
		SpringPanel.Begin(Viewer.RoleIconScroll.gameObject, Viewer.FetterPanel.localPosition * -1, 100f);
		heroChanged(6, true);
	}
	//--------------武将队伍滚动结束选中某个武将---------------
	public void heroChanged(int _heroindex){
		heroChanged(_heroindex, true);
	}

	private void heroChanged(int _heroPostion, bool scroll)
	{
		// Slot 6 and above have no stats to show, so only the border moves.
		if(6 <= _heroPostion){	//--小伙伴的编队位置--
			selectHeroIndex = 6;
			setSelectedBorder(selectHeroIndex);
			Viewer.PropertyPanel.gameObject.SetActive(false);
			return;
		}
		Viewer.PropertyPanel.gameObject.SetActive(true);
		int count = lineupHeroList.Count;
		if(scroll){
			SpringPanel.Begin(Viewer.RoleIconScroll.gameObject, new Vector3((Viewer.RoleIcons[_heroPostion].transform.parent.localPosition.x) * -1, Viewer.RoleIconScroll.transform.localPosition.y, 0), 100f);
		}
		if(_heroPostion < count - 1){
			Viewer.PropertyPanel.parent = Viewer.MainPanel.transform;
			Viewer.PropertyPanel.localPosition = new Vector3(0, 0, 0);
		}
		//------如果选择一个没有武将的位置(越界)------
		if(count <= _heroPostion){
			setSelectHero(new Hero());
			selectHeroIndex = count;
		}else{
			for(int i=0;i<count;i++){
				//------编队出来的武将中有相同position的，则设置此武将-------
				if(_heroPostion == lineupHeroList[i].getPosition()){
					setSelectHero(lineupHeroList[i]);
					setSelectedBorder(_heroPostion);
					selectHeroIndex = _heroPostion;
					break;
				}
			}
		}
	}
	//------------编队栏更新人物滚动头像-------------
	void initRoleIcon(){
		int Count = iconList.Count;//头像数量（头像格子上头像数量）
		int lineUpCount = lineupHeroList.Count;//英雄阵容数量
		if(0 < lineUpCount){
			Hero hero;
			SceneConfig scene = SceneConfig.instance();
			// These fields are set only when the lineup is not empty.
			dressId_icon = userinfo["dress_id"].AsInt;
			heroId_icon = userinfo["hero_id"].Value;
			gender = userinfo["gender"].AsInt;
			string quanJiangPic = string.Empty;
			//遍历阵容里的武将信息
			for(int i=0; i < lineUpCount; i++){
				hero = lineupHeroList[i];
				Viewer.RoleIcons[hero.getPosition()].transform.parent.gameObject.SetActive(true);
				//------如果是自己的头像，则用主界面已经选择的服饰头像------
				if(hero.getId() == heroId_icon){
					if(dressId_icon > 0){
						quanJiangPic = HeroIconUtil.getQuanjiangPicByOther(dressId_icon, gender, _root);
					}else{
						quanJiangPic = hero.getQuanjiangpic2();	
					}
				}else{
					quanJiangPic = hero.getQuanjiangpic2();
				}
				
				// Each hero's position picks its role icon. Textures load under the ViewOtherSquad
				// tag so that Destroy can release them together.
				Viewer.RoleIcons[hero.getPosition()].mainTexture = scene.LoadTexture("DialogHead/" + quanJiangPic,"ViewOtherSquad");
				Viewer.RoleIcons[hero.getPosition()].MakePixelPerfect();
				//------初始化武将position为0的武将信息------
				if(hero.getPosition() == 0){
					setSelectHero(hero);
					setSelectedBorder(hero.getPosition());
				}
			}
			Viewer.Grid.repositionNow = true;
		}else{
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10478));
		}

	}
	//-------------选中一个武将展示---------------
	void setSelectHero(Hero hero){
		int starLength = Viewer.stars.Length;
		// A lockon of -1 marks an empty slot. Every field is cleared, and _herobackId becomes
		// "-1", which EquipInfo checks so it ignores clicks.
		if(hero.getLockon() == -1){
			Viewer.BasePropertys[0].text = string.Empty;
			Viewer.BasePropertys[1].text = string.Empty;
			Viewer.BasePropertys[2].text = string.Empty;
			Viewer.BasePropertys[3].text = string.Empty;
			Viewer.HeroLevel.text = string.Empty;
			Viewer.HeroStrengthenLv.text = string.Empty;
			Viewer.HeroIntro.text = string.Empty;
			Viewer.HeroName.text = string.Empty;
			Viewer.QualityValue.text = string.Empty;
			for(int i = 0; i < starLength;i ++){
				Viewer.stars[i].SetActive(false);
			}
			foreach(EquipInfo e in Viewer.Equips)
			{
				e.initData(null);
			}
			foreach(SoulInfo e in Viewer.Souls)
			{
				e.initData(null, "0");
			}
			_herobackId = "-1";
			selectHeroIndex = lineupHeroList2.Count;
		}else{
			int leaderlevel = userinfo["level"].AsInt;
			// Stats are computed against lineupHeroList2, so heroes in jiban slots count toward
			// the bonuses.
			Viewer.BasePropertys[0].text = HeroUtil.caculate_hp(hero, lineupHeroList2).ToString();
			Viewer.BasePropertys[1].text = HeroUtil.caculate_def(hero, lineupHeroList2).ToString();
			Viewer.BasePropertys[2].text = HeroUtil.caculateMagicDef(hero, lineupHeroList2).ToString();
			Viewer.BasePropertys[3].text = HeroUtil.caculate_atk(hero, lineupHeroList2).ToString();
			Viewer.QualityValue.text = hero.getQuality().ToString();
			Viewer.HeroLevel.text = string.Format("{0} +{1}", _root.getLanguageByCode(10469), hero.getForwardlevel());
			Viewer.HeroStrengthenLv.text = string.Format("{0}：{1}/{2}", _root.getLanguageByCode(10143), hero.getStrengthlevel(), leaderlevel);
			//display battle strength heroes' bonus

	        Viewer.HeroIntro.text = _root.heroService.getProfitsInfo(hero.getProfitIds(), lineupHeroList2, hero);
			Viewer.HeroName.text = string.Format("{0}{1}", ColorBgUtil.getNameColorBgIndex(hero.getColor()) ,hero.getName());
			int stars = hero.getStars();
			for(int i = 0; i < starLength;i ++){
				if(i < stars){
					Viewer.stars[i].SetActive(true);
				}else{
					Viewer.stars[i].SetActive(false);
				}
				_herobackId = string.Empty;
			}
			Viewer.StarGrid.Reposition();

			// All six slots are reset and put in view mode with the viewed player's level before
			// the hero's items are placed.
			foreach(EquipInfo e in Viewer.Equips)
			{
				e.initData(null);
				e.setMarkTag(2, leaderlevel, this);
			}
			if(hero.getEquipdata() != null)
			{
				JSONArray array = hero.getEquipdata() as JSONArray;
				
				// Each row gives the id at [0] and the strength level at [2]. Category k fills
				// Equips[k - 1], so category 3 goes to slot 2.
				for(int i = 0,count1 = array.Count; i < count1; i++){
					Goods goods = _root.BagDataInc.LoadSampleById((string)array[i][0]);
					goods.setStrengthLevel(array[i][2].AsInt);
					
					HeroUtil.calculate_equip_bouns(goods);
					int index1 = goods.getCategory();
					Viewer.Equips[index1 - 1].initData(goods);

				}
				
			}
			if(hero.getTreasuredata() != null)
			{				
				JSONArray array1 = hero.getTreasuredata() as JSONArray;//存放剩余宝物的json
				for(int i = 0,count1 = array1.Count ; i < count1; i++){
					Goods goods = _root.BagDataInc.LoadSampleById((string)array1[i][0]);
					goods.setStrengthLevel(array1[i][2].AsInt);
					
					HeroUtil.calculate_equip_bouns(goods);
					int index1 = goods.getCategory();
					// Treasures fill from the back: category 1 goes to Equips[5] and category 2 to
					// Equips[4].
					Viewer.Equips[6- index1].initData(goods);

				}
				
			}

			// getHeroByIndex and EquipInfo read these later to find the shown hero.
			_herobackId = hero.getBackId();
			selectHeroIndex = hero.getPosition();
		}

	}
	//---------------设置边框所在位置-----------------
	private void setSelectedBorder(int _heroPostion){
		// Each item compares the index with its own and shows or hides its frame.
		int count = iconList.Count;
		C_SquadIconItem item;
		for(int i=0;i<count;i++){
			item = iconList[i] as C_SquadIconItem;
			item.SetSelectedBorder(_heroPostion);
		}
	}
	//------------编队武将上方的头像----------
	 void initIcon(int Lv){
		// The slot count starts at 3 and grows by one at levels 2, 5, 18 and 24, so level 20 gives
		// 6 slots and 24 or more gives 7. These are the same steps M_SquadIconItem reports as the
		// next level.
		int length = 3;
		if(Lv >= 2){
			length += 1;
		}	
		if(Lv >= 5){
			length += 1;
		}	
		if(Lv >= 18){
			length += 1;
		}	
		if(Lv >= 24){
			length += 1;
		}
		C_SquadIconItem _item;//主界面的头像格子
		Transform transform;
		int count = iconList.Count;
		for(int i = 0; i < length; i++){
			// Only missing items are created, so items from an earlier call are kept. New ones sit
			// 105 apart starting at x -192.
			if(count <= i){
				transform = GameObject.Instantiate(Viewer.IconCopyObj) as Transform;
				transform.parent = Viewer.IconGroup;
				transform.localPosition = new Vector3(-192 + i*105,365,0);
				transform.localScale = new Vector3(1,1,1);
				_item = new C_SquadIconItem();
				_item.Build(transform.gameObject, this.transform , i);
				_item.Modeler.setMarkTag(2, Lv, this);
				_item.Modeler.setIconInfo(dressId_icon, gender, heroId_icon);
				//-----最后一个加号格子-----
				if(i == length -1){
					// The last slot becomes the Xiaohuoban slot. Below level 22 the one before it
					// shows as locked, which at level 20 means slot 5 and slot 4.
					_item.SetInfo(null, 3);
				}
				//-----之前那个常显的小伙伴格子-----
				else if( i == length -2 && Lv < 22){
					_item.SetInfo(null, 4);
				}
				iconList.Add(_item);
			}
		}
		//根据阵容设置前length个格子的显示
		int position = 0;
		int lineupCount = lineupHeroList.Count;
		for(int i = 0; i < lineupCount; i++){
			Hero hero = lineupHeroList[i];
			position = hero.getPosition();
			// Heroes fill slots below the Xiaohuoban slot and replace a locked look. Each one also
			// sets HeroIdArr at its position to 0.
			if(position != -1 && position < length - 1){
				HeroIdArr[position] = 0;
				C_SquadIconItem item = iconList[position] as C_SquadIconItem;
				item.SetInfo(hero, 5);
			}

		}
	}
	//----------初始化各个羁绊------------
	private void initJibanIcon(int Lv)
	{
		// Locks each jiban icon by level, places every hero whose position is 6 or more on its
		// icon, then rebuilds the text panels.
		for(int i = 0;i < MAX_JIBAN_ICONS; i++)
		{
			if(Lv < jibanActiveLevelsL[i])
			{
				Viewer.JibanIconsL[i].initIcon(true, null);
			}else{
				Viewer.JibanIconsL[i].initIcon(false, null);
			}
			if(Lv < jibanActiveLevelsR[i])
			{
				Viewer.JibanIconsR[i].initIcon(true, null);
			}else{
				Viewer.JibanIconsR[i].initIcon(false, null);
			}
		}
		//---遍历并恢复编队小伙伴位置格子-----
		List<Hero> list = lineupHeroList2;
		int count1 = list.Count;
		for(int i = 0;i < count1; i++){
			int pos = list[i].getPosition();
			if(JIBAN_ICON_INDEX <= pos){
				if((pos & 1) == 1){
					Viewer.JibanIconsR[(pos - (JIBAN_ICON_INDEX + 1)) / 2].initIcon(false, list[i]);
				}else{
					Viewer.JibanIconsL[(pos - JIBAN_ICON_INDEX) / 2].initIcon(false, list[i]);
				}
			}
		}
		// Panels from an earlier call are destroyed first, so they do not pile up.
		clearJibanText();
		List<Hero> herolist = lineupHeroList;
		lineUpNum = lineupHeroList.Count;
		int pos2 = 0;
		SquadJibanTextItem jibanItemController;
		Transform transform, jibanBg, jibanTitleItem;
		//--列出所有羁绊的相关属性-
		Transform grid = Viewer.JibanTextTable.transform;
		for(int j = 0; j < lineUpNum; j++)
		{
			pos2 = herolist[j].getPosition();
			jibanBg = GameObject.Instantiate(Viewer.SquadJibanBg) as Transform;
			jibanBg.parent = grid;
			// Each panel is named after its hero's position.
			jibanBg.gameObject.name = pos2 + string.Empty;
			jibanBg.localScale = Vector3.one;
			jibanBg.localPosition = Vector3.zero;
			Dictionary<string,JSONNode> dict = _root.heroService.getHeroJibanText(herolist[j], list);
			int index = 1; //行数
			int activeColor = 0;
			foreach(KeyValuePair<string, JSONNode> item in dict)
			{
				transform = GameObject.Instantiate(Viewer.JibanTextItem) as Transform;
				transform.parent = jibanBg;
				transform.localScale = Vector3.one;
				// Rows sit 80 apart starting at y -70. Three entries give rows at -70, -150 and
				// -230, leave index at 4, and make the panel 90 + 3 * 80 = 330 high.
				transform.localPosition = new Vector3(0, 10 + index * -80, 0);
				jibanItemController = transform.GetComponent<SquadJibanTextItem>();
				jibanItemController.init(item.Key, item.Value);
				//----获取激活的羁绊数----
				if(item.Value["active"].AsBool){
					activeColor ++;
				}
				index ++;//：标题占一行
			}
			//增加一个羁绊小伙伴标题
			jibanTitleItem = GameObject.Instantiate(Viewer.JibanNameItem) as Transform;
			jibanTitleItem.parent = jibanBg;
			jibanTitleItem.localScale = Vector3.one;
			jibanTitleItem.localPosition = Vector3.zero;
			jibanItemController = jibanTitleItem.GetComponent<SquadJibanTextItem>();
			jibanItemController.initJibanTitle(herolist[j], activeColor);
			jibanBg.GetComponent<SquadJibanTextItem>().Bg.height = 90 + (index - 1) * 80;
			jibanTextItemList.Add(jibanBg.GetComponent<SquadJibanTextItem>());
		}
		Viewer.JibanTextTable.repositionNow = true;
	}
	//------------清除羁绊文本内容-----------
	private void clearJibanText()
	{
		int lineLength = jibanTextItemList.Count;
		for(int i = 0;i < lineLength; i++){
			GameObject.Destroy(jibanTextItemList[i].gameObject);
		}
		jibanTextItemList.Clear();
	}
	//----------根据选中位置获取阵容中的武将----------
	private Hero getHeroByIndex()
	{
		int count = lineupHeroList.Count;
		for(int i = 0; i < count ; i++){
			if(selectHeroIndex == lineupHeroList[i].getPosition()){
				return lineupHeroList[i];
			}
		}
		return null;
	}
	//获取阵容
	public List<Hero> getLineUpHeroList(){
		// Returns the live list rather than a copy, so a caller's changes affect this view.
		return lineupHeroList;
	}

	/// <summary>
	/// Returns the live lineupHeroList2, including heroes in jiban slots.
	/// </summary>
	public List<Hero> getJIBanHeroList(){
		return lineupHeroList2;
	}

	public void Destroy()
	{
		// Frees every texture that initRoleIcon loaded under this tag.
		SceneConfig.instance().ReleaseTexture("ViewOtherSquad");
	}
}
