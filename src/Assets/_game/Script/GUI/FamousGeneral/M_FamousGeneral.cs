/*
 * Model for a screen of generals with a favor (star) level. init registers handlers for server
 * replies 19-1, 19-2 and 19-5 and sends 19-1, whose reply builds one horizontally laid picture per
 * general. Centering a picture (OnCenterCallback) picks the current general and, through
 * setGeneralInfo, setRightInfo, getGoodsList, setBottomInfo and setPlusLevelPosition, fills its
 * level, experience, ability steps, feeding goods and cost ratio. Replies 19-2 and 19-5 replace
 * the general's entry in generalLists and redraw the same panels with the star animation. The
 * fields mem, lastLevel and memlastLevel carry animation and level-up state between these calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class M_FamousGeneral : ModelBase {
	public V_FamousGeneral Viewer;
	public C_FamousGeneral Controler;
	/// <summary>
	/// Local table id of the centered general (star_id), used in the sg_star and sg_levelup
	/// queries.
	/// </summary>
	private int heroId;
	/// <summary>
	/// Server-side id of the centered general, sent as user_star_id and handed to each goods item.
	/// </summary>
	private int serverHeroId;	
	private List<C_FavorGoods> GoodsList;
	private List<C_GeneralPic> GeneralList;
	private List<C_FavorLevelPlus> FavoeLevelLists;
	private List<Transform> FavorPlusLevelT;
	/// <summary>
	/// Current star level kept as a string. setBottomInfo, setRightInfo and setPlusLevelPosition
	/// parse it, so setGeneralInfo must have set it first.
	/// </summary>
	private string favorLevel;
	private int favorNum;
	private JSONArray generalLists;
	private int goodsNum;
	/// <summary>
	/// Counts 19-1 replies; only the first one shows the view.
	/// </summary>
	private int mark;
	private int mIndex;
	private List<int> heroIds;
	private int lastIndex;
	/// <summary>
	/// Star animation mode read by setGeneralInfo: 1 snaps the star into place, 2 tweens it, 0
	/// means it has been handled.
	/// </summary>
	private int mem;
	private int starLength;
	/// <summary>
	/// Cleared while a food item is flying (foodClickMove) and set again by DZJ; passLockState
	/// reports it.
	/// </summary>
	private bool door=true;
	/// <summary>
	/// Level seen at the last setGeneralInfo call, set back to 51 when another general is centered.
	/// A level above it turns on the level-up effect.
	/// </summary>
	private int lastLevel=51;
	/// <summary>
	/// Level from before the last increase. setRightInfo lists ability steps from this index up to
	/// the new level as tips, then sets it back to 51.
	/// </summary>
	private int memlastLevel=51;

	public M_FamousGeneral(){
	}

	public void addEventListen(){
		Viewer.GeneralAchi.onClick.Add (new EventDelegate(this, "on_GeneralAchi_click",new EventData(this)));
		Viewer.GeneralList.onClick.Add (new EventDelegate(this, "on_GeneralList_click",new EventData(this)));
		Viewer.OneKeyFavor.onClick.Add (new EventDelegate(this, "on_OneKeyFavor_click",new EventData(this)));
		Viewer.GoodsScrollView.onDragFinished=DragFinished;
	}
	
	/// <summary>
	/// Handlers are added before generalInitRequest so the 19-1 reply has a listener.
	/// </summary>
	public void init(){
		generalLists=new JSONArray();
		EventCenter.instance().asyn_add(this,"Php_19_1");
		EventCenter.instance().asyn_add(this,"Php_19_1_error");
		EventCenter.instance().asyn_add(this,"Php_19_2");
		EventCenter.instance().asyn_add(this,"Php_19_2_error");
		EventCenter.instance().asyn_add(this,"Php_19_5");
		EventCenter.instance().asyn_add(this,"Php_19_5_error");
		GoodsList=new List<C_FavorGoods>();
		GeneralList=new List<C_GeneralPic>();
		FavoeLevelLists=new List<C_FavorLevelPlus>();
		FavorPlusLevelT=new List<Transform>();
		heroIds=new List<int>();
		generalInitRequest ();
	}
	
	public void Destroy(){
		EventCenter.instance().remove(this,"Php_19_1");
		EventCenter.instance().remove(this,"Php_19_1_error");
		EventCenter.instance().remove(this,"Php_19_2");
		EventCenter.instance().remove(this,"Php_19_2_error");
		EventCenter.instance().remove(this,"Php_19_5");
		EventCenter.instance().remove(this,"Php_19_5_error");
	}

	/// <summary>
	/// With fewer than 6 goods the scroll view springs back after each drag.
	/// </summary>
	void DragFinished()
	{
		if(goodsNum<6)
		{
			Viewer.GoodsScrollView.ResetPosition();
		}
	}
	
	public void generalInitRequest(){
		JSONNode postData=new JSONClass();
		postData["code"]="19-1";
		postData["data"]="";
		_root.NetProxyInc.send_to_socket_php(postData,true);
	}
	
	/// <summary>
	/// Reply to 19-1. Picture items from an earlier reply are reused and only the surplus is
	/// instantiated, each named "item" + index so OnCenterCallback can recover the index.
	/// </summary>
	public void Php_19_1(EventData e){
		if(mark==0){
		Controler.showview();
		_root.MVCManagerInc.del_unuse_control();
			mark++;
		}

		setUIInfo ();

		JSONNode infos=e.Data as JSONNode;
		JSONNode content=infos["content"];
		favorNum=content["starlevels"].AsInt;
		generalLists=content["starlist"] as JSONArray;

		// Each reply appends every sg_star id to heroIds without clearing it first.
		string querySelect = "SELECT id FROM sg_star"; 
		SQLiteQuery _Qr = new SQLiteQuery(_root.ConnDBInc.DB, querySelect);
		while (_Qr.Step()) 
		{	
			heroIds.Add(_Qr.GetOneData()["id"].AsInt);
		}
		_Qr.Release ();

		int length=generalLists.Count;
		starLength=length;
		JSONNode starListInfo;
		Transform GeneralItemInstance;
		Transform GridT = Viewer.GeneralGrid.transform;
		C_GeneralPic GeneralPic;
		int listLength = GeneralList.Count;
		for (int i = 0; i < length; i++) {
			if (i < listLength) 
			{
				starListInfo=generalLists[i];
				GeneralPic = GeneralList[i];
				GeneralPic.Modeler.setHeroPic(starListInfo);
				continue;
			}
			
			starListInfo=generalLists[i];
			GeneralItemInstance = Instantiate(Viewer.GeneralItem) as Transform;
			GeneralItemInstance.name = "item" + i;
			GeneralItemInstance.parent = GridT;
			// Pictures sit 640 units apart along x; item 3 goes to x = 1920.
			GeneralItemInstance.localPosition = GeneralItemInstance.localPosition = new Vector3(640*i, 0, 0);
			GeneralItemInstance.localScale = Vector3.one;
			GeneralPic = new C_GeneralPic ();
			GeneralList.Add (GeneralPic);
			GeneralPic.Build (GeneralItemInstance.gameObject, transform);
			GeneralPic.Modeler.setHeroPic (starListInfo);
		}

		Viewer.CenterOnChild.onCenter=OnCenterCallback;

	}

	private void setUIInfo()
	{
		JSONNode _rootJSON=_root.UserInfo;
		Viewer.FightPoint.text=(string)_rootJSON["strength"];
		Viewer.Endurance.text=(string)_rootJSON["endurance"]+"/"+(string)_rootJSON["endurancedata"][2];
		Viewer.Silver.text=(string)_rootJSON["copper"];
		Viewer.Coin.text=(string)_rootJSON["gold"];
	}
	
	public void Php_19_1_error(EventData e){
	}

	/// <summary>
	/// Runs when the scroll view centers a picture. The name after "item" is its index: "item7"
	/// gives 7.
	/// </summary>
	private void OnCenterCallback(GameObject gameObj)
	{
		mIndex = int.Parse(gameObj.name.Substring(4));
		if (mIndex == starLength - 1) 
		{
			Viewer.HintT.active=false;
		}
		else{
			Viewer.HintT.active=true;
		}
		JSONNode starListInfo=generalLists[mIndex];
		heroId=starListInfo["star_id"].AsInt;
		serverHeroId=starListInfo["id"].AsInt;

		// A new general resets mem to 1 and lastLevel to 51, so the first level shown for it
		// triggers no level-up effect. A mem of 2 left by a 19-2 or 19-5 reply survives only while
		// the same general stays centered.
		if (mIndex != lastIndex) 
		{
			mem=1;
			lastLevel=51;
		}
		lastIndex = mIndex;
		if (mem == 2) 
			mem=2;
		else
			mem=1;

		int cc = generalLists.Count;
		// Slots 0, 1 and 2 show the neighbours at mIndex-1, mIndex and mIndex+1. A negative index
		// or one above the count gets NoneObj.
		for (int i = 0; i < 3; i++) {
		
			if (mIndex - 1 + i < 0)
			{
				Viewer.DragOn[i].Target=Viewer.NoneObj;
			}
			else if(cc<mIndex- 1 + i)
			{
				Viewer.DragOn[i].Target=Viewer.NoneObj;
			}
			else
			{
				JSONNode heroInfo;
				int j=1;
				// When the index equals the count, j becomes 2 and the slot takes mIndex-2+i. With
				// 5 generals centered on index 4, slot 2 shows index 4 again.
				if(mIndex - 1 + i != cc)
				{
					j=1;
				}
				else
				{
					j=2;
				}
				heroInfo=_root.getData("sg_hero",(string)generalLists[mIndex - j + i]["star_id"]);
				int star=heroInfo["stars"].AsInt;
				if(4 < star)
				{
					Viewer.SeniorHeroBg[i].gameObject.SetActive(true);
					Viewer.LowHeroBg[i].spriteName=string.Empty;
				}
				else
				{
					Viewer.SeniorHeroBg[i].gameObject.SetActive(false);
					Viewer.LowHeroBg[i].spriteName=_root.getHeroIconBgSpriteByStars(star);
				}
				Viewer.DragOn[i].Target=GeneralList[mIndex - j + i].Viewer.HeroPic.transform;
			}
		}

		// StartCoroutine runs setGeneralInfo up to its first yield at once, so favorLevel is
		// already updated before setBottomInfo and setPlusLevelPosition read it.
		StartCoroutine (setGeneralInfo (starListInfo));
		getGoodsList ();
		setBottomInfo (heroId);
		setPlusLevelPosition ();
	}

	/// <summary>
	/// Replaces the entry whose server id matches info["id"]; without a match the list is left
	/// unchanged.
	/// </summary>
	private void refreshGeneralLists(JSONNode info)
	{
		int length=generalLists.Count;
		int serverId;
		int newServerId=info["id"].AsInt;
		for(int i=0;i<length;i++)
		{
			serverId=generalLists[i]["id"].AsInt;
			if(newServerId==serverId)
			{
				generalLists[i]=info;
				break;
			}
		}
	}

	/// <summary>
	/// Reply to 19-2. The level is also stored in _root.HeroFeedArray under the centered heroId.
	/// mem = 2 makes setGeneralInfo tween the star.
	/// </summary>
	public void Php_19_2(EventData e){
		JSONNode infos=e.Data as JSONNode;
		JSONNode content=infos["content"];
		refreshHeroFeedData(content["starlist"][0]["starlevel"].Value);
		favorNum=content["starlevels"].AsInt;
		_root.BagDataInc.analyseArrayDatas(content["itemlist"] as JSONArray, false);
		mem = 2;
		_root.heroService.refreshHeroList(content["herolist"] as JSONArray);

		JSONNode tempInfo=content["starlist"][0];
		refreshGeneralLists(tempInfo);
		StartCoroutine (setGeneralInfo (tempInfo));
		getGoodsList ();
		setBottomInfo (tempInfo["star_id"].AsInt);
	}

	public void Php_19_2_error(EventData e){
	}
	/// <summary>
	/// Reply to the one-key favor request (19-5). It works like Php_19_2 but rebuilds the hero list
	/// with initHeroList and leaves HeroFeedArray alone.
	/// </summary>
	public void Php_19_5(EventData e){
		JSONNode infos=e.Data as JSONNode;
		JSONNode content=infos["content"];
		favorNum=content["starlevels"].AsInt;
		_root.BagDataInc.analyseArrayDatas(content["itemlist"] as JSONArray, false);
		_root.heroService.initHeroList(content["herolist"] as JSONArray);
		mem = 2;
		JSONNode tempInfo=content["starlist"][0];
		refreshGeneralLists(tempInfo);
		StartCoroutine (setGeneralInfo (tempInfo));
		getGoodsList ();
		setBottomInfo (tempInfo["star_id"].AsInt);
	}
	
	public void Php_19_5_error(EventData e){
	}

	public void setBottomInfo(int heroIdt)
	{
		JSONNode heroInfo;
		string querySelect="SELECT * FROM sg_hero WHERE id ="+heroIdt; 
		SQLiteQuery _Qr = new SQLiteQuery (_root.ConnDBInc.DB, querySelect);
		while (_Qr.Step()) {
			heroInfo = _Qr.GetOneData ();
			string name = (string)heroInfo["name"];
			Viewer.GeneralName.text=name;
		}
		_Qr.Release ();

		// The ratio column is "lv" + (level + 1); a stored 250 is shown as "2.5%".
		querySelect="SELECT * FROM sg_star_ratio WHERE id = (SELECT levelup_id FROM sg_star WHERE id="+heroIdt+")"; 
		_Qr = new SQLiteQuery (_root.ConnDBInc.DB, querySelect);
		while (_Qr.Step()) 
		{
			heroInfo = _Qr.GetOneData();
			int costRatio=(heroInfo["lv"+(int.Parse(favorLevel)+1).ToString()].AsInt);
			Viewer.LevelupPercent.text=costRatio*1.0f/100+"%";
		}
		_Qr.Release ();
	}

	/// <summary>
	/// Sets level and experience for heroData. Bar value = starexp / sg_levelup column "lv" +
	/// (level + 1); starexp 30 against "120" gives 0.25.
	/// </summary>
	IEnumerator setGeneralInfo(JSONNode heroData)
	{
			favorLevel=heroData["starlevel"];
			// A rise in level turns on the effect and keeps the old level in memlastLevel for
			// setRightInfo's tips.
			if(int.Parse(favorLevel)>lastLevel)
			{
				Viewer.LevelPlusEffect.active=true;
				memlastLevel=lastLevel;
			}
			lastLevel=int.Parse(favorLevel);
			Viewer.GeneralStarNum.text=favorLevel;
			setRightInfo();
			string levelPlus=(int.Parse(favorLevel)+1).ToString();
			string level=string.Empty;
			string querySelect="SELECT * FROM sg_levelup WHERE id = (SELECT levelup_id FROM sg_star WHERE id="+heroId+")"; 
			SQLiteQuery _Qr = new SQLiteQuery (_root.ConnDBInc.DB, querySelect);
			while (_Qr.Step()) 
			{
				JSONNode info=_Qr.GetOneData();
				level=info["lv"+levelPlus];
			}
			_Qr.Release ();
			Viewer.ExpPercent.text=(string)heroData["starexp"]+"/"+level;
			Viewer.Slider.value=heroData["starexp"].AsInt*1f/int.Parse(level);

			// Mode 1 snaps the star to its target. Mode 2 tweens it for 0.5 s, resets the tween,
			// and after 1.5 s more hides the level-up effect, which only this branch hides.
			if(mem==1){
				Viewer.EffectStar.transform.localPosition=Viewer.MoveTarget.localPosition;
				mem=0;
			}else if(mem==2){
				Viewer.EffectStar.from=Viewer.EffectStar.transform.localPosition;
				Viewer.EffectStar.to=Viewer.MoveTarget.localPosition;
				Viewer.EffectStar.enabled=true;
				yield return new WaitForSeconds(0.5f);
				Viewer.EffectStar.ResetToBeginning();
				Viewer.EffectStar.transform.localPosition=Viewer.MoveTarget.localPosition;
				Viewer.EffectStar.from=Viewer.MoveTarget.localPosition;
				Viewer.EffectStar.enabled=false;
				mem=0;
			yield return new WaitForSeconds(1.5f);
			Viewer.LevelPlusEffect.active=false;
			}
	}

	/// <summary>
	/// One item per comma-separated entry of sg_star.abilitystep. Item i is grayed when i is at or
	/// above the current level.
	/// </summary>
	public void setRightInfo()
	{
		JSONNode info;
		string querySelect="SELECT * FROM sg_star WHERE id ="+heroId; 
		SQLiteQuery _Qr = new SQLiteQuery (_root.ConnDBInc.DB, querySelect);
		string[] l=null;
		while (_Qr.Step()) 
		{
			info = _Qr.GetOneData();
			string y=info["abilitystep"];
			 l=y.Split(","[0]);
		}
		_Qr.Release ();
		int length=l.Length;
		int i;
		string data;
		Transform PlusInstance;
		Transform GridT = Viewer.LevelPlusGrid.transform;
		C_FavorLevelPlus FavorPlusLevel;
		int listLength=FavoeLevelLists.Count;
		string tips=string.Empty;
		for (i = 0; i < length; i++) {
			if(i < listLength)
			{
				data=l[i];
				FavorPlusLevel=FavoeLevelLists[i];
				FavorPlusLevel.Modeler.setInfo(data,i);
				FavorPlusLevel.Modeler.setColorful();
				if(i>=int.Parse(favorLevel))
				{
					FavorPlusLevel.Modeler.setGray();
				}
				// Reused items between memlastLevel and the level add their type and value to the
				// tips. After a rise from 2 to 3, only item 2 qualifies.
				if(i>=memlastLevel && i<int.Parse(favorLevel))
				{
					if(tips==string.Empty)
					{
						tips=tips+FavorPlusLevel.Modeler.Viewer.Type.text+
							FavorPlusLevel.Modeler.Viewer.Value.text;
					}
					else
					{
						tips=tips+"\n"+FavorPlusLevel.Modeler.Viewer.Type.text+
							FavorPlusLevel.Modeler.Viewer.Value.text;
					}
				}
				continue;
			}

			// Newly created items are only grayed and never add to the tips.
			data=l[i];
			PlusInstance = Instantiate(Viewer.PlusItem) as Transform;
			PlusInstance.name = "item" + i;
			PlusInstance.parent = GridT;
			PlusInstance.localPosition=Vector3.zero;
			PlusInstance.localScale = Vector3.one;
			FavorPlusLevelT.Add(PlusInstance);
			FavorPlusLevel = new C_FavorLevelPlus();
			FavoeLevelLists.Add(FavorPlusLevel);
			FavorPlusLevel.Build(PlusInstance.gameObject,transform);
			FavorPlusLevel.Modeler.setInfo(data,i);
			if(i>=int.Parse(favorLevel))
			{
				FavorPlusLevel.Modeler.setGray();
			}
		}
		if(tips!=string.Empty)
		{
			SceneConfig.instance().show_systemTips(tips);
			memlastLevel=51;
		}
		Viewer.LevelPlusGrid.Reposition ();
	}

	/// <summary>
	/// Shows the bag goods of type 9 and reuses earlier items; items past the current count are
	/// hidden, not destroyed.
	/// </summary>
	public void getGoodsList()
	{
		List<Goods> goods=_root.BagDataInc.getGoodsByType(9);

		int length=goods.Count;
		goodsNum=length;
		int i=0;
		int k = 0;
		Transform favorGoodsItemInstance;
		Transform GridT = Viewer.GoodsGrid.transform;
		C_FavorGoods FavorGoods;
		int listLength=GoodsList.Count;
		for (i = 0; i < length; i++) {
			
			if(i < listLength)
			{
				FavorGoods=GoodsList[i];
				FavorGoods.Modeler.setGoodsInfo(goods[i],serverHeroId);
				
			}
			else
			{
				Goods data=goods[i];
				favorGoodsItemInstance = Instantiate(Viewer.GoodsItem) as Transform;
				favorGoodsItemInstance.name = "item" + i;
				favorGoodsItemInstance.parent = GridT;
				favorGoodsItemInstance.localPosition=Vector3.zero;
				favorGoodsItemInstance.localScale = Vector3.one;
				FavorGoods = new C_FavorGoods();
				GoodsList.Add(FavorGoods);
				FavorGoods.Build(favorGoodsItemInstance.gameObject,transform);
				FavorGoods.Modeler.setGoodsInfo(data,serverHeroId);
			}
			FavorGoods.setViewActive(true);
			
		}
		k = length;
		for (; k < listLength; k++) {
			FavorGoods=GoodsList[k];
			FavorGoods.setViewActive(false);
		}
		Viewer.GoodsGrid.repositionNow = true;
	}

	public void on_GeneralAchi_click(EventData e){
		C_GeneralAchi _C_GeneralAchi = new C_GeneralAchi();
		_root.MVCManagerInc.add_control("C_GeneralAchi",_C_GeneralAchi);
		_C_GeneralAchi.Modeler.passFavorNum(favorNum);
	}

	public void on_GeneralList_click(EventData e){
		C_GeneralList _C_GeneralList = new C_GeneralList();
		_root.MVCManagerInc.add_control("C_GeneralList",_C_GeneralList);
		_C_GeneralList.Modeler.passHeroInfo(favorNum,generalLists);
	}

	/// <summary>
	/// Asks the server to apply one-key favor to the centered general; Php_19_5 handles the reply.
	/// </summary>
	public void on_OneKeyFavor_click(EventData e){
		JSONNode postData=new JSONClass();
		postData["code"]="19-5";
		postData["data"]=new JSONClass();
		postData["data"]["user_star_id"].AsInt=serverHeroId;
		_root.NetProxyInc.send_to_socket_php(postData,true);
	}

	/// <summary>
	/// Centers the picture whose star_id matches. Without a match it falls back to index 0.
	/// </summary>
	public void setSelectedHeroShow(int _heroId)
	{
		int mm=0;
		for (int i = 0; i < generalLists.Count; i++) {
			JSONNode info=generalLists[i];
			int id= info["star_id"].AsInt;
			if(id==_heroId)
			{
				mm=i;
				break;
			}
		}
		Viewer.CenterOnChild.CenterOn (GeneralList[mm].Viewer.transform);
	}

	/// <summary>
	/// Scrolls the ability list to the item at the current level, so the level must be below the
	/// number of ability items. Level 0 uses a fixed y of -26.
	/// </summary>
	public void setPlusLevelPosition()
	{
		Transform T=FavorPlusLevelT[int.Parse(favorLevel)];
		if(int.Parse(favorLevel)==0)
		{
			Viewer.LevelPlusScrollView.transform.localPosition=new Vector3(0,-26,0);
		}
		else
		{
			Viewer.LevelPlusScrollView.transform.localPosition=new Vector3(0,-T.localPosition.y-68,0);
		}
	}

	public bool passLockState()
	{
		return door;
	}

	/// <summary>
	/// Locks input and flies the food sprite from the clicked screen position to the centered hero
	/// picture. Both ends are screen-space offsets from the sprite's own screen position. DZJ later
	/// unlocks.
	/// </summary>
	public void foodClickMove(Vector3 _from,string _foodName,int  color)
	{
		door=false;
		Viewer.Tp.transform.active=false;
		Viewer.FlyKuang.spriteName=ColorBgUtil.getBgColor1ByIndex(color);
		Camera camera = GameObject.Find("Camera").GetComponent<Camera>();
		Vector3 from = camera.WorldToScreenPoint(Viewer.Tp.transform.position);
		Vector3 tempT=camera.WorldToScreenPoint (GeneralList [mIndex].Modeler.Viewer.HeroPic.transform.position);
		float a=_from.x-from.x;
		float b=_from.y-from.y;
		float c=_from.z-from.z;
		Vector3 _from_=new Vector3(a,b,c);
		float a1=tempT.x-from.x;
		float b1=tempT.y-from.y;
		float c1=tempT.z-from.z;
		Vector3 _to_=new Vector3 (a1,b1,c1);
		(Viewer.Tp.transform.GetComponent ("UISprite") as UISprite).spriteName=_foodName;
		Viewer.Tp.transform.localPosition=_from_;
		Viewer.Tp.from=_from_;
		Viewer.Tp.to=_to_;
		Viewer.Tp.enabled=true;
		Viewer.Tp.transform.active=true;
		StartCoroutine (DZJ ());
	}

	/// <summary>
	/// After 1.3 s of flight the effect appears. 0.6 s later the sprite and tween return to zero
	/// and door is set again.
	/// </summary>
	IEnumerator DZJ()
	{
		yield return new WaitForSeconds (1.3f);
		Viewer.Effect.active=true;
		yield return new WaitForSeconds (0.6f);
		Viewer.Tp.transform.active=false;
		Viewer.Tp.ResetToBeginning ();
		Viewer.Tp.transform.localPosition=Vector3.zero;
		Viewer.Tp.from=Vector3.zero;
		Viewer.Tp.to=Vector3.zero;
		Viewer.Tp.transform.active=false;
		Viewer.Tp.enabled=false;
		Viewer.Effect.active=false;
		door=true;
	}

	/// <summary>
	/// Updates the starlevel of the HeroFeedArray entry with the current heroId, or appends a new
	/// entry; the array is created if null.
	/// </summary>
	private void refreshHeroFeedData(string starlevel)
	{
		if (_root.HeroFeedArray == null) {
						_root.HeroFeedArray = new JSONArray ();
		}
						for (int i = 0; i < _root.HeroFeedArray.Count; i++) {
								if (_root.HeroFeedArray [i] ["star_id"].AsInt == heroId) {
										_root.HeroFeedArray [i] ["starlevel"].Value = starlevel;
										return;
								}
						}
						JSONNode hero = new JSONClass ();
						hero ["star_id"] = heroId.ToString ();
						hero ["starlevel"] = starlevel;
						_root.HeroFeedArray.Add (hero);
	}
}
