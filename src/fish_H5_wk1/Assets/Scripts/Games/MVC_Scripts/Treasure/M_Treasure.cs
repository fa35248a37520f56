/*
 * Drives the treasure screen. Owned treasure pieces are looked up in the local SQLite item table
 * to build two lists of combinable treasures: the horse tab (category 1) and the book tab. Each
 * entry gets a small icon in the lower strip and a large plate in the centered scroll view. The
 * two control lists stay index-aligned, and currentIndex, currentTab and startPos are shared by
 * tab switching, centering and the combine flow. Server replies arrive through EventCenter
 * handlers named after their request codes: 11-1 feeds the truce countdown, 27-1 finishes a
 * combine, 27-2 opens the rob list and 27-3 opens the rob result. A combine runs click, request,
 * reply, plate animation, then showTreasureInfo, which rebuilds the lists and allows the next
 * combine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class M_Treasure : ModelBase
{
	public V_Treasure Viewer;
	public C_Treasure Controler;
	
	//<LK
	private ArrayList iconControlList;
	/// <summary>
	/// Parallel to iconControlList: entry i of both lists belongs to the same treasure, and
	/// initTopIcons grows and shrinks them together, which Destroy and every index lookup rely on.
	/// </summary>
	private ArrayList plateControlList;
	
	/// <summary>
	/// Rows filled by initlistdata; their query order (stars, then id) defines the indexes used by
	/// icons, plates and combine requests.
	/// </summary>
	private SimpleJSON.JSONArray horseDatas;
	private SimpleJSON.JSONArray bookDatas;
	private int currentTab;//0 马匹 1 图书
	/// <summary>
	/// Index of the centered treasure in the active tab, updated by icon clicks and by the
	/// centering callback.
	/// </summary>
	private int currentIndex;
	//下方图标列表的起始位置
	private Vector3 startPos;
	
	/// <summary>
	/// Piece chosen in the last piece-icon click; getRobList reads its id.
	/// </summary>
	public SimpleJSON.JSONNode pieceItemInfo; 
	
	private int hadPropNum;//拥有的避战符数量
	/// <summary>
	/// Kept apart from currentIndex because the view can be scrolled while the combine reply and
	/// animation are still pending.
	/// </summary>
	private int combineTagIndex;//进入融合中的碎片索引
	
	private int remaintime;
	/// <summary>
	/// Item id of the first reward in the last combine reply, opened in the info panel once the
	/// animation ends.
	/// </summary>
	private int rewardid; //宝物id

	private bool isClicking;//融合按钮禁止多次点击 保证动画过后再显示
	//<LK

	public M_Treasure()
	{
	}
	
	/// <summary>
	/// Must run after Viewer is assigned. Data is loaded before the icons are built because
	/// initTopIcons measures startPos after laying out the grids.
	/// </summary>
	public void init()
	{
		currentTab = 0;
		currentIndex = 0;
	
		iconControlList = new ArrayList();
		plateControlList = new ArrayList();
		
		horseDatas = new SimpleJSON.JSONArray();
		bookDatas = new SimpleJSON.JSONArray();
		
		//最先初始化 之后计算startPos
		initlistdata();
		
		// With currentTab already 0 this swaps tab 0 with itself, so only the selected height of
		// 58 takes effect.
		setTab(0);
		initTopIcons(horseDatas);
		
		//按钮
		Viewer.BackBtn.onClick.Add(new EventDelegate(this, "on_back_click", new EventData(this, null)));	
		Viewer.CombineBtn.onClick.Add(new EventDelegate(this, "on_combine_click", new EventData(this, null)));
		Viewer.AvoidWarBtn.onClick.Add(new EventDelegate(this,"on_avoidwar_click", new EventData(this, null)));
		
		for(int i = 0; i < Viewer.TabBtns.Length; i++)
		{
			// Each tab button carries its own index as event data, read back in on_TabBtn_click.
			Viewer.TabBtns[i].onClick.Add(new EventDelegate(this, "on_TabBtn_click", new EventData(this, null, i)));
		}
		// Called when the plate scroll view centers on a plate, including centering started by
		// Recenter and CenterOn below.
		Viewer.CenterOnChild.onCenter = OnCenterCallback;
		
		// These listeners live as long as the screen and are removed in Destroy; Php_27_1 is
		// instead added per combine request.
		EventCenter.instance().asyn_add(this,"Php_11_1");
		EventCenter.instance().asyn_add(this,"Php_27_2");
		EventCenter.instance().asyn_add(this,"Php_27_3");//抢夺返回结果
		
		//刷新用户信息
		EventCenter.instance().asyn_add(this,"RefreshUserInfo");//刷新用户信息
		setUserInfo();
		// Requests the truce time; the reply comes back to Php_11_1.
		get_user_info();
	}
	
	//节点消毁时
	public void Destroy()
	{
		EventCenter.instance().remove(this,"Php_11_1");
		EventCenter.instance().remove(this,"Php_27_2");
		EventCenter.instance().remove(this,"Php_27_3");
		EventCenter.instance().remove(this,"RefreshUserInfo");
		
		// The plate list is indexed with the icon loop counter, which holds because both lists
		// always have the same length.
		C_TreasureIcon iconObj;
		C_TreasurePlate plateObj;
		for(int i = 0; i < iconControlList.Count; i++)
		{
			iconObj = iconControlList[i] as C_TreasureIcon;
			iconObj.Destroy();
			plateObj = plateControlList[i] as C_TreasurePlate;
			plateObj.Destroy();
		}
		iconControlList.Clear();
		plateControlList.Clear();
		
		//释放资源
		SceneConfig.instance().ReleaseTexture("TreasurePlate");
	}
	//<ZK
	
	public int getCurrentIndex()
	{
		return currentIndex;
	}
	
	/// <summary>
	/// Refreshes the currency labels and prop count here and, if the rob list is open, there as
	/// well.
	/// </summary>
	public void RefreshUserInfo()
	{
		setUserInfo();
		
		M_TreasureRobList modulerobList = _root.MVCManagerInc.get_model("C_TreasureRobList") as M_TreasureRobList;
		if(null != modulerobList)
		{
			modulerobList.setUserInfo();
		}
	}
	
	public void get_user_info()
	{
		// Request 11-1 carries an empty data field; its answer is handled by Php_11_1.
		SimpleJSON.JSONNode obj = new SimpleJSON.JSONClass ();
		obj["code"] = "11-1";
		obj["data"] = "";
		//send request
		_root.NetProxyInc.send_to_socket_php(obj, true);
	}
	
	//宝物抢夺免战信息返回
	public void Php_11_1(EventData e)
	{
		SimpleJSON.JSONNode socketReceiveData = e.Data as SimpleJSON.JSONNode;
		SimpleJSON.JSONNode userinfo = socketReceiveData["content"]["userinfo"];
		
		// Seconds of truce left; zero or less clears the countdown label in setRobInfo.
		int _time = userinfo["truceremainseconds"].AsInt;
		
		setRobInfo(_time);
	}
	
	private void setPropNum()
	{
		// Only the first bag entry for item 60005 is counted; no entry means a count of zero.
		List<Goods> avoidWarGoods = _root.BagDataInc.getGoodsByItemId(60005);
		if(avoidWarGoods.Count == 0)
		{
			hadPropNum = 0;
			Viewer.PropNum.text = "0";
		}
		else
		{
			hadPropNum = avoidWarGoods[0].getCount();
			Viewer.PropNum.text = hadPropNum.ToString();
		}
	}
	
	public void setRobInfo(int _time)
	{
		remaintime = _time;
				
		// A running countdown is not restarted, so a new reply only replaces remaintime and the
		// existing one-second tick continues from the new value.
		if(remaintime > 0)
		{
			if(!IsInvoking("timecount"))
				InvokeRepeating ("timecount",0,1);
		}else
		{
			Viewer.FreeTime.text = string.Empty;
			// CancelInvoke with no name stops every Invoke on this behaviour, not only timecount.
			CancelInvoke();
		}
		
	}
	
	/// <summary>
	/// Runs once per second, starting immediately; it shows the value before decrementing, so 3
	/// shows 3, 2, 1 and the fourth tick clears the label and stops.
	/// </summary>
	private void timecount()
	{
		if(remaintime <= 0)
		{
			Viewer.FreeTime.text = string.Empty;
			CancelInvoke();
		}else
		{
			Viewer.FreeTime.text = _root.getLanguageByCode(10492)+StringUtil.getFormatTime(remaintime);
			remaintime = remaintime - 1;
		}
	}
	
	public void setUserInfo()
	{
		// Reads the cached global user info, so the labels show whatever was last stored there.
		SimpleJSON.JSONNode userInfo = _root.UserInfo;
		Viewer.Copper.text = (string)userInfo["copper"];
		Viewer.Gold.text = (string)userInfo["gold"];
		Viewer.Power.text = (string)userInfo["strength"];
		
		setPropNum();
	}
	
	//重新获得刷新之后的信息
	public void refreshInfo(int index)
	{
		// Rewrites the data arrays from index 0; the returned count is for the current tab only.
		int tempnum = initlistdata();
		// If the list shrank, for example index 3 with only 3 entries left, the view falls back to
		// the first plate.
		if(index >= tempnum) index = 0;
		
		if(currentTab == 0)
		{
			initTopIcons(horseDatas);
		}else
		{
			initTopIcons(bookDatas);
		}
		
		// Centering triggers OnCenterCallback, which moves the selection frame and sets
		// currentIndex.
		Viewer.CenterOnChild.CenterOn((plateControlList[index] as C_TreasurePlate).Viewer.transform);
	}
	
	public void pieceIconClick(SimpleJSON.JSONNode _pieceInfo)
	{
		// Kept so a later rob request from the piece info panel knows which piece to ask about.
		pieceItemInfo = _pieceInfo;
		
		Transform piececmp = Object.Instantiate(Viewer.PieceInfoMC) as Transform;
		piececmp.parent = Viewer.PieceInfoParentMc;
		piececmp.localPosition = Vector3.zero;
		piececmp.localScale = Vector3.one;	
		C_TreasurePieceInfo control = new C_TreasurePieceInfo();
		_root.MVCManagerInc.add_control("C_TreasurePieceInfo",control);
		control.Build(piececmp.gameObject,transform);
		control.Modeler.setInfo(_pieceInfo);
		
		EventCenter.instance().asyn_send(this,"checkNextNode",null);
	}

	//请求抢夺列表
	public void getRobList()
	{
		SimpleJSON.JSONNode obj = new SimpleJSON.JSONClass ();
		obj["code"] = "27-2";
		obj["data"] = new SimpleJSON.JSONClass ();
		
		// Uses the piece from the latest piece-icon click; the reply goes to Php_27_2.
		obj["data"]["item_id"].AsInt = pieceItemInfo["id"].AsInt;
			
		//send request
		_root.NetProxyInc.send_to_socket_php(obj, true);
	}
	
	//点击图标 使其移动到对应位置
	public void topIconClick(int mIndex)
	{
		// Clicking the selected icon does nothing; otherwise the frame moves at once and the plate
		// scroll follows.
		if(mIndex == currentIndex) return;
		
		setSelectEffectPos(mIndex);
		currentIndex = mIndex;
		Viewer.CenterOnChild.CenterOn((plateControlList[currentIndex] as C_TreasurePlate).Viewer.transform);
	}
	
	private void setSelectEffectPos(int mIndex)
	{
		C_TreasureIcon currentIconV = iconControlList[mIndex] as C_TreasureIcon;
		Viewer.SelectEffect.position = currentIconV.Viewer.transform.position;	
	}
	
	//融合
	public void on_combine_click(EventData e)
	{
		
		C_TreasurePlate plateV = plateControlList[currentIndex] as C_TreasurePlate;

		// Only the plate at currentIndex is checked; each of its pieces needs a count above zero.
		bool isEnougth = plateV.Modeler.isEnougth();
		if(isEnougth)
		{
			// Checked only when the pieces suffice; later clicks are ignored until
			// showTreasureInfo clears the flag after the animation.
			if(isClicking) return;
			isClicking = true;
			// Registered per request and removed in Php_27_1, so each click handles one combine
			// reply.
			EventCenter.instance().asyn_add(this,"Php_27_1");
			
			string combine_id;
			if(currentTab == 0)
			{
				combine_id = horseDatas[currentIndex]["id"];
			}else
			{
				combine_id = bookDatas[currentIndex]["id"];
			}
			
			//记录融合的宝物碎片索引
			combineTagIndex = currentIndex;
				
			SimpleJSON.JSONNode obj = new SimpleJSON.JSONClass ();
			obj["code"] = "27-1";
			obj["data"] = new SimpleJSON.JSONClass ();
			
			// Sends the treasure id of the row at currentIndex in the active tab.
			obj["data"]["treasure_id"] = combine_id;
			
			//send request
			_root.NetProxyInc.send_to_socket_php(obj, true);
			
			EventCenter.instance().asyn_send(this,"checkNextNode",null);
		}else
		{
			StringUtil.showSystemTip(1032);
		}
	}
	
	//避战 前套Avoit_war_frame
	public void on_avoidwar_click(EventData e)
	{
		Transform avoidwarCmp = Object.Instantiate(Viewer.AvoidWarMC) as Transform;
		avoidwarCmp.parent = Viewer.PieceInfoParentMc;
		avoidwarCmp.localPosition = Vector3.zero;
		avoidwarCmp.localScale = Vector3.one;	
		
		C_TreasureAvoidWar control = new C_TreasureAvoidWar();
		_root.MVCManagerInc.add_control("C_TreasureAvoidWar",control);
		control.Build(avoidwarCmp.gameObject,transform);
		
		// Hands the panel the prop count from the last setPropNum call.
		control.Modeler.setPropNum(hadPropNum);
	}

	public void on_back_click(EventData e)
	{
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["Activity"]);
	}
	
	//切换标签
	public void on_TabBtn_click(EventData e)
	{
		// The tab index stored when the button was wired in init.
		int mTab = (int)e.Data;
		// Reselecting the active tab rebuilds nothing.
		if(mTab != currentTab)
		{
			setTab(mTab);
			
			if(mTab == 0)
			{
				initTopIcons(horseDatas);
			}else
			{
				initTopIcons(bookDatas);
			}
		}
	}
	
	//融合
	public void Php_27_1(EventData e)
	{
		EventCenter.instance().remove(this,"Php_27_1");
		
		SimpleJSON.JSONNode socketReceiveData = e.Data as SimpleJSON.JSONNode;
		SimpleJSON.JSONNode content = socketReceiveData["content"];

		RewardData _rewardData = new RewardData();
		_rewardData.init(_root,content["rewards"]);
		
		//更新宝物碎片 自动删除
		SimpleJSON.JSONArray itemlist = content["itemlist"] as SimpleJSON.JSONArray;
		if(itemlist != null)
		{
			_root.BagDataInc.analyseArrayDatas(itemlist,false);
		}
		
		// Only the first reward item is shown afterwards.
		rewardid = content["rewards"]["itemlist"][0]["id"].AsInt;
		// Starts the plate animation; when it ends the plate calls showTreasureInfo.
		showEffect();
	}
	
	private void showEffect()
	{
		Viewer.EffectObj.SetActive(true);
		(plateControlList[combineTagIndex] as C_TreasurePlate).Modeler.showCombineEffect();
	}
	
	public void showTreasureInfo()
	{
		// Both arrays are reset so the reload starts from empty arrays built from the updated bag.
		horseDatas = new SimpleJSON.JSONArray();
		bookDatas = new SimpleJSON.JSONArray();
		// Recenters on the combined treasure, or on the first plate if that index no longer
		// exists.
		refreshInfo(combineTagIndex);
		Viewer.EffectObj.SetActive(false);
		
		Goods reward = _root.BagDataInc.getGoodsById(rewardid);
		
		C_TreasureInfo control = new C_TreasureInfo();
		_root.MVCManagerInc.add_control("C_TreasureInfo",control);
		control.Modeler.SetInfo(reward,5);
		
		// Allows the next combine only now, after the animation has finished.
		isClicking = false;
		
		EventCenter.instance().asyn_send(this,"checkNextNode",null);
	}
	
	//获得抢夺列表
	public void Php_27_2(EventData e)
	{
		SimpleJSON.JSONNode socketReceiveData = e.Data as SimpleJSON.JSONNode;
		SimpleJSON.JSONNode content = socketReceiveData["content"];
		
		M_TreasureRobList mRobList = _root.MVCManagerInc.get_model("C_TreasureRobList") as M_TreasureRobList;
		// The rob list is created once and reused while open; parent lets it reach back to this
		// model.
		if(null == mRobList)
		{
			//add control to MVCManager
			C_TreasureRobList control = new C_TreasureRobList();
			_root.MVCManagerInc.add_control("C_TreasureRobList",control);
			mRobList = control.Modeler;
			mRobList.parent = this;
		}
		
		mRobList.setInfo(content);
		
		//关闭宝物碎片信息面板
		_root.MVCManagerInc.del_control("C_TreasurePieceInfo");
		
		EventCenter.instance().asyn_send(this,"checkNextNode",null);
	}
	
	//抢夺
	public void Php_27_3(EventData e)
	{
		
		SimpleJSON.JSONNode socketReceiveData = e.Data as SimpleJSON.JSONNode;
		SimpleJSON.JSONNode content = socketReceiveData["content"];
		
		int count = content["count"].AsInt;
		// The result panel is built only when the reply's count field is 10; other replies do
		// nothing here.
		if(count == 10)
		{
			RewardData _rewardData = new RewardData();
			_rewardData.init(_root,content["rewards"]);
			
			//刷新资源
			_root.RefreshPurse(content["purse"]);

			M_TreasureRobList mRoblist = _root.MVCManagerInc.get_model("C_TreasureRobList") as M_TreasureRobList;
			// The battle parameters held by the open rob list supply the item id passed to the
			// result panel.
			SimpleJSON.JSONNode param = mRoblist.getBattleParam();

			//弹出哪方胜利面板
			C_TreasureRobSettlement control = new C_TreasureRobSettlement();
			_root.MVCManagerInc.add_control("C_TreasureRobSettlement",control);

			
			control.Modeler.setInfo(content["fightdata"]["result"].AsBool,content["robresult"].AsBool,content["fightcount"].AsInt,param["data"]["item_id"].Value,content["multiluckyinfo"].Value,content["fixedresource"]);
		
		}
	}
	
	//<MK
	//SCROLLVIEW移动到指定节点的回调
	private void OnCenterCallback(GameObject centerObj)
	{
		// Plates are named with their bare index in initTopIcons, so the centered object's name
		// parses to that index.
		int mIndex = int.Parse(centerObj.name);
		//移动选中效果框位置
		setSelectEffectPos(mIndex);
		
		//中心对齐下方滚动列表
		Vector3 tarPos = Vector3.zero;
		// The lower strip stays put for the first five items; from index 5 on it shifts 100 units
		// per item, e.g. index 7 moves it 300 left of startPos.
		if(mIndex > 4)
		{
			tarPos.x = (mIndex - 4)*100;
		}
		
		SpringPanel.Begin(Viewer.IconScroll.panel.cachedGameObject, startPos-tarPos, 13f);
		currentIndex = mIndex;
	}
	
	private void setTab(int selectTab)
	{
		// Swaps sprite name and label color between the old and new tab so the selected look
		// follows the selection. E.g. from tab 0 to tab 1: tab 0 takes tab 1's sprite and height
		// 62, and tab 1 takes tab 0's saved sprite and height 58.
		Color tempColor = Viewer.TabLabels[currentTab].color;
		string tempImgName = Viewer.TabSprites[currentTab].spriteName;
		
		Viewer.TabSprites[currentTab].spriteName = Viewer.TabSprites[selectTab].spriteName;
		Viewer.TabSprites[currentTab].height = 62;
		Viewer.TabLabels[currentTab].color = Viewer.TabLabels[selectTab].color;
		
		currentTab = selectTab;
		Viewer.TabSprites[currentTab].spriteName = tempImgName;
		Viewer.TabSprites[currentTab].height = 58;
		Viewer.TabLabels[currentTab].color = tempColor;
	}
		
	private int initlistdata()
	{
		List<Goods> datas = _root.BagDataInc.getTreasurePiece();
		int len = datas.Count;
		
		// Builds an IN list from the item ids of all owned treasure pieces.
		string[] ids = new string[len];
		for(int i = 0;i < len;i++)
		{
			ids[i] = "" + datas[i].getItemId();
		}
		string joinStr = string.Join(",",ids);	
		
		// Selects the treasures those pieces combine into plus four fixed treasure ids, sorted by
		// stars then id.
		string sql = "SELECT id,category,icon1,name,color,icon2,stars FROM sg_item WHERE id IN("
								+"SELECT DISTINCT combine_id FROM sg_item WHERE id IN ("+joinStr+")) "
								+"OR id IN (501301,501302,502301,502302) ORDER BY stars,id";

		SQLiteQuery qr2 = new SQLiteQuery(_root.ConnDBInc.DB,sql);
		int bookIndex = 0;
		int horseIndex = 0;
		while(qr2.Step())
		{
			// Category 1 rows go to the horse tab; every other category goes to the book tab.
			if(qr2.GetInteger("category")==1)  //马类
			{
				horseDatas[horseIndex] = qr2.GetOneData();
				horseIndex++;
			}else
			{
				bookDatas[bookIndex] = qr2.GetOneData();
				bookIndex++;
			}
		}
		qr2.Release();

		return (currentTab==0?horseIndex:bookIndex);
	}
	
	/// <summary>
	/// Reuses existing icon and plate pairs, creates missing ones and destroys extras from the end,
	/// so both lists end with exactly datas.Count entries. E.g. 5 controls and 3 rows destroy
	/// indexes 4 then 3.
	/// </summary>
	private void initTopIcons(SimpleJSON.JSONArray datas)
	{
		int len = datas.Count;
		int controlLen = iconControlList.Count;
		
		C_TreasureIcon iconControl;
		C_TreasurePlate plateControl;
		SimpleJSON.JSONNode cmpData;
		Transform itemCmp;
		//grid
		Transform CenterGrid = Viewer.IconGrid.transform;
		Transform scrollGrid = Viewer.ContentGrid.transform;
		
		int i;
		for(i = 0;i<len;i++)
		{
			cmpData = datas[i];
			if(i < controlLen)
			{
				iconControl = iconControlList[i] as C_TreasureIcon;
				plateControl = plateControlList[i] as C_TreasurePlate;
			}else
			{
				//创建相应数量的图标
				itemCmp= Object.Instantiate(Viewer.IconMC) as Transform;
				// Icon names are prefixed, so only plate names parse as an index in
				// OnCenterCallback.
				itemCmp.name = "icon"+i;
				itemCmp.parent = CenterGrid;
				itemCmp.localPosition = Vector3.zero;
				itemCmp.localScale = Vector3.one;
				
				iconControl = new C_TreasureIcon();
				iconControl.Build(itemCmp.gameObject,transform);
				iconControlList.Add(iconControl);
				
				itemCmp = Object.Instantiate(Viewer.TreasureMC) as Transform;
				itemCmp.name = ""+i;
				itemCmp.parent = scrollGrid;
				itemCmp.localPosition = new Vector3(640*i,0,0);
				itemCmp.localScale = Vector3.one;
				
				plateControl = new C_TreasurePlate();
				plateControl.Build(itemCmp.gameObject,transform);
				plateControlList.Add(plateControl);
			}
			
			// Type 1 makes the icon send topIconClick when clicked.
			iconControl.Modeler.setInfo(cmpData,i,1);
			plateControl.Modeler.setInfo(cmpData,i);
		}

		controlLen = controlLen -1;
		for(;controlLen >= i;controlLen--)
		{
			iconControl = iconControlList[controlLen] as C_TreasureIcon;
			iconControl.Destroy();
			iconControlList.RemoveAt(controlLen);
			
			plateControl = plateControlList[controlLen] as C_TreasurePlate;
			plateControl.Destroy();
			plateControlList.RemoveAt(controlLen);
		}
		
		Viewer.IconGrid.Reposition();
		Viewer.ContentGrid.Reposition();
		Viewer.IconScroll.ResetPosition();
		Viewer.ContentScroll.ResetPosition();
		
		// Taken after both scroll views reset, as the base that OnCenterCallback offsets from.
		startPos = Viewer.IconScroll.panel.cachedTransform.localPosition;
		
		Viewer.CenterOnChild.Recenter();
	}
	//<MK
}
