/*
 * Drives a two-mode panel for heroes and bag goods: mode 0 refines several selected entries at
 * once and mode 1 reborns a single selected entry. init builds the candidate lists from the hero
 * service and the bag, then wires the buttons. The player fills slots through an external chooser
 * or through auto-fill, and those slots hold indices into one list. The Refine and Reborn buttons
 * send "25-1" or "25-2" requests through the network proxy. The matching Php_25_1/Php_25_2
 * handlers refresh the shared hero, bag and purse data, move or remove entries in dataList, and
 * open a reward window after a one-second effect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

/**加强炼化界面**/
public class M_Refine : ModelBase
{
	public V_Refine Viewer;
	
	//Controller
	public C_Refine Controler;
	
	/// <summary>
	/// Holds the default text of each category button, captured in addEventListener, so addBtnState
	/// can restore it once a selection is cleared. It has room for four entries, one per category.
	/// </summary>
	string[] autoBtnLabels = new string[4];
	//未炼化/已炼化两个list:卡牌/装备饰品/圣器/时装
	ArrayList[ , ] dataList;
	
	/// <summary>
	/// Chooses the mode and is the first index into dataList: 0 is the refine mode and 1 is the
	/// reborn mode.
	/// </summary>
	int currentTab;
	
	/// <summary>
	/// Holds indices into dataList[currentTab, selectCurrentTab][0]. The removal loops walk it from
	/// the end, so when the indices are ascending, an earlier RemoveAt does not shift the positions
	/// still to be removed.
	/// </summary>
	List<int> selectIndexList;
	
	/// <summary>
	/// Chooses the category and is the second index into dataList: 0 holds a List&lt;Hero&gt;, and
	/// 1 to 3 hold List&lt;Goods&gt;.
	/// </summary>
	int selectCurrentTab;
	
	/// <summary>
	/// Text shown on the active category button while a selection exists.
	/// </summary>
	string changeLabels;
	
	/// <summary>
	/// Paging cursor for on_TypeAddBtns_click; it is reset to 0 whenever the selection is cleared
	/// or the category changes.
	/// </summary>
	int changeStartIndex;
	
	/// <summary>
	/// Filled by a response handler and read by setReward one second later, then cleared.
	/// </summary>
	RewardData reward;
	
	string rewardWindowTitle;
	
	/// <summary>
	/// Ids kept while the five-star confirmation dialog is open, so on_ConfirmRefineBtn_click can
	/// send them without rebuilding them.
	/// </summary>
	SimpleJSON.JSONArray refineHeroIds;
	
	/// <summary>
	/// Numeric type of the last reborn request; it tells refreshRebornDataList whether to read the
	/// new id from herolist (0) or from itemlist.
	/// </summary>
	int m_type;
	
	public M_Refine()
	{
	}
	
	public void init()
	{
		// A 2×4 grid with one row per mode and one column per category. Each ArrayList gets
		// exactly one typed list in initData, which is why every reader casts element [0].
		dataList = new ArrayList[,]{
			{new ArrayList(), new ArrayList(), new ArrayList(), new ArrayList()},
	  		{new ArrayList(), new ArrayList(), new ArrayList(), new ArrayList()}
		};
		
		selectIndexList = new List<int>();
		
		changeLabels = _root.getLanguageByCode(10441);
		
		changeStartIndex = 0;		
		currentTab = 0;
		selectCurrentTab = 0;
		
		setUserInfo();
		initData();	
		addEventListener();
		
		// Must run after addEventListener, because addBtnState reads autoBtnLabels, which
		// addEventListener fills.
		clearSelectData();
	}
	
	void addEventListener()
	{
		// Each delegate carries its index i in EventData, and the handlers cast it back from
		// e.Data. ExplainCloseBtns must be at least as long as TabBtns.
		for(int i = 0; i < Viewer.TabBtns.Length; i++)
		{
			Viewer.TabBtns[i].onClick.Add(new EventDelegate(this, "on_TabBtn_click", new EventData(this, null, i)));
			Viewer.ExplainCloseBtns[i].onClick.Add(new EventDelegate(this, "on_ExplainCloseBtns_click", new EventData(this, null, i)));
		}
		
		for(int i = 0; i < Viewer.IconBtns.Length; i++)
		{
			Viewer.IconBtns[i].onClick.Add(new EventDelegate(this, "on_IconBtns_click", new EventData(this, null, i)));
		}
		
		for(int i = 0; i < Viewer.TypeAddBtns.Length; i++)
		{
			autoBtnLabels[i] = Viewer.TypeLabels[i].text;
			Viewer.TypeAddBtns[i].onClick.Add(new EventDelegate(this, "on_TypeAddBtns_click", new EventData(this, null, i)));
		}
		
		Viewer.IntroBtn.onClick.Add(new EventDelegate(this, "on_IntroBtn_click", new EventData(this, null)));
		Viewer.MysticShopBtn.onClick.Add(new EventDelegate(this, "on_MysticShopBtn_click", new EventData(this, null)));
		
		Viewer.RefineBtn.onClick.Add(new EventDelegate(this, "on_RefineBtn_click", new EventData(this, null)));
		
		Viewer.RebornBtn.onClick.Add(new EventDelegate(this, "on_RebornBtn_click", new EventData(this, null)));
		
		// The reborn slot reuses the same chooser handler as the refine slots.
		Viewer.RebornAddBtn.onClick.Add(new EventDelegate(this, "on_IconBtns_click", new EventData(this, null)));
		
		Viewer.ConfirmRefineBtn.onClick.Add(new EventDelegate(this, "on_ConfirmRefineBtn_click", new EventData(this, null)));
		
		Viewer.CancelRefineBtn.onClick.Add(new EventDelegate(this, "on_CancelRefineBtn_click", new EventData(this, null)));
		
		// The close button shares the cancel handler, so both simply hide the confirmation dialog.
		Viewer.CloseRefineBtn.onClick.Add(new EventDelegate(this, "on_CancelRefineBtn_click", new EventData(this, null)));
		
		// Server replies are routed by name to the methods Php_25_1 and Php_25_2; Destroy must
		// remove the same two names.
		EventCenter.instance().asyn_add(this, "Php_25_1");
		EventCenter.instance().asyn_add(this, "Php_25_2");
	}
	
	public void Destroy()
	{
		EventCenter.instance().remove(this, "Php_25_1");
		EventCenter.instance().remove(this, "Php_25_2");
	}
	
	/// <summary>
	/// Adds the activity controller, tells its model to switch through returnActivity("6"), and
	/// then broadcasts checkNextNode.
	/// </summary>
	public void on_MysticShopBtn_click(EventData e)
	{
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["WonderfulActivity"]);
		(_root.MVCManagerInc.get_model("C_WonderfulActivity") as M_WonderfulActivity).returnActivity("6");
		
		EventCenter.instance().asyn_send(this, "checkNextNode", null);	
	}

	void setUserInfo()
	{	
		// Copies the purse values into the labels; the response handlers call this again after
		// RefreshPurse.
		JSONNode purse = _root.UserInfo;

		Viewer.Copper.text = purse["copper"];		
		Viewer.Gold.text = purse["gold"];		
		Viewer.Power.text = purse["strength"];
	}

	/// <summary>
	/// With nothing selected it shows a tip and returns. For heroes, if any selected hero has five
	/// or more stars, the ids are parked and the confirmation dialog opens instead of sending a
	/// request.
	/// </summary>
	public void on_RefineBtn_click(EventData e)
	{				
		if (selectIndexList.Count == 0)
		{			
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10442));
			
			return;
		}
		

		SimpleJSON.JSONArray ids = new SimpleJSON.JSONArray();

		int datalength = selectIndexList.Count, index;
		
		string type = string.Empty;
		
		if(selectCurrentTab == 0)
		{
			type = "0";
			
			bool isFiveStar = false;
			
			List<Hero> datas = dataList[currentTab, selectCurrentTab][0] as List<Hero>;
		
			for (int i = 0; i < datalength; i++)
			{
				index = selectIndexList[i];
						
				ids[i] = datas[index].getBackId();
				
				if(datas[index].getStars() >= 5)
				{
					isFiveStar = true;
				}
			}
			
			if(isFiveStar)
			{
				refineHeroIds = ids;
				
				Viewer.FiveStarHeroTipObj.SetActive(true);
				
				return ;
			}
		}
		else
		{
			List<Goods> datas = dataList[currentTab, selectCurrentTab][0] as List<Goods>;
			
			for (int i = 0; i < datalength; i++)
			{
				index = selectIndexList[i];
				
				// The type is overwritten for each item, so the type of the last selected item is
				// the one sent.
				type = datas[index].getType() + string.Empty;
						
				ids[i] = datas[index].getBackId();
			}
		}

		sendToServer(type, ids);
	}
	
	/// <summary>
	/// Builds {"code":"25-1","data":{"type":type,"ids":ids}} and sends it through the socket proxy.
	/// </summary>
	void sendToServer(string type, SimpleJSON.JSONArray ids)
	{
		SimpleJSON.JSONNode jn = new SimpleJSON.JSONClass();
		
		jn["code"] = "25-1";		
		jn["data"] = new SimpleJSON.JSONClass();
		
		jn["data"]["type"] = type;			
		jn["data"]["ids"] = ids;
		
		_root.NetProxyInc.send_to_socket_php(jn, true);
	}
	
	/// <summary>
	/// Sends the hero ids parked by on_RefineBtn_click with type "0", then hides the dialog.
	/// </summary>
	public void on_ConfirmRefineBtn_click(EventData e)
	{
		sendToServer("0", refineHeroIds);
		
		Viewer.FiveStarHeroTipObj.SetActive(false);
	}
	
	public void on_CancelRefineBtn_click(EventData e)
	{
		Viewer.FiveStarHeroTipObj.SetActive(false);
	}
	
	public void Php_25_1(EventData e)
	{
		// The reward is stored before showEffect, because setReward reads it one second later.
		SimpleJSON.JSONNode jn = (e.Data as SimpleJSON.JSONNode)["content"];
		
		SimpleJSON.JSONNode rewards = jn["rewards"];			
		reward = new RewardData();
		reward.init(_root, rewards);
		
		rewardWindowTitle = _root.getLanguageByCode(10443);
		
		showEffect();
		
		//update herolist
		SimpleJSON.JSONArray herolist = jn["herolist"] as SimpleJSON.JSONArray;
		
		//update itemlist
		SimpleJSON.JSONArray itemlist = jn["itemlist"] as SimpleJSON.JSONArray;

		if (herolist != null)
		{
			// The shared hero and bag data are refreshed before refreshRefineDataList edits the
			// local lists.
			_root.heroService.refreshHeroList(herolist);
		}
			
		if (itemlist != null)
		{
			_root.BagDataInc.analyseArrayDatas(itemlist, false);
		}
		
		refreshRefineDataList();
		
		_root.RefreshPurse(jn["purse"]);
		setUserInfo();
	}
		
	void showEffect()
	{
		Viewer.EffectObj.SetActive(true);
		
		// Invoke calls setReward by name after 1 second, so the effect stays visible that long.
		Invoke("setReward", 1.0f);
	}	
	
	void setReward()
	{
		Viewer.EffectObj.SetActive(false);
		
		// Creates the reward window under the NGUI root with a zero local position and unit scale,
		// registers its controller, then fills in the title and the stored reward.
		Transform rewardMC = Instantiate(Viewer.RewardMC) as Transform;
		
		rewardMC.parent = _root.NGUIRoot;
		rewardMC.localPosition = Vector3.zero;
		rewardMC.localScale = Vector3.one;
		
		C_RewardWindow rewardWindow = new C_RewardWindow();
		
		_root.MVCManagerInc.add_control("C_RewardWindow", rewardWindow);
					
		rewardWindow.Build(rewardMC.gameObject, this.transform);
		
		rewardWindow.Modeler.setTitle(rewardWindowTitle);
		
		rewardWindow.Modeler.setInfo(reward);
		
		reward = null;
	}

	/// <summary>
	/// Removes each refined entry from the current list and also from the other mode's list of the
	/// same category. An entry can appear in both lists; for example, a hero with forward level 0
	/// and strength level 2 is in both hero lists. The loop runs backwards: with selection [1,3],
	/// index 3 is removed before index 1.
	/// </summary>
	void refreshRefineDataList()
	{
		int length = selectIndexList.Count;
		int index;
		
		if(selectCurrentTab == 0)
		{
			List<Hero> datas = dataList[currentTab, selectCurrentTab][0] as List<Hero>;
			
			for(int i = length - 1; i >= 0; i--)
			{
				index = selectIndexList[i];
				
				(dataList[1 - currentTab, selectCurrentTab][0] as List<Hero>).Remove(datas[index]);
				
				datas.RemoveAt(index);
			}					
		}
		else
		{
			List<Goods> datas = dataList[currentTab, selectCurrentTab][0] as List<Goods>;
			
			for(int i = length - 1; i >= 0; i--)
			{
				index = selectIndexList[i];
				
				(dataList[1 - currentTab, selectCurrentTab][0] as List<Goods>).Remove(datas[index]);
				
				datas.RemoveAt(index);
			}
		}
		
		clearSelectData();
	}
	
	void refreshRebornDataList(SimpleJSON.JSONNode rewards)
	{		
		string id = null;
		SimpleJSON.JSONArray tempSjArr;
		
		// Takes the id of the first "insert" action from itemlist for goods, or from herolist when
		// m_type is 0. That id is the new object to place in the other mode's list.
		if(rewards["itemlist"] != null && m_type != 0)
		{
			tempSjArr = rewards["itemlist"] as SimpleJSON.JSONArray;			
			
			foreach (SimpleJSON.JSONNode jn in tempSjArr)
			{
				if (jn["action"].Value == "insert")
				{
					id = jn["id"].Value;
					break;
				}					
			}
		}
		
		if(rewards["herolist"] != null && m_type == 0)
		{
			tempSjArr = rewards["herolist"] as SimpleJSON.JSONArray;			
			
			foreach (SimpleJSON.JSONNode jn in tempSjArr)
			{
				if (jn["action"].Value == "insert")
				{
					id = jn["id"].Value;
					break;
				}					
			}
		}
		
		int length = selectIndexList.Count;
		int index;
		
		if(selectCurrentTab == 0)
		{
			// Each selected hero leaves the current list, and the hero loaded by the new id is
			// added to the same category in the other mode.
			List<Hero> datas = dataList[currentTab, selectCurrentTab][0] as List<Hero>;			
			for(int i = length - 1; i >= 0; i--)
			{
				index = selectIndexList[i];
				
				datas.RemoveAt(index);
				
				Hero hero = _root.heroService.loadDataByBackId(id);
				
				(dataList[1 - currentTab, selectCurrentTab][0] as List<Hero>).Add(hero);
			}					
		}
		else
		{
			List<Goods> datas = dataList[currentTab, selectCurrentTab][0] as List<Goods>;
			
			for(int i = length - 1; i >= 0; i--)
			{
				index = selectIndexList[i];
				
				// For goods of type 1 the old entry is also removed from the other mode's list
				// before the new one is added.
				if(m_type == 1)
				{
					(dataList[1 - currentTab, selectCurrentTab][0] as List<Goods>).Remove(datas[index]);
				}
				
				datas.RemoveAt(index);
				
				Goods good = _root.BagDataInc.getGoodsById(int.Parse(id));
				
				(dataList[1 - currentTab, selectCurrentTab][0] as List<Goods>).Add(good);
			}
		}
		
		clearSelectData();
	}

	/// <summary>
	/// Only the first selected index is sent. m_type is set here so the response handler can choose
	/// which list holds the new id.
	/// </summary>
	public void on_RebornBtn_click(EventData e)
	{		
		if (selectIndexList.Count == 0)
		{			
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10442));
			
			return;
		}
		
		string type, id;

		int index = selectIndexList[0];
		
		if(selectCurrentTab == 0)
		{
			type = "0";
			List<Hero> datas = dataList[currentTab, selectCurrentTab][0] as List<Hero>;
			
			id = datas[index].getBackId();
		}
		else
		{
			List<Goods> datas = dataList[currentTab, selectCurrentTab][0] as List<Goods>;
			
			type = datas[index].getType() + string.Empty;
			
			id = datas[index].getBackId();
		}
		
		// type is "0" for heroes or the item's type number, so int.Parse receives a numeric
		// string.
		m_type = int.Parse(type);
		
		SimpleJSON.JSONNode jn = new SimpleJSON.JSONClass();
		jn["code"] = "25-2";
		
		jn["data"] = new SimpleJSON.JSONClass();
		
		jn["data"]["type"] = type;
		
		jn["data"]["id"] = id;
		
		_root.NetProxyInc.send_to_socket_php(jn, true);
	}
	
	/// <summary>
	/// Unlike Php_25_1, the hero and bag data are refreshed before the local lists are updated,
	/// because refreshRebornDataList looks up the new hero or goods by id in those services.
	/// </summary>
	public void Php_25_2(EventData e)
	{
		SimpleJSON.JSONNode jn = (e.Data as SimpleJSON.JSONNode)["content"];
		
		SimpleJSON.JSONNode rewards = jn["rewards"];			
		reward = new RewardData();
		reward.init(_root, rewards);
		
		rewardWindowTitle = _root.getLanguageByCode(10444);
		
		//update herolist
		SimpleJSON.JSONArray herolist = jn["herolist"] as SimpleJSON.JSONArray;
		
		//update itemlist
		SimpleJSON.JSONArray itemlist = jn["itemlist"] as SimpleJSON.JSONArray;

		if (herolist != null)
		{
			_root.heroService.refreshHeroList(herolist);
		}
		
		if (itemlist != null)
		{
			_root.BagDataInc.analyseArrayDatas(itemlist, false);
		}
		
		showEffect();
		
		refreshRebornDataList(rewards);
		
		_root.RefreshPurse(jn["purse"]);
		setUserInfo();
	}

	public void on_IntroBtn_click(EventData e)
	{
		// Each mode has its own explanation panel, indexed by currentTab.
		Viewer.ExplainObjs[currentTab].SetActive(true);
	}	

	public void on_ExplainCloseBtns_click(EventData e)
	{
		Viewer.ExplainObjs[currentTab].SetActive(false);
	}
	
	/// <summary>
	/// Resets the cursor and the selection. Mode 0 hides all five slot icons, while mode 1 resets
	/// the single reborn slot and its cost to "0".
	/// </summary>
	void clearSelectData()
	{
		changeStartIndex = 0;
		
		selectIndexList.Clear();

		if(currentTab == 0)
		{
			int iconLenth = Viewer.IconObjs.Length;
			for(int i = 0; i < iconLenth; i++)
			{
				Viewer.IconObjs[i].SetActive(false);
				Viewer.IconAddObjs[i].SetActive(true);
			}
		}
		else
		{
			Viewer.RebornCost.text = "0";
			Viewer.RebornAddObj.SetActive(true);
			Viewer.RebornIconObj.SetActive(false);
		}
		
		addBtnState();
	}
	
	/// <summary>
	/// Only the active category's button label changes.
	/// </summary>
	void addBtnState()
	{
		if(selectIndexList.Count == 0)
		{
			Viewer.TypeLabels[selectCurrentTab].text = autoBtnLabels[selectCurrentTab];
		}
		else
		{
			Viewer.TypeLabels[selectCurrentTab].text = changeLabels;
		}
	}

	/// <summary>
	/// Fills up to five slots from the cursor, and pressing again moves to the next page. With 7
	/// entries, the first press selects 0–4 (cursor 5), the second selects 5 and 6 and empties
	/// slots 2–4 (cursor 10, wrapped to 0), and the third selects 0–4 again. An empty list shows a
	/// tip and restores the old category and cursor, leaving the earlier selection untouched.
	/// </summary>
	public void on_TypeAddBtns_click(EventData e)
	{
		int tab = (int)e.Data;

		int length, iconLength;		
		int oldTab = selectCurrentTab;
		int oldStartIndex = changeStartIndex;

		if(tab != selectCurrentTab)
		{
			changeStartIndex = 0;
			selectCurrentTab = tab;
		}

		if(selectCurrentTab == 0)
		{
			List<Hero> datas = dataList[currentTab, selectCurrentTab][0] as List<Hero>;	
			
			length = datas.Count;
			
			if(length == 0)
			{
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10445));
				
				selectCurrentTab = oldTab;
				
				changeStartIndex = oldStartIndex;
				
				return;
			}
			
			selectIndexList.Clear();
			
			for(int i = 0; i < 5; i++)
			{
				if(changeStartIndex < length)
				{
					setHeroIcon(datas[changeStartIndex], i);
					
					selectIndexList.Add(changeStartIndex);
				}
				else
				{
					Viewer.IconObjs[i].SetActive(false);
					Viewer.IconAddObjs[i].SetActive(true);
				}

				changeStartIndex ++;
			}
			
			if(changeStartIndex >= length)
			{
				changeStartIndex = 0;
			}
		}
		else
		{
			List<Goods> datas = dataList[currentTab, selectCurrentTab][0] as List<Goods>;
			
			length = datas.Count;
			
			if(length == 0)
			{
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10445));
				
				selectCurrentTab = oldTab;
				
				changeStartIndex = oldStartIndex;
				
				return;
			}
			
			selectIndexList.Clear();
			
			for(int i = 0; i < 5; i++)
			{
				if(changeStartIndex < length)
				{
					setGoodIcon(datas[changeStartIndex], i);
					
					selectIndexList.Add(changeStartIndex);
				}
				else
				{
					Viewer.IconObjs[i].SetActive(false);
					Viewer.IconAddObjs[i].SetActive(true);
				}

				changeStartIndex ++;
			}
			
			if(changeStartIndex >= length)
			{
				changeStartIndex = 0;
			}
		}
		
		// The previous category's label is restored before the new one is marked; when both are
		// the same button, the new label wins.
		Viewer.TypeLabels[oldTab].text = autoBtnLabels[oldTab];
		Viewer.TypeLabels[selectCurrentTab].text = changeLabels;
	}
	
	void setHeroIcon(Hero hero, int i)
	{
		// The color value picks both the background sprite and the name prefix.
		int color = hero.getColor();
		
		Viewer.IconSprites[i].atlas = Viewer.HeroAtlas;
		
		Viewer.IconBgSprites[i].spriteName = ColorBgUtil.getBgColor1ByIndex(color);
								
		Viewer.IconSprites[i].spriteName = hero.getHeroIcon();
		
		Viewer.IconLabels[i].text = ColorBgUtil.getNameColorBgIndex(color) + hero.getName();
		
		Viewer.IconObjs[i].SetActive(true);
		Viewer.IconAddObjs[i].SetActive(false);
	}
	
	void setGoodIcon(Goods good, int i)
	{
		int color = good.getColor();
		
		// Category 2 draws from the goods atlas; categories 1 and 3 use the equipment atlas.
		if(selectCurrentTab == 2)
		{
			Viewer.IconSprites[i].atlas = Viewer.GoodAtlas;
		}
		else
		{			
			Viewer.IconSprites[i].atlas = Viewer.EquipAtlas;
		}
		
		Viewer.IconSprites[i].spriteName = good.getSmallIcon();
		Viewer.IconBgSprites[i].spriteName = ColorBgUtil.getBgColor1ByIndex(color);
		
		Viewer.IconLabels[i].text = ColorBgUtil.getNameColorBgIndex(color) + good.getName();
		
		Viewer.IconObjs[i].SetActive(true);
		Viewer.IconAddObjs[i].SetActive(false);
	}		
	
	/// <summary>
	/// Switches the category and drops the current selection together with its slot display.
	/// </summary>
	public void confirmSelectTab(int tab)
	{
		selectCurrentTab = tab;
		
		clearSelectData();
	}
	
	public void confirmSelect(List<int> selectList)
	{
		// Keeps a reference to the caller's list rather than a copy.
		selectIndexList = selectList;
		
		addBtnState();
		
		int length = selectIndexList.Count;
		int index, color, star;
		
		//refine type
		if(currentTab == 0)
		{
			if(selectCurrentTab == 0)
			{				
				List<Hero> datas = dataList[currentTab, selectCurrentTab][0] as List<Hero>;
				
				for(int i = 0; i < length; i++)
				{
					index = selectIndexList[i];
						
					setHeroIcon(datas[index], i);
				}
			}
			else
			{
				List<Goods> datas = dataList[currentTab, selectCurrentTab][0] as List<Goods>;
				
				for(int i = 0; i < length; i++)
				{
					index = selectIndexList[i];
						
					setGoodIcon(datas[index], i);
				}
			}
			
			// Shows the add marker on every slot past the selected count; this assumes no more
			// indices are selected than there are slots.
			for(int i = length; i < Viewer.IconObjs.Length; i++)
			{
				Viewer.IconObjs[i].SetActive(false);
				Viewer.IconAddObjs[i].SetActive(true);
			}
		}
		else
		{
			//reborn type
			if(length == 1)
			{
				index = selectIndexList[0];
				
				if(selectCurrentTab == 0)
				{
					List<Hero> datas = dataList[currentTab, selectCurrentTab][0] as List<Hero>;
					
					Hero hero = datas[index];
					
					star = hero.getStars();
					color = hero.getColor();
					
					Viewer.RebornIcon.atlas = Viewer.HeroAtlas;
					
					Viewer.RebornIconBg.spriteName = ColorBgUtil.getBgColor1ByIndex(color);
											
					Viewer.RebornIcon.spriteName = hero.getHeroIcon();
					
					Viewer.RebornName.text = ColorBgUtil.getNameColorBgIndex(color) + hero.getName();
					
					float level = hero.getForwardlevel();
					// Cost = (forward level + 1) × 10 × (stars − 3); for example, level 2 with 5
					// stars gives 3 × 10 × 2 = 60.
					Viewer.RebornCost.text =  ((level + 1) * 10 * (star - 3)).ToString();
				}
				else
				{
					List<Goods> datas = dataList[currentTab, selectCurrentTab][0] as List<Goods>;
					
					Goods good = datas[index];
					
					star = good.getStars();
					color = good.getColor();
					
					if(selectCurrentTab == 2)
					{
						Viewer.RebornIcon.atlas = Viewer.GoodAtlas;
					}
					else
					{
						Viewer.RebornIcon.atlas = Viewer.EquipAtlas;
					}
					
					Viewer.RebornIcon.spriteName = good.getSmallIcon();
					
					Viewer.RebornIconBg.spriteName = ColorBgUtil.getBgColor1ByIndex(color);
					
					Viewer.RebornName.text = ColorBgUtil.getNameColorBgIndex(color) + good.getName();
					
					int type = good.getType();
					
					// Types 1 and 14 cost a fixed 50. Type 11 costs star × 5 × (star − 3), so 5
					// stars gives 50 and 4 stars gives 20. Any other type leaves the previous cost
					// text.
					if(type == 1)
					{
						Viewer.RebornCost.text =  "50";
					}
					else if(type == 14)
					{
						Viewer.RebornCost.text =  "50";
					}
					else if(type == 11)
					{
						Viewer.RebornCost.text =  (star * 5 * (star - 3)).ToString();
					}
				}
				
				Viewer.RebornAddObj.SetActive(false);
				Viewer.RebornIconObj.SetActive(true);
			}
			else
			{
				Viewer.RebornAddObj.SetActive(true);
				Viewer.RebornIconObj.SetActive(false);
			}
		}
	}	
	
	public void on_IconBtns_click(EventData e)
	{
		// Opens the chooser controller and hands it the whole grid, the current mode, the category
		// and the live selection list.
		C_RefineChoose refineChoose = new C_RefineChoose();
		
		_root.MVCManagerInc.add_control("C_RefineChoose", refineChoose);
		
		refineChoose.Modeler.setInfo(dataList, currentTab, selectCurrentTab, selectIndexList);
	}

	public void on_TabBtn_click(EventData e)
	{
		int tab = (int)e.Data;
		
		// Clicking the tab that is already active does nothing.
		if(tab != currentTab)
		{
			setTab(tab);
			
			clearSelectData();
		}
	}
	
	void setTab(int selectTab)
	{
		// Swaps the sprite and label color between the old and new tab buttons, so the highlighted
		// look moves to the new tab. The old values are saved first because they are overwritten
		// before being applied.
		Color color = Viewer.TabLabels[currentTab].color;
		string sp = Viewer.TabSprites[currentTab].spriteName;
		
		Viewer.TabObjs[currentTab].SetActive(false);
		
		Viewer.TabSprites[currentTab].spriteName = Viewer.TabSprites[selectTab].spriteName;
		Viewer.TabLabels[currentTab].color = Viewer.TabLabels[selectTab].color;
		
		currentTab = selectTab;
		
		Viewer.TabSprites[currentTab].spriteName = sp;
		Viewer.TabLabels[currentTab].color = color;
		
		Viewer.TabObjs[currentTab].SetActive(true);
	}

	void initData()
	{
		List<Hero> heroDatasOne = new List<Hero>();
		List<Hero> heroDatasTwo = new List<Hero>();
		
		List<Goods> equipDatasOne = new List<Goods>();
		List<Goods> equipDatasTwo = new List<Goods>();
		
		List<Goods> treasureDatasOne = new List<Goods>();
		List<Goods> treasureDatasTwo = new List<Goods>();
		
		List<Goods> fashionDatasOne = new List<Goods>();
		List<Goods> fashionDatasTwo = new List<Goods>();
		
		/**初始化武将，装备，圣器，时装列表***/		
		BagData bagData = _root.BagDataInc;		
		
		//装备
		List<Goods> tempGoodList = bagData.getEquip();
		int length = tempGoodList.Count;
		for(int i = 0; i < length; i++)
		{
			Goods good = tempGoodList[i];
			
			// Only goods not held by a hero qualify. 3- and 4-star equipment goes to the refine
			// list, and 5-star equipment with a strength level above 0 goes to the reborn list.
			if(good.getHeroId() == 0)
			{
				int star = good.getStars();
				
				if(star == 3 || star == 4)
				{
					equipDatasOne.Add(good);
				}
				else if(star == 5 && good.getStrengthlevel() > 0)
				{
					equipDatasTwo.Add(good);
				}
			}
		}
		
		dataList[0, 1].Add(equipDatasOne);
		dataList[1, 1].Add(equipDatasTwo);
		
		//卡牌
		List<Hero> heros = _root.heroService.getAllHeros();
		
		length = heros.Count;
		for(int i = 0; i < length; i++)
		{
			// A hero qualifies only when its position is below 0, it has at least 4 stars, its
			// lockon is 0 and its type is below 17. Forward level 0 puts it in the refine list and
			// strength level 2 or more in the reborn list, so one hero can land in both.
			if(heros[i].getPosition() < 0 && heros[i].getStars() >= 4
				&& heros[i].getLockon() == 0 && heros[i].getType() < 17 )
			{
				if(heros[i].getForwardlevel() == 0)
				{
					heroDatasOne.Add(heros[i]);
				}

				if(heros[i].getStrengthlevel() >= 2)
				{
					heroDatasTwo.Add(heros[i]);
				}
			}
		}
		
		dataList[0, 0].Add(heroDatasOne);
		dataList[1, 0].Add(heroDatasTwo);
		
		//圣器
		tempGoodList = bagData.getTreasure(-1);
		length = tempGoodList.Count;
		for(int i = 0; i < length; i++)
		{
			Goods good = tempGoodList[i];
		
			if(good.getHeroId() == 0)
			{			
				int star = good.getStars();
				int quality = good.getQuality();
						
				// The refine list takes 5-star items of quality 16. The reborn list takes items
				// with at least 4 stars, strength level 2 or more and quality 11 or more.
				if (star == 5 && quality == 16)
				{
					treasureDatasOne.Add(good);
				}
							
				if (star >= 4 && good.getStrengthlevel() >= 2 && quality >= 11)			
				{
					treasureDatasTwo.Add(good);
				}
			}
		}
				
		dataList[0, 2].Add(treasureDatasOne );
		dataList[1, 2].Add(treasureDatasTwo );
		
		//时装
		tempGoodList = bagData.getFashion();
		length = tempGoodList.Count;
		for(int i = 0; i < length; i++)
		{
			Goods good = tempGoodList[i];
			
			if(good.getHeroId() == 0)
			{
				// Every unheld fashion item can be refined; those with a strength level above 0
				// can also be reborn.
				fashionDatasOne.Add(good);
				
				if(good.getStrengthlevel() > 0)
				{
					fashionDatasTwo.Add(good);
				}
				
			}
		}
		
		dataList[0 ,3].Add(fashionDatasOne);
		dataList[1, 3].Add(fashionDatasTwo);
		
		
		//sorting
		GoodSort goodSort = new GoodSort();
		HeroSort heroSort = new HeroSort();
		
		// Sorts all eight lists in ascending order, goods in columns 1 to 3 and heroes in column
		// 0.
		for(int i = 0; i < 2; i ++)
		{			
			for(int j = 1; j < 4; j++)
			{				
				(dataList[i, j][0] as List<Goods>).Sort(goodSort);				
			}
			
			(dataList[i, 0][0] as List<Hero>).Sort(heroSort);		
		}
		
	}
	
	/// <summary>
	/// Orders goods by ascending quality, then by ascending strength level. Equal pairs return 0,
	/// so List.Sort may leave them in any order.
	/// </summary>
	public class GoodSort : IComparer<Goods>
	{
		public GoodSort()
		{
		}
	
		//asc（quality）asc（strengthlevel）	
		public int Compare(Goods good1, Goods good2)
		{
			if(good1.getQuality() > good2.getQuality())
			{
				return 1;
			}
			else if(good1.getQuality() < good2.getQuality())
			{
				return -1;
			}
			else
			{
				if(good1.getStrengthlevel() > good2.getStrengthlevel())
				{
					return 1;
				}
				else if(good1.getStrengthlevel() < good2.getStrengthlevel())
				{
					return -1;
				}
				else
				{
					return 0;
				}
			}
		}
	}
	
	/// <summary>
	/// The same ordering as GoodSort, applied to heroes: quality first, then strength level, both
	/// ascending.
	/// </summary>
	public class HeroSort : IComparer<Hero>
	{
		public HeroSort()
		{
		}
	
		//asc（quality） asc（strengthlevel）	
		public int Compare(Hero hero1, Hero hero2)
		{
			if(hero1.getQuality() > hero2.getQuality())
			{
				return 1;
			}
			else if(hero1.getQuality() < hero2.getQuality())
			{
				return -1;
			}
			else
			{
				if(hero1.getStrengthlevel() > hero2.getStrengthlevel())
				{
					return 1;
				}
				else if(hero1.getStrengthlevel() < hero2.getStrengthlevel())
				{
					return -1;
				}
				else
				{
					return 0;
				}
			}
		}
	}
}
