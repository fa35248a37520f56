/*
 * Drives a stage-selection screen with normal, elite and activity tabs. init subscribes to four
 * server replies and a user-info refresh, reads VIP purchase data from the local database, then
 * requests the lists. The 17-1 reply stores the three lists, adds names, images and unlock text
 * from local tables, and builds the selected tab. Each tab build destroys the controls in copyList
 * and creates one control per list entry, in list order. Server deltas later merge fields into the
 * stored lists and the matching controls. Destroy drops the subscriptions and releases textures.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Holoville.HOTween;
using SimpleJSON;

/// <summary>
/// M_Duplicate.cs
/// 关卡场景
/// </summary>

public class M_Duplicate : ModelBase
{
    public V_Duplicate Viewer;               //视图
    public C_Duplicate Controler;            //控制器
	
	/// <summary>
	/// Server list of normal copies. setNormalCopyData extends it in place with table columns such
	/// as name, boxes and maxStars. Its order matches the normal tab's controls in copyList.
	/// </summary>
	private JSONArray normalCopyListData;
	private JSONArray eliteCopyListData;
	private JSONArray activityCopyListData;
	
	/// <summary>
	/// Elite summary from the server: remainnums drives the tip text and red dot, and buynums
	/// drives the next purchase price.
	/// </summary>
	private JSONNode elitecopy;
	
	/// <summary>
	/// Controls of the tab built last. Refresh methods find a control by the same index as its
	/// backing list entry.
	/// </summary>
	private ArrayList copyList;
	/// <summary>
	/// Index of the normal copy last opened, set by getNormalCopyData and get_point_list. It is
	/// incremented once per inserted copy, so it follows the same entry when a copy is prepended at
	/// index 0.
	/// </summary>
	private int currentCopyIndex;
	
	/// <summary>
	/// Compared against DuplicateTabType values; only init and setInitSelectTab assign it.
	/// </summary>
	private int selectTab;
	/// <summary>
	/// Tab that the 17-1 reply builds.
	/// </summary>
	private int initSelectTab;
	
	/// <summary>
	/// Pipe-separated row from sg_vip: on_AddBtn_click reads part 0 as display text, part 1 as the
	/// first cost and part 2 as the increment per purchase.
	/// </summary>
	private string elitecopyBuyData;
	/// <summary>
	/// Passed to every activity control as a raw string.
	/// </summary>
	private string activitycopyBuyData;
    
    //Use this for init
    public void init()
    {
		// Both tabs stay 1 until setInitSelectTab changes them.
		selectTab = 1;
		initSelectTab = 1;
		copyList = new ArrayList();
		
		// Each name matches a public method of this class, and Destroy removes the same five.
		EventCenter.instance().asyn_add( this , "Php_17_1" );
		EventCenter.instance().asyn_add( this , "Php_17_11" );
		EventCenter.instance().asyn_add( this , "Php_17_14" );
		EventCenter.instance().asyn_add( this , "Php_17_15" );
		EventCenter.instance().asyn_add( this , "RefreshUserInfo" );
		
		// Read synchronously, so the purchase data is set before any reply can build a tab.
		loadVIPBuyData();
		
		get_copy_list();
    }
	
	public JSONNode getNormalCopyData(int index)
	{
		// Stored so that refreshCopyData later points the copy-point view at this entry.
		currentCopyIndex = index;
		
		return normalCopyListData[currentCopyIndex];
	}
	
	public void RefreshUserInfo()
	{
		setUserInfo();
	}
	
	private void setUserInfo()
	{
		// While the normal tab is selected, no copper, gold or strength text is written.
		if(selectTab == (int)DuplicateTabType.NORMAL)
			return;
		
		JSONNode info = _root.UserInfo;
		
		Viewer.Copper.text = info["copper"];
		Viewer.Gold.text = info["gold"];
		Viewer.Power.text = info["strength"];
	}
	
	public void get_copy_list()
	{
		JSONNode json = new JSONClass();
		json["code"] = "17-1";
		json["data"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php(json, true);
	}
	
	public void Php_17_1( EventData _ED )
	{
		// Every 17-1 reply replaces all three lists and the elite summary. Both loaders read the
		// local tables before the tab is built, so the new controls get names and unlock text.
		JSONNode content = (_ED.Data as JSONNode)["content"];
		
		normalCopyListData = content["copylist"] as JSONArray;
		eliteCopyListData = content["elitecopylist"] as JSONArray;
		activityCopyListData = content["activitycopylist"] as JSONArray;
		elitecopy = content["elitecopy"];
		
		loadCopyData();
		loadElitecopyData();
		
		initTabList(initSelectTab);
		
		_root.MVCManagerInc.del_unuse_control();
	}
	
	public void get_point_list(int _index)
	{
		// Php_17_11 picks the copy by this stored index, not by anything in its reply.
		currentCopyIndex = _index;
		
		JSONNode json = new JSONClass();
		json["code"] = "17-11";
		
		json["data"] = new JSONClass();
		json["data"]["copy_id"] = normalCopyListData[_index]["copy_id"];
		
		_root.NetProxyInc.send_to_socket_php(json, true);
	}
	
	public void Php_17_11( EventData e )
	{
		JSONNode content = (e.Data as JSONNode)["content"];
		int multifightremainseconds = content["multifightremainseconds"].AsInt;
		int multifights = content["multifights"].AsInt;
		
		// The DuplicateNode set is added first, so the C_CopyPoint model exists when it is fetched
		// and filled below.
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["DuplicateNode"]);
		
		M_CopyPoint point = _root.MVCManagerInc.get_model("C_CopyPoint") as M_CopyPoint;
		point.setMulpTimeCount(multifightremainseconds,multifights);
		point.setPointInfo(content["pointlist"] as JSONArray);
		point.setCopyInfo(normalCopyListData[currentCopyIndex]);
		
		// The story check depends on list position, so prepending a copy changes which copy
		// reaches it.
		if(currentCopyIndex == 1)
		{
			point.checkCopyStory();
		}
	}
	
	public void buyEliteCopyCount()
	{
		JSONNode json = new JSONClass();
		json["code"] = "17-14";
		json["data"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php(json, true);
	}
	
	public void Php_17_14( EventData e )
	{
		SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10117));
		
		// The new elite summary replaces the stored one and updates the tip text and red-dot
		// value.
		JSONNode content = (e.Data as JSONNode)["content"];
		_root.RefreshPurse(content["purse"]);
		refreshEliteData(content["elitecopy"]);
	}
	
	public void buyActivityCopyCount(string activitycopy_id)
	{
		JSONNode json = new JSONClass();
		json["code"] = "17-15";
		json["data"] = new JSONClass();
		json["data"]["activitycopy_id"] = activitycopy_id;
		_root.NetProxyInc.send_to_socket_php(json, true);
	}
	
	public void Php_17_15( EventData e )
	{
		SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10117));
		
		JSONNode content = (e.Data as JSONNode)["content"];
		
		_root.BagDataInc.analyseArrayDatas(content["itemlist"] as JSONArray,false);
		
		_root.RefreshPurse(content["purse"]);
		
		// Updates only the matching activity controls, then recomputes the activity red-dot total.
		refreshActivityCopy(content["activitycopylist"] as JSONArray);
	}
	
	public void refreshEliteData(JSONNode elitedata)
	{
		elitecopy = elitedata;
		
		setEliteRed();
	}
	
    //Use When Destroy
    public void Destroy()
    {
		// Removes the names init added. The tab's controls are then destroyed, and textures loaded
		// under the Duplicate group, such as the elite icons, are released.
		EventCenter.instance().remove(this,"Php_17_1");
		EventCenter.instance().remove(this,"Php_17_11");
		EventCenter.instance().remove(this,"Php_17_14");
		EventCenter.instance().remove(this,"Php_17_15");
		EventCenter.instance().remove(this,"RefreshUserInfo");
		
		cleanControls();
		
		SceneConfig.instance().ReleaseTexture("Duplicate");
    }
	
	public void refreshCopyData(JSONArray mCopys)
	{
		// Each delta's fields overwrite the normal entry with the same copy_id. For update
		// actions, the control at that index is refreshed too, so copyList[j] must be the
		// normal-tab control for entry j.
		int _len = mCopys.Count;
		int _copyLen = normalCopyListData.Count;
		
		for( int i = _len - 1; i >= 0; i-- )
		{
			string act = mCopys[i]["action"];
			
			for( int j = 0; j < _copyLen; j++ )
			{
				if(mCopys[i]["copy_id"].AsInt == normalCopyListData[j]["copy_id"].AsInt)
				{
					JSONClass json_class = mCopys[i] as JSONClass;
					
					foreach(KeyValuePair<string, JSONNode> k in json_class)
					{
						string key = k.Key;
						normalCopyListData[j][key] = mCopys[i][key];
					}
					
					if(act == "update")
					{
						C_NormalCopy mControl = copyList[j] as C_NormalCopy;
						mControl.Modeler.setInfo(normalCopyListData[j],j);
					}
				}
			}
			
			// An inserted copy is not listed yet. The query returns that copy plus any copy whose
			// prev_copy_id is it, so setNormalCopyData prepends the follower, and the tab is
			// rebuilt.
			if(act == "insert")
			{
				currentCopyIndex++;
				
				string copy_id = mCopys[i]["copy_id"];
				int copyId = int.Parse(copy_id);
				string querySelect = "SELECT * FROM sg_copy WHERE id = " + copyId + " OR prev_copy_id = " + copyId + " ORDER BY weigh desc";
	        	SQLiteQuery _Qr = new SQLiteQuery( _root.ConnDBInc.DB, querySelect );
	        	setNormalCopyData(_Qr,copyId);
				StartCoroutine(normalCopyInit());
			}
		}
		
		// After any delta, the copy-point view is re-pointed at currentCopyIndex, which inserts
		// have already shifted. The C_CopyPoint model must exist at this point.
		if(_len > 0)
		{
			M_CopyPoint point = _root.MVCManagerInc.get_model("C_CopyPoint") as M_CopyPoint;
			point.setCopyInfo(normalCopyListData[currentCopyIndex]);
			
			Viewer.Scrollview.ResetPosition();
		}
	}
	
	public void refreshEliteCopy(JSONArray mCopys)
	{
		int _len = mCopys.Count;
		
		for( int i = _len - 1; i >= 0; i-- )
		{
			string act = mCopys[i]["action"];
			
			// Only insert actions are handled; other actions in the array change nothing.
			if(act == "insert")
			{
				int _eliteLen = eliteCopyListData.Count;
				for( int j = 0; j < _eliteLen; j++ )
				{
					// Before the next elite copy is added, each open entry without a passtime gets
					// passtime 1, which M_EliteCopy shows as passed.
					if(eliteCopyListData[j]["openCond"].Value == string.Empty && eliteCopyListData[j]["passtime"].AsFloat <= 0)
					{
						eliteCopyListData[j]["passtime"] = "1";
					}
				}
				
				string elitecopy_id = mCopys[i]["elitecopy_id"];
				int elitecopyId = int.Parse(elitecopy_id);
				string querySelect = "SELECT * FROM sg_elitecopy WHERE id = " + elitecopyId + " OR prev_elitecopy_id = " + elitecopyId + " ORDER BY weigh desc";
        		SQLiteQuery _Qr = new SQLiteQuery( _root.ConnDBInc.DB, querySelect );
        		setEliteCopyData(_Qr,elitecopyId);
				
				// Outside the elite tab, the data is updated but no controls are built until the
				// next elite build.
				if(selectTab == (int)DuplicateTabType.ELITE)
					StartCoroutine(eliteCopyInit());
			}
		}
	}
	
	public void refreshActivityCopy(JSONArray mCopys)
	{
		int _len = mCopys.Count;
		
		// Each delta is matched to a control by activitycopy_id, and its fields are copied into
		// activityCopyListData at that control's index. This relies on activityCopyInit pairing
		// control k with list entry k. break stops at the first match.
		for( int i = 0; i < _len; i++ )
		{
			string activitycopy_id = mCopys[i]["activitycopy_id"].Value;
			
			int _actLen = copyList.Count;
			for( int j = 0; j < _actLen; j++ )
			{
				C_ActivityCopy _oneControl =  copyList[j] as C_ActivityCopy;
				
				if(_oneControl.Modeler.getCopyId() == activitycopy_id )
				{
					_oneControl.Modeler.setNums(mCopys[i]);
					
					JSONClass json_class = mCopys[i] as JSONClass;
					
					foreach(KeyValuePair<string, JSONNode> k in json_class)
					{
						string key = k.Key;
						activityCopyListData[j][key] = mCopys[i][key];
					}
					
					break;
				}
			}
		}
		
		// Sums remainnums over every stored activity copy, not only the changed ones.
		setActivityRed();
	}
	
	/// <summary>
	/// Writes row k's columns into list entry k, so rows in weigh descending order must line up
	/// with the list. A row whose prev_copy_id equals prev_id is a copy not yet listed. It is
	/// inserted at index 0 with zero stars and passtime before its columns are written there.
	/// </summary>
	private void setNormalCopyData(SQLiteQuery _Qr,int prev_id)
	{
		int _index = 0;
		string prevName = string.Empty;
		int _prevIndex = -1;
		while(_Qr.Step())
		{
			if(_Qr.GetInteger("prev_copy_id") == prev_id)
			{
				_prevIndex = _index;
				
				JSONNode json = new JSONClass();
				json["copy_id"] = _Qr.GetInteger("id").ToString();
				json["stars"] = "0";
				json["passtime"] = "0";
				normalCopyListData.Insert(0,json);
			}
			else if(_Qr.GetInteger("id") == prev_id)
			{
				// The row for prev_id supplies the unlock text naming that copy.
				prevName = _root.getLanguageByCode(LanguageConfigManager.PROMPT_10001) + _Qr.GetString("name");
			}
			
			normalCopyListData[_index]["name"] = _Qr.GetString("name");
			normalCopyListData[_index]["boxstars"] = _Qr.GetString("boxstars");
			normalCopyListData[_index]["box1"] = _Qr.GetString("box1");
			normalCopyListData[_index]["box2"] = _Qr.GetString("box2");
			normalCopyListData[_index]["box3"] = _Qr.GetString("box3");
			normalCopyListData[_index]["image"] = _Qr.GetString("image");
			normalCopyListData[_index]["icon"] = _Qr.GetString("icon");
			normalCopyListData[_index]["copybg"] = _Qr.GetString("copybg");
			normalCopyListData[_index]["maxStars"] = _Qr.GetInteger("stars").ToString();
			normalCopyListData[_index]["openCond"] = string.Empty;
			normalCopyListData[_index]["enterstory"].AsInt = _Qr.GetInteger("enterstory");
			
			_index++;
		}
		
		_Qr.Release();
		
		// The loop clears openCond on every row, so the follower's unlock text is set here, after
		// the name has been read in whatever row order. With no follower row, every openCond stays
		// empty.
		if(_prevIndex != -1)
		{
			normalCopyListData[_prevIndex]["openCond"] = prevName;
		}
	}
	
	private void loadCopyData()
	{
		int _len = normalCopyListData.Count;
		string[] ids = new string[_len];
		int current = -1;
		for( int i = 0; i < _len; i++ )
		{
			ids[i] = normalCopyListData[i]["copy_id"].AsInt.ToString();
			
			// The last entry in list order with passtime 0 becomes current. Example: ids 3, 2, 1
			// with passtimes 0, 0, 5 give current 2. When every entry has a passtime, current
			// stays -1.
			if(normalCopyListData[i]["passtime"].AsInt == 0)
			{
				current = normalCopyListData[i]["copy_id"].AsInt;
			}
		}
		string sqlcond = string.Join(",", ids);
		
		// One query fetches all listed copies plus any copy following current, which
		// setNormalCopyData prepends with unlock text naming current.
		string querySelect = "SELECT * FROM sg_copy WHERE id IN(" + sqlcond + ") OR prev_copy_id = " + current + " ORDER BY weigh desc";
        SQLiteQuery _Qr = new SQLiteQuery( _root.ConnDBInc.DB, querySelect );
        setNormalCopyData(_Qr,current);
	}
	
	private void loadElitecopyData()
	{
		int _len = eliteCopyListData.Count;
		
		string[] ids = new string[_len];
		for( int i = 0; i < _len; i++ )
		{
			ids[i] = eliteCopyListData[i]["elitecopy_id"].AsInt.ToString();
		}
		
		// The first entry is used as the previous elite copy whose follower may be prepended. An
		// empty list uses 0.
		int pevid = 0;
		if(_len > 0)
			pevid = eliteCopyListData[0]["elitecopy_id"].AsInt;
		
		string sqlcond = string.Join(",", ids);
		
		string querySelect = "SELECT * FROM sg_elitecopy WHERE id IN (" + sqlcond + ") OR prev_elitecopy_id = " + pevid + " ORDER BY weigh desc";
        SQLiteQuery _Qr = new SQLiteQuery( _root.ConnDBInc.DB, querySelect );
        setEliteCopyData(_Qr,pevid);
	}
	
	/// <summary>
	/// Returns true only when that copy_id is listed with passtime above zero. A missing id and an
	/// unpassed one both give false.
	/// </summary>
	private bool getElite_normalPass(int copy_id)
	{
		int _len = normalCopyListData.Count;
		bool _pass = false;
		
		for( int i = 0; i < _len; i++ )
		{
			if(copy_id == normalCopyListData[i]["copy_id"].AsInt)
			{
				if(normalCopyListData[i]["passtime"].AsFloat > 0)
				{
					_pass = true;
				}
				
				break;
			}
		}
		
		return _pass;
	}
	
	/// <summary>
	/// Uses the same row-to-index pairing as setNormalCopyData. A prepended follower whose required
	/// normal copy is passed gets the previous elite copy's name after the loop. Otherwise its
	/// unlock text names the required normal copy from sg_copy. Other rows get an empty openCond.
	/// </summary>
	private void setEliteCopyData(SQLiteQuery _Qr,int prev_id)
	{
		int _index = 0;
		string prevName = string.Empty;
		int _prevIndex = -1;
		while(_Qr.Step())
		{
			if(_Qr.GetInteger("prev_elitecopy_id") == prev_id)
			{
				JSONNode json = new JSONClass();
				json["elitecopy_id"] = _Qr.GetInteger("id").ToString();
				eliteCopyListData.Insert(0,json);
				
				if(getElite_normalPass(_Qr.GetInteger("need_copy_id")))
				{
					_prevIndex = _index;
				}
				else
				{
					string querySelect = "SELECT name FROM sg_copy WHERE id = " + _Qr.GetInteger("need_copy_id");
        			SQLiteQuery __Qr = new SQLiteQuery( _root.ConnDBInc.DB, querySelect );
					if(__Qr.Step())
					{
						eliteCopyListData[_index]["openCond"] = _root.getLanguageByCode(LanguageConfigManager.PROMPT_10001) + __Qr.GetString("name");
					}
				}
			}
			else if(_Qr.GetInteger("id") == prev_id)
			{
				prevName = _root.getLanguageByCode(LanguageConfigManager.PROMPT_10001) + _Qr.GetString("name");
				eliteCopyListData[_index]["openCond"] = string.Empty;
			}
			else
			{
				eliteCopyListData[_index]["openCond"] = string.Empty;
			}
			
			eliteCopyListData[_index]["name"] = _Qr.GetString("name");
			eliteCopyListData[_index]["image"] = _Qr.GetString("image");
			eliteCopyListData[_index]["icon"] = _Qr.GetString("icon");
			eliteCopyListData[_index]["point_id"] = _Qr.GetInteger("point_id").ToString();
			
			_index++;
		}
		
		// Applied after the loop, because the row for prev_id may come after the follower.
		if(_prevIndex != -1)
		{
			eliteCopyListData[_prevIndex]["openCond"] = prevName;
		}
		
		_Qr.Release();
	}
	
	public void setInitSelectTab(int tab)
	{
		// Setting both makes the next 17-1 reply build this tab.
		initSelectTab = tab;
		selectTab = initSelectTab;
	}
	
	public void initTabList(int nowTab)
	{
		// Elite and activity need their module flag, or a tip is shown and nothing is built, and
		// then the system-open check. Each build runs as a coroutine that first clears copyList.
		switch(nowTab)
        {
            case (int)DuplicateTabType.ELITE:
				if(!_root.Modules["elitecopy"].AsBool)
				{
					SceneConfig.instance().show_systemTips(_root.getLanguageByCode(LanguageConfigManager.SYSTEM_10071));
					return;
				}
				
				if(SceneConfig.instance().checkSystemOpen(SystemType.EliteCopy,true))
				{
					Controler.showView("V_DuplicateElite");
					setUserInfo();
					setEliteRed();
					StartCoroutine(eliteCopyInit());
					
					Viewer.AddBtn.onClick.Add(new EventDelegate(this,"on_AddBtn_click",new EventData(this,null)));
					Viewer.BackBtn.onClick.Add(new EventDelegate(this,"on_BackBtn_click",new EventData(this,null)));
				}
                break;
            case (int)DuplicateTabType.NORMAL:
				Controler.showView("V_Duplicate");
				StartCoroutine(normalCopyInit());
                break;
			case (int)DuplicateTabType.ACTIVE:
				if(!_root.Modules["activitycopy"].AsBool)
				{
					SceneConfig.instance().show_systemTips(_root.getLanguageByCode(LanguageConfigManager.SYSTEM_10071));
					return;
				}
				
				if(SceneConfig.instance().checkSystemOpen(SystemType.ActivityCopy,true))
				{
					Controler.showView("V_DuplicateActivity");
					setUserInfo();
					StartCoroutine(activityCopyInit());
					
					Viewer.BackBtn.onClick.Add(new EventDelegate(this,"on_BackBtn_click",new EventData(this,null)));
				}
				break;
		}
	}
	
	public void on_TabBtn_click( EventData e )
	{
		// e.Data holds the tab number. The tab is rebuilt only when it differs from selectTab, but
		// checkNextNode is sent on every click.
		int _index = (int)e.Data;
		
		if(_index != selectTab)
		{
			initTabList(_index);
		}
		
		EventCenter.instance().asyn_send(this,"checkNextNode",null);
	}
	
	public void on_BackBtn_click( EventData e )
	{
		_root.MVCManagerInc.add_control_json(_root.MVCConfig[ "Activity" ]);
	}
	
	public void on_AddBtn_click( EventData e )
	{
		// While elite attempts remain, only a tip is shown; purchase is offered at zero remaining.
		if(elitecopy["remainnums"].AsInt > 0)
		{
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(LanguageConfigManager.BUY_10118));
		}
		else
		{
			string[] buyArr = elitecopyBuyData.Split('|');
			string content1 = buyArr[0];
			int firstcost = int.Parse(buyArr[1]);
			int nextcost = int.Parse(buyArr[2]);
			string currency = _root.getLanguageByCode(10119);
			int _buynums = elitecopy["buynums"].AsInt;
			
			// The price rises by nextcost per purchase already made. With firstcost 20, nextcost
			// 10 and buynums 2, the price is 20 + 2 * 10 = 40.
			int _price = firstcost + _buynums * nextcost;
			string str1 = _root.getLanguageByCode(10120);
			str1 = str1.Replace("$Y$",_price.ToString()).Replace("$X$",currency);
			string str2 = _root.getLanguageByCode(10121);
			str2 = str2.Replace("$X$",_buynums.ToString());
			string _vip = _root.UserInfo["vip"];
			string str3 = _root.getLanguageByCode(LanguageConfigManager.PROMPT_10100) + "             " + _root.getLanguageByCode(LanguageConfigManager.BUY_10116);
			str3 = str3.Replace("$X$",content1);
			
			C_BuyCountTips mControl = new C_BuyCountTips();
			_root.MVCManagerInc.add_control("C_BuyCountTips",mControl);
			mControl.Modeler.setInfo(1,str1,str2,str3,_vip);
		}
	}
	
	private void cleanControls()
	{
		// Each tab build calls this first and then adds all its controls before its first yield,
		// so copyList never mixes tabs.
		int _len = copyList.Count;
		for( int i = 0; i < _len; i++ )
		{
			ControlBase _oneControl =  copyList[i] as ControlBase;
			_oneControl.Destroy();
		}
		copyList.Clear();
	}
	
	private void setEliteRed()
	{
		string _str = _root.getLanguageByCode(LanguageConfigManager.PROMPT_10123);
		// The remaining count fills the $X$ placeholder and is also stored as the elite red-dot
		// value.
		string prompt01 = elitecopy["remainnums"];
		Viewer.EliteCopyTips.text = _str.Replace("$X$",prompt01);
		
		_root.RedModeulesInfo["elitecopy"] = elitecopy["remainnums"];
	}
	
	private void setActivityRed()
	{
		int _len = activityCopyListData.Count;
		
		int count = 0;
		// Example: remainnums 2, 0 and 1 give a red-dot count of 3.
		for( int i = 0; i < _len; i++ )
		{
			count += activityCopyListData[i]["remainnums"].AsInt;
		}
		
		_root.RedModeulesInfo["activitycopy"].AsInt = count;
	}
	
	private IEnumerator normalCopyInit()
	{
		cleanControls();
		
		int _len = normalCopyListData.Count;
		
		for( int i = 0; i < _len; i++ )
		{
			JSONNode _info = normalCopyListData[i];
			
			Transform temp = Instantiate(Viewer.NormalcopyObj) as Transform;
            temp.name = i.ToString();
            temp.parent = Viewer.ScrollviewList;
			
			// Entries zigzag 220 units apart: even indices at x 80, odd at x -80, so entry 3 lands
			// at (-80, -660).
			int _pos_x = (i%2 == 0 ? 1 : -1) * 80;
			
            temp.localPosition = new Vector3(_pos_x, - i * 220, 0);
            temp.localScale = new Vector3(1, 1, 1);
			
			C_NormalCopy tempControl = new C_NormalCopy();
			tempControl.Build(temp.gameObject, transform);
			tempControl.Modeler.setInfo(_info,i);
			
			copyList.Add(tempControl);
		}
		
		// The scroll view is reset only after the frame ends, once every item has been added.
		yield return new WaitForEndOfFrame();
		
		Viewer.Scrollview.ResetPosition();
	}
	
	private IEnumerator eliteCopyInit()
	{
		cleanControls();
		
		int _len = eliteCopyListData.Count;
		
		for( int i = 0; i < _len; i++ )
		{
			JSONNode _info = eliteCopyListData[i];
			
			Transform temp = Instantiate(Viewer.ElitecopyObj) as Transform;
            temp.name = i.ToString();
            temp.parent = Viewer.ScrollviewList;
			
            // Items start at zero; Grid.Reposition below lays them out before the scroll view
            // reset.
            temp.localPosition = new Vector3(0, 0, 0);
            temp.localScale = new Vector3(1, 1, 1);
			
			C_EliteCopy tempControl = new C_EliteCopy();
			tempControl.Build(temp.gameObject, transform);
			tempControl.Modeler.setInfo(_info,i);
			
			copyList.Add(tempControl);
		}
		
		Viewer.Grid.Reposition();
		yield return new WaitForEndOfFrame();
		Viewer.Scrollview.ResetPosition();
	}
	
	private IEnumerator activityCopyInit()
	{
		cleanControls();
		
		int _len = activityCopyListData.Count;
		string[] ids = new string[_len];
		
		int i;
		for( i = 0; i < _len; i++ )
		{
			ids[i] = activityCopyListData[i]["activitycopy_id"].AsInt.ToString();
		}
		string sqlcond = string.Join(",", ids);
		
        // Rows come in the table's weigh order but are paired with activityCopyListData by the
        // same counter, so row k and list entry k must be the same copy.
        string querySelect = "SELECT * FROM sg_activitycopy WHERE id IN(" + sqlcond + ") ORDER BY weigh desc" ;
        SQLiteQuery _Qr = new SQLiteQuery( _root.ConnDBInc.DB, querySelect );
		
		i = 0;
		// Slot k holds the k-th row; three slots are defined.
		Vector3[] pos = new Vector3[3] { new Vector3(100f, -200f, 0f), new Vector3(-100f, 50f, 0f), new Vector3(80f, 300f, 0f) };
		
		while (_Qr.Step())
		{
			Transform temp = Instantiate(Viewer.ActivitycopyObj) as Transform;
			temp.parent = Viewer.ScrollviewList;
			temp.localPosition = pos[i];
			temp.localScale = new Vector3(1, 1, 1);
			
			JSONNode tempData = activityCopyListData[i];
			
			C_ActivityCopy tempControl = new C_ActivityCopy();
			tempControl.Build(temp.gameObject, transform);
			tempControl.Modeler.setInfo(_Qr.GetString("image")
				,_Qr.GetString("name")
				,tempData["remainnums"]
				,_Qr.GetString("intro")
				,tempData["status"]
				,tempData["openinfo"]
				,tempData["item_id"]
				,tempData["activitycopy_id"]
				,tempData["buynums"].AsInt
				,activitycopyBuyData);
			
			copyList.Add(tempControl);
			
			i++;
		}
		
		_Qr.Release();

		yield return new WaitForEndOfFrame();
		
		Viewer.Scrollview.ResetPosition();
	}
	
	private void loadVIPBuyData()
	{
		// Reads the purchase rows for the player's VIP level once, at init. With no matching row,
		// both strings stay null.
		string  querySelect = "SELECT elitecopys,activitycopys FROM sg_vip WHERE id = " + _root.UserInfo["vip"].AsInt;
        SQLiteQuery _Qr = new SQLiteQuery( _root.ConnDBInc.DB, querySelect );
		
		if(_Qr.Step())
		{
			elitecopyBuyData = _Qr.GetString("elitecopys");
			activitycopyBuyData = _Qr.GetString("activitycopys");
		}
		
		_Qr.Release();
	}
}
