/*
 * Drives a screen with a hero tab and a soul tab, each a grid of item controllers pooled in
 * generalList and soulList. A rebuild reuses existing items by index, builds new ones for extra
 * entries, hides the surplus and then starts a coroutine that moves the items into place. init
 * must run once after Viewer is set, because it wires the buttons and registers the Php_18_6 and
 * Php_13_2 handlers that Destroy removes. Requests go out through NetProxyInc, and the replies
 * update bag, hero and user data on _root and then redraw the affected view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;


public class M_Generals : ModelBase
{
	public V_Generals Viewer;
	public C_Generals Controller;
	private ArrayList copyList;
	private List<Hero> Herolist;
	private List<C_GeneralsItem> generalList;
	private List<C_GeneralsSoulItem> soulList;
	
	private JSONArray AllHeroArray;
	private HeroServiceDao heroService;
	private int currentTab;
	private int lastTab;
	private string[] btnLabel;
	
	/// <summary>
	/// These are the counts the coroutines loop over. generalNum is the hero count from the last
	/// hero rebuild. generalSoulNum ends up as the number of soul items shown, not the number of
	/// soul types.
	/// </summary>
	private int generalNum;
	private int generalSoulNum;
	public M_Generals()
	{		
	}
	
	/// <summary>
	/// The lists must exist before initGeneralsList runs, because it reads generalList. The hero
	/// tab is drawn first.
	/// </summary>
	public void init()
	{
		btnLabel = new string[]{_root.getLanguageByCode(10187), _root.getLanguageByCode(10188)};
		heroService = _root.heroService;
		
		copyList = new ArrayList();
		Herolist = new List<Hero>();
		soulList = new List<C_GeneralsSoulItem>();
		generalList = new List<C_GeneralsItem>();
		
		addEventListener();
		
		initGeneralsList();

	}
	
	/// <summary>
	/// Rebuilds only the hero list. Tab highlighting and which grid is visible stay as they were.
	/// </summary>
	public void Show()
	{
		initGeneralsList();
	}
	
	//播放动画前先销毁物体
	public IEnumerator subInit()
	{
		// Waits for the end of the frame, then destroys every pooled item and starts with empty
		// lists. The next rebuild therefore instantiates all items afresh instead of reusing them.
		yield return new WaitForEndOfFrame();
		for(int i=0;i<generalList.Count;i++)
		{
			generalList[i].Destroy();
			generalList[i] = null;
		}
		
		generalList = new List<C_GeneralsItem>();
		
		for(int j=0;j<soulList.Count;j++)
		{
			soulList[j].Destroy();
			soulList[j] = null;
		}
		
		soulList = new List<C_GeneralsSoulItem>();
		
	}
	
	/// <summary>
	/// The event names registered here match the handler method names below, and each EventDelegate
	/// names a method on this object.
	/// </summary>
	public void addEventListener()
	{
		EventCenter.instance().asyn_add(this,"Php_18_6");
		EventCenter.instance().asyn_add(this,"Php_13_2");
		
		//界面
		Viewer.GeneralsBtn.onClick.Add(new EventDelegate(this, "on_GeneralsBtn_click",new EventData(this,null)));
		Viewer.GeneralsSoulBtn.onClick.Add(new EventDelegate(this, "on_GeneralsSoulBtn_click",new EventData(this,null)));
		Viewer.EnLargeTeamBtn.onClick.Add(new EventDelegate(this, "on_Expand_Click",new EventData(this,null)));
		Viewer.SellBtn.onClick.Add(new EventDelegate(this, "on_SellBtn_click",new EventData(this,null)));
		

	}
	

	
	/// <summary>
	/// Sends request "18-1" with empty data. No handler for its reply is registered in this class.
	/// </summary>
	public void get_generals_list()
	{
		JSONNode jb = new JSONClass();
		jb["code"] = "18-1";
		jb["data"] =  "";
		_root.NetProxyInc.send_to_socket_php(jb);
	}
	
	//单个将魂列表
	public void Php_18_6(EventData _v)
	{
		// Only code 0 is acted on, and any other code leaves the screen as it is. On success the
		// bag and hero data are refreshed first, so the reward window and the soul rebuild below
		// read the new data.
		int code = ((JSONNode)(_v.Data))["code"].AsInt;
		if(code == 0)
		{
			JSONNode content = ((JSONNode)(_v.Data))["content"];
			_root.BagDataInc.analyseArrayDatas(content["itemlist"] as JSONArray);
			_root.heroService.refreshHeroList(content["rewards"]["herolist"] as JSONArray);
			
			JSONNode rewardJson = content["rewards"];
			RewardData rData = new RewardData();
			rData.init(_root, rewardJson);
			// The reward popup is placed under the NGUI root with zero offset and unit scale,
			// registered with the MVC manager as "C_RewardWindow" and then given the parsed
			// rewards.
			Transform rdp = GameObject.Instantiate(Viewer.CombineReward) as Transform;
			rdp.parent = SceneConfig.instance().NGUIRoot;
			rdp.localPosition = Vector3.zero;
			rdp.localScale = Vector3.one;
			C_RewardWindow crw = new C_RewardWindow();
			_root.MVCManagerInc.add_control("C_RewardWindow",crw);
			crw.Build(rdp.gameObject,transform);
			crw.Modeler.setInfo(rData);
			
			// Redraws the soul items so the grid matches the bag data refreshed above.
			initGeneralsSoul();
		}
	}
	
	//扩充武将背包
	public void Php_13_2(EventData _v)
	{
		// On code 0, the purse and UserInfo's bagsize and bagbuy are replaced from the reply
		// before the capacity label is redrawn from bagsize heroes.
		int code = ((JSONNode)(_v.Data))["code"].AsInt;
		if(code == 0)
		{
			JSONNode json = (_v.Data as JSONNode)["content"];
			
			_root.RefreshPurse(json["purse"]);
			_root.UserInfo["bagsize"] = json["userinfo"]["bagsize"];
			_root.UserInfo["bagbuy"] = json["userinfo"]["bagbuy"];
			
			refreshHeroBagCapacity();
			
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10061));
		}
	}
	
	public void on_GeneralsBtn_click(EventData e)
	{
		// The tab state is set first, then the list is rebuilt, which also shows the expand and
		// sell buttons again.
		switchTab(0);
		initGeneralsList();
	}
	
	public void on_GeneralsSoulBtn_click()
	{
		switchTab(1);
		initGeneralsSoul();
	}
	
	/// <summary>
	/// The quoted amount is (bagbuy at HeroBagBtnType[0] + 1) * 25; with a bagbuy entry of 2 the
	/// text quotes 75. Confirming calls onExtendConfirm.
	/// </summary>
	public void on_Expand_Click()
	{
		Transform t = GameObject.Instantiate(Viewer.TipsPanel) as Transform;
		t.parent = SceneConfig.instance().NGUIRoot;
		t.localScale = new Vector3(1,1,1);
		t.localPosition = new Vector3(0,0,0);
		TipPanel _tipPanel = t.GetComponent<TipPanel>();
		_tipPanel.confirm = onExtendConfirm;
		
		_tipPanel.init(_root.getLanguageByCode(10059),
			string.Format("{0}{1}{2}",_root.getLanguageByCode(10189),((_root.UserInfo["bagbuy"][BagParam.HeroBagBtnType[0]].AsInt + 1) * 25),_root.getLanguageByCode(10015)));
	}

	private void onExtendConfirm()
	{
		// Sends "13-2" with index "0", and the reply arrives in Php_13_2.
		JSONNode jb = new JSONClass();
		jb["code"] = "13-2";
		jb["data"] = new JSONClass();
		jb["data"]["index"] = 0.ToString();
		_root.NetProxyInc.send_to_socket_php(jb);
	}
	
	public void on_SellBtn_click(EventData e)
	{
		// bagType is set before the sell control is created, so it is already 15 while that
		// control builds.
		BagParam.bagType = 15;
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["GeneralsSell"]);

	}
	
	
	//切换视图
	public void switchTab(int tabId)
	{
		// The tab at tabId gets one sprite and every other tab gets the other. tabId 0 shows the
		// hero grid, and any other value shows the soul grid.
		for(int i =0;i<Viewer.TabBtn.Length;i++)
		{
			if(i==tabId)
			{
				Viewer.TabBtn[i].bgSprite.spriteName = "bt_006";
				Viewer.TabBtn[i].button.normalSprite = "bt_006";
			}
			else
			{
				Viewer.TabBtn[i].bgSprite.spriteName = "bt_007";
				Viewer.TabBtn[i].button.normalSprite = "bt_007";
			}
		}
		if(tabId == 0)
		{
			Viewer.Grid.gameObject.SetActive(true);
			Viewer.SoulGrid.gameObject.SetActive(false);
		}
		else
		{
			Viewer.Grid.gameObject.SetActive(false);
			Viewer.SoulGrid.gameObject.SetActive(true);
		}
	}
	
	/*
	 * 将领列表
	 * */
	private void initGeneralsList()
	{
		Viewer.EnLargeTeamBtn.gameObject.SetActive(true);
		Viewer.SellBtn.gameObject.SetActive(true);
		Viewer.CarrySign.SetActive(true);
		
		// generalNum keeps the hero count for the animation. Sorting reorders the same list
		// without changing its size.
		Herolist = heroService.getAllHeros();
		int herolength = generalNum = Herolist.Count;
		Herolist = heroListSort(Herolist);
		
		Transform _hero;
		Transform _parent = Viewer.Grid.transform;
		int _itemLength = generalList.Count;
		C_GeneralsItem _newItem;
		
		// Pooled items are reused by index. With 5 pooled items and 7 heroes, items 0 to 4 get new
		// data and items 5 and 6 are built. With 3 heroes, items 0 to 2 are reused and the loop
		// below hides 3 and 4.
		for(int i = 0;i < herolength;i ++)
		{	
			if(i < _itemLength)
			{
				_newItem = generalList[i];
				_newItem.Modeler.initData(Herolist[i]);
			}
			else
			{
				_hero = GameObject.Instantiate(Viewer.GeneralsItem) as Transform;
				_hero.parent = _parent;
				_hero.localPosition = Vector3.zero;
				_hero.localScale = Vector3.one;
				_hero.gameObject.name = i.ToString();
				
				// Build runs the model's init before initData fills it with the hero.
				_newItem = new C_GeneralsItem();
				_newItem.Build(_hero.gameObject,transform);
				_newItem.Modeler.initData(Herolist[i]);
				generalList.Add(_newItem);
			}
			
			_newItem.setViewActive(true);
			
		}
		for(int j = herolength;j < _itemLength;j++){
			_newItem = generalList[j];
			_newItem.setViewActive(false);
		}
		
		// repositionNow asks the grid to lay itself out again, and the grid root is moved to x
		// -640. generalPalyAnimation later moves each item to local x 640.
		Viewer.Grid.repositionNow = true;
		Viewer.Grid.transform.localPosition = new Vector3(-640,-130,0);
		
		StartCoroutine(generalPalyAnimation());
		
		// The capacity label counts Herolist, so it must come after the reload above.
		refreshHeroBagCapacity();
		//--重设Scroll的位置
		Viewer.Scroll.ResetPosition();
		
	}
	
	/// <summary>
	/// Waits for three frame ends before reading each item's current y, which it keeps. The first 8
	/// items tween x to 640 over 0.3s, with item i delayed by 0.08*i, so item 3 starts after 0.24s.
	/// Later items jump straight there. The curve starts with slope 2 and ends flat, so the
	/// movement slows toward the end.
	/// </summary>
	private IEnumerator generalPalyAnimation()
	{
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		for(int i =0;i<generalNum;i++)
		{
			if (i < 8)
			{
				TweenPosition ps = TweenPosition.Begin(generalList[i].Viewer.gameObject,0.3f,new Vector3(640,generalList[i].Viewer.transform.localPosition.y,0));
				ps.delay = 0.08f*i;
				ps.animationCurve = new AnimationCurve(new Keyframe(0,0,2,2),new Keyframe(1,1,0,0));
			}
			else
			{
				generalList[i].Viewer.transform.localPosition = new Vector3(640,generalList[i].Viewer.transform.localPosition.y,0);
			}
		}
	}
	
	/// <summary>
	/// Works like the hero animation, but over 0.15s and for generalSoulNum items.
	/// </summary>
	private IEnumerator soulPalyAnimation()
	{
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		for(int i =0;i<generalSoulNum;i++)
		{
			
			if (i < 8)
			{
				TweenPosition ps1 = TweenPosition.Begin(soulList[i].Viewer.gameObject,0.15f,new Vector3(640,soulList[i].Viewer.transform.localPosition.y,0));
				ps1.delay = 0.08f*i;
				ps1.animationCurve = new AnimationCurve(new Keyframe(0,0,2,2),new Keyframe(1,1,0,0));
			}
			else
			{
				soulList[i].Viewer.transform.localPosition = new Vector3(640,soulList[i].Viewer.transform.localPosition.y,0);
			}
			
		}
	}
	
	/// <summary>
	/// Shows count/max: 12 heroes with bagsize heroes of 50 gives "12/50". The count comes from
	/// Herolist as last loaded, not from a fresh query.
	/// </summary>
	private void refreshHeroBagCapacity()
	{
		JSONNode uObj = _root.UserInfo;
		int maxSize = uObj["bagsize"]["heroes"].AsInt;
		Viewer.GeneralsNum.text = string.Format("{0}{1}{2}",Herolist.Count,"/",maxSize);
	}

	
	//根据id获取道具数据
	public JSONNode getHeroItemInfo(JSONArray _data,int _heroId)
	{
		// Returns the first entry whose hero_id equals _heroId. When none matches, it returns the
		// first entry of the array instead.
		JSONNode _userItem = _data[0];   //返回对象
		int _len = _data.Count;
		for(int i = 0;i < _len;i++){
			if(_heroId == _data[i]["hero_id"].AsInt){
				_userItem = _data[i];
				break;
			}
		}
		return _userItem;
	}
	
	//将列表排序  在阵上 等级 星级 品质
	public List<Hero> heroListSort(List<Hero> herolist)
	{
		// Sorts in place and returns the same list. For each i, any later j that should come
		// before it is swapped into place i. Heroes with position >= 0 come first, by ascending
		// position. The rest are grouped by getType()/10 ascending (23 and 27 both give 2), then
		// ordered by strength level, stars and quality, each descending.
		List<Hero> heroListCopy = new List<Hero>();
		Hero tempHero =new Hero();
		int hlength = herolist.Count;
		bool raiseHeadNum = false;
		for (int i = 0; i < hlength; i++)
		{
			for (int j = i + 1; j < hlength; j++)
			{
				raiseHeadNum = false;
				// When only i has a position it stays ahead. When only j has one, j is swapped
				// forward.
				if((0<=herolist[i].getPosition())||(0<=herolist[j].getPosition())){
					if(0<=herolist[i].getPosition() && 0<=herolist[j].getPosition()){
						if (herolist[i].getPosition() > herolist[j].getPosition())
					       raiseHeadNum = true;
					}
					else if(0<=herolist[j].getPosition()){
						raiseHeadNum = true;
					}  
				}
				else if (herolist[i].getType()/10 > herolist[j].getType()/10)
					raiseHeadNum = true;
				else if(herolist[i].getType()/10 == herolist[j].getType()/10){
					if (herolist[i].getStrengthlevel() < herolist[j].getStrengthlevel())
						raiseHeadNum = true;
					else if (herolist[i].getStrengthlevel() == herolist[j].getStrengthlevel())
					{
						if (herolist[i].getStars() < herolist[j].getStars())
							raiseHeadNum = true;
						else if (herolist[i].getStars() == herolist[j].getStars())
						{
							if (herolist[i].getQuality() < herolist[j].getQuality())
							raiseHeadNum = true;
						}
					}
				}
				
				if(raiseHeadNum)
				{
					tempHero = herolist[j];
		        	herolist[j] = herolist[i];
		         	herolist[i] = tempHero;
				}
		    }
		}
		return herolist;
	}
	
	//将魂排序
	public List<Goods> heroHunListSort(List<Goods> hunlist)
	{
        // Uses the same in-place swap scheme: more stars first, then a larger count.
        Goods tempHero =new Goods();
		int hlength = hunlist.Count;
		bool raiseHeadNum = false;
		for (int i = 0; i < hlength; i++)
		{
			for (int j = i + 1; j < hlength; j++)
			{
				raiseHeadNum = false;
				
				if (hunlist[i].getStars() < hunlist[j].getStars())
					raiseHeadNum = true;
				else if (hunlist[i].getStars() == hunlist[j].getStars()){
					if (hunlist[i].getCount() < hunlist[j].getCount()){
						raiseHeadNum = true;
					}
				}
				
				if(raiseHeadNum)
				{
					tempHero = hunlist[j];
		        	hunlist[j] = hunlist[i];
		         	hunlist[i] = tempHero;
				}
		    }
		}
		return hunlist;
		
	}
	
	/*
	 * 将魂列表
	 * */
	public void initGeneralsSoul()
	{
		
		// The buttons are hidden before the null check, so a null bag result leaves them hidden
		// and the soul grid unchanged.
		Viewer.EnLargeTeamBtn.gameObject.SetActive(false);
		Viewer.SellBtn.gameObject.SetActive(false);
		Viewer.CarrySign.SetActive(false);
		
		List<Goods> _hunList = _root.BagDataInc.getGoodsByType(7);
		if (_hunList == null) return;
		
		_hunList = heroHunListSort(_hunList);
		
		// solStart is the pool size before this rebuild, and initSoulItem reuses indices below it.
		// solIndex counts the items placed, so each new item is appended exactly at
		// soulList.Count.
		int solStart = soulList.Count;
		int solIndex = 0;
		generalSoulNum = _hunList.Count;
		
		C_GeneralsSoulItem _hun;
		
		Transform t = Viewer.SoulGrid.transform;
		for(int i=0;i<generalSoulNum;i++)
		{
			// The first pass adds one full item for each complete set of getCombineneeds(). With
			// count 25 and needs 10, it adds two items of 10, and the second pass adds one item of
			// 5, so all full items come before any partial one. needs must be nonzero, because
			// integer division by zero throws.
			int number = _hunList[i].getCount()/_hunList[i].getCombineneeds();
			if (0 < number)
			{
				for(int j=0;j<number;j++){
					initSoulItem(_hunList[i], _hunList[i].getCombineneeds(), solIndex, solStart);
					solIndex ++;
				}
				
			}
		}
		
		for(int i=0;i<generalSoulNum;i++)
		{
			int number = _hunList[i].getCount()%_hunList[i].getCombineneeds();
			if (0 < number)
			{
				initSoulItem(_hunList[i], number, solIndex, solStart);
				solIndex ++;
			}
		}
		// From here on generalSoulNum is the number of items shown, which soulPalyAnimation loops
		// over.
		generalSoulNum = solIndex;
		
		// Pooled items this rebuild did not use are hidden, not destroyed.
		for(int i=solIndex;i<solStart;i++){
			_hun = soulList[i];
			_hun.Viewer.gameObject.SetActive(false);
		}
		
		Viewer.SoulGrid.repositionNow = true;
		Viewer.SoulGrid.transform.localPosition = new Vector3(-640,-130,0);
		
		
		//--重设Scroll的位置
		Viewer.Scroll.ResetPosition();
		
		StartCoroutine(soulPalyAnimation());
		
	}
	
	
	
	/// <summary>
	/// When _index is below itemL, the pool size at the start of the rebuild, the pooled item is
	/// reactivated. Otherwise a new item is instantiated, its controller built and the item
	/// appended. Either way the item then shows good with _num.
	/// </summary>
	private void initSoulItem(Goods good,int _num,int _index,int itemL){
		
		Transform _hun;
		C_GeneralsSoulItem _newItem;
		if(_index < itemL)
		{
			_newItem = soulList[_index];
			_newItem.Viewer.gameObject.SetActive(true);
		}
		else
		{
			_hun =  GameObject.Instantiate(Viewer.SoulItem) as Transform;
			_hun.parent = Viewer.SoulGrid.transform;
			_hun.localPosition = Vector3.zero;
			_hun.localScale = Vector3.one;
			
			_hun.gameObject.name = _index.ToString();
			
			_newItem = new C_GeneralsSoulItem();
			_newItem.Build(_hun.gameObject,transform);
			soulList.Add(_newItem);
		}
		
		_newItem.Modeler.initData(good, _num);
		
	}
	
	/*
	 * 将魂合成
	 * */
	public void onHeroCombineClick(string _goodId)
	{
		// Sends "18-6" for the given user item id, and the reply is handled in Php_18_6.
		JSONNode jb = new JSONClass();
		jb["code"] = "18-6";
		jb["data"] = new JSONClass();
		jb["data"]["user_item_id"] = _goodId;
		_root.NetProxyInc.send_to_socket_php(jb);
	}
	
	//--关闭
	public void HeroInfoClose()
	{
		// Removes the control registered as "C_HeroInfo" from the MVC manager.
		_root.MVCManagerInc.del_control("C_HeroInfo");
	}
	
	public void Destroy()
	{
		// Unregisters the two server handlers added in addEventListener; pooled items are not
		// destroyed here.
		EventCenter.instance().remove(this,"Php_18_6");
		EventCenter.instance().remove(this,"Php_13_2");
	}
	

}
