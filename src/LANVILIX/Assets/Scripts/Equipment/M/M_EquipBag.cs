/*
 * Runs a three-tab equipment bag screen. The tabs show item types 1, 5 and 14. For the chosen tab
 * it loads goods from the bag data, sorts them and fills that tab's pool of reusable item views,
 * hiding any leftover views. The tab index btnType (0–2) is shared state: it maps through
 * equipType and btnIndex to a bag type, and through BagParam.EquipBagBtnType to the capacity and
 * purchase keys, and EquipBagInit resets it on each build. Requests go out through
 * send_to_socket_php, and replies come back through Php_13_2 (bag expansion), Php_13_7 (piece
 * combine) and Php_17_1 (copy list for drop sources); init registers these and Destroy removes
 * them. Viewer must be set before init, because init wires the buttons and builds the first tab.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// Equip数据模块.
/// </summary>
public class M_EquipBag : ModelBase 
{
	public V_EquipBag Viewer;
	public C_EquipBag Controler;

	// Bag.
	private List<Goods> list;
	private C_EquipInfo equipInfo;
	private C_EquipStrength equipStrength;
	private C_EquipWash equipWash;
	/// <summary>
	/// View pools, one per tab: itemList for type 1, spitemList for type 5, szitemList for type 14.
	/// Entries are only ever added. Rebuilds reuse the leading entries and hide the surplus with
	/// setViewActive(false).
	/// </summary>
	private List<C_EquipBagItem> itemList;
	private List<C_EquipBagItem> spitemList;
	private List<C_EquipBagItem> szitemList;
	/// <summary>
	/// Count of rows shown in the current tab. The slide-in coroutines use it as their loop bound.
	/// For the piece tab it is the number of pieces actually shown, not the raw list size.
	/// </summary>
	private int equipnum = 0;
	/// <summary>
	/// Tab index to bag type, read by the sell screen through BagParam.bagType; equipType is the
	/// tab index to the type passed to EquipBagInit.
	/// </summary>
	private int[] btnIndex = new int[]{1, 5, 14};
	private int[] equipType = new int[]{1, 5, 14};
	private int btnType = 0;
	private string[] btnLabel;
	/// <summary>
	/// Copy list from the 17-1 reply, merged with local database rows. Once filled it is kept, so
	/// later check_drop calls skip the request.
	/// </summary>
	private JSONArray copyData = null;
	private Goods dropPointGood;
	/// <summary>
	/// Set only by check_drop, so Php_17_1 ignores 17-1 replies this module did not ask for.
	/// </summary>
	private bool isRequestCopy = false;

	public M_EquipBag()
	{
	}

	/// <summary>
	/// Init data ,just only data
	/// </summary>
	public void init()
	{
		btnLabel = new string[]{_root.getLanguageByCode(10136),_root.getLanguageByCode(10137),_root.getLanguageByCode(10138)};
		EventCenter.instance().asyn_add(this, "Php_13_7");
		EventCenter.instance().asyn_add(this, "Php_13_2");
		EventCenter.instance().asyn_add(this, "Php_17_1");

		for (int i = 0; i < 3; i++)
		{
			// Each tab button carries its index as a string in the event name; on_BtnMenuClick
			// parses it back into a tab index.
			Viewer.BtnMenuM[i].onClick.Add(new EventDelegate(this, "on_BtnMenuClick", new EventData(this, i.ToString())));
		}
		Viewer.SellBtn.onClick.Add(new EventDelegate(this, "on_Sell_Click", new EventData(this, null)));
		Viewer.ExpandBtn.onClick.Add(new EventDelegate(this, "on_Expand_Click", new EventData(this, null)));

		itemList = new List<C_EquipBagItem>();
		spitemList = new List<C_EquipBagItem>();
		szitemList = new List<C_EquipBagItem>();
		// First build of the default tab, with the slide-in animation.
		EquipBagInit(equipType[btnType],true);
	}

	private void on_BtnMenuClick(EventData e)
	{
		// Clicking the tab that is already selected returns at once, so the grid is not rebuilt or
		// re-animated.
		if (int.Parse(e.Name) == btnType)
		{
			return;
		}
		// Matches the event name to a tab index. For example, "2" sets btnType to 2 and rebuilds
		// with equipType[2] = 14.
		for (int i = 0; i < 3; i++)
		{
			if (i.ToString() == e.Name)
			{
				btnType = i;
				EquipBagInit(equipType[btnType],true);
				break;
			}
		}
	}

	/// <summary>
	/// Sell button click hand.
	/// </summary>
	/// <param name="e">Event data.</param>
	private void on_Sell_Click(EventData e)
	{
		// Hands the current tab's bag type to the sell screen before opening it. For example, tab
		// 1 passes 5.
		BagParam.bagType = btnIndex[btnType];
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["SellGoods"]);
	}

	/// <summary>
	/// Expand button click hand.
	/// </summary>
	/// <param name="e">Event data.</param>
	private void on_Expand_Click(EventData e)
	{
		Transform temp = UnityEngine.Object.Instantiate(Viewer.TipsPanel) as Transform;
		temp.parent = SceneConfig.instance().NGUIRoot;
		temp.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		temp.localPosition = new Vector3(0, 0, 0);
		var cp = temp.GetComponent<TipPanel>();
		cp.confirm = this.on_Confirm_Click;
		// The price shown is (bagbuy count for this tab + 1) * 25; with bagbuy 2 the message shows
		// 75. Confirming runs on_Confirm_Click.
		cp.init(_root.getLanguageByCode(10059), _root.getLanguageByCode(10139) + ((_root.UserInfo["bagbuy"][BagParam.EquipBagBtnType[btnType]].AsInt+ 1) * 25) + _root.getLanguageByCode(10015));
	}

	public void Show()
	{
		EquipBagInit(equipType[btnType],true);//Refresh display
	}

	public void Hide()
	{
	}

	/// <summary>
	/// Shows the drop view for the goods.
	/// </summary>
	public void check_drop(Goods _good)
	{
		dropPointGood = _good;

		// On the first call it requests the copy list and defers the view to Php_17_1.
		// dropPointGood is stored beforehand so the reply can use it.
		if (copyData == null)
		{
			isRequestCopy = true;
			var request = new JSONClass();
			request["code"] = "17-1";
			request["data"] = string.Empty;
			_root.NetProxyInc.send_to_socket_php(request, true);
		}
		else
		{
			show_drop_view();
		} 
	}

	public void Php_17_1(EventData e)
	{
		if (!isRequestCopy)
		{
			return;
		}

		isRequestCopy = false;
		
		// Replaces the cache with the reply's copylist; the loop below fills in display fields
		// from the local sg_copy table.
		copyData = (e.Data as JSONNode)["content"]["copylist"] as JSONArray;
		//sort copydata and get copyinfo
		var length = copyData.Count;
		var keys = string.Empty;
		var i = 0;
		string[] copyKeyList = new string[length];
		for(i = 0; i < length; i++)
		{
			copyKeyList[i] = copyData[i]["copy_id"].AsInt.ToString();
		}
		// The ids are joined into the IN list; for example, ids 3, 7 and 12 become "3,7,12".
		keys = string.Join(",",copyKeyList);
		var sql = string.Format("SELECT * FROM sg_copy WHERE id IN({0}) ORDER BY weigh desc", keys);
		var view = new SQLiteQuery(_root.ConnDBInc.DB,sql);
		i = 0;
		// Rows come back ordered by weigh, descending. Row fields are written into copyData by row
		// position i, one row per entry.
		while(view.Step())
		{
			copyData[i]["name"] = view.GetString("name");
			copyData[i]["boxstars"] = view.GetString("boxstars");
			copyData[i]["box1"] = view.GetString("box1");
			copyData[i]["box2"] = view.GetString("box2");
			copyData[i]["box3"] = view.GetString("box3");
			copyData[i]["image"] = view.GetString("image");
			copyData[i]["icon"] = view.GetString("icon");
			copyData[i]["copybg"] = view.GetString("copybg");
			copyData[i]["maxStars"] = view.GetInteger("stars").ToString();
			copyData[i]["openCond"] = string.Empty;
			copyData[i]["enterstory"].AsInt = view.GetInteger("enterstory");
			i += 1;
		}
		// Releases the query handle once all rows are read.
		view.Release();

		show_drop_view();
	}

	private void show_drop_view()
	{
		C_PointDrop tempControler = new C_PointDrop();
		_root.MVCManagerInc.add_control("C_PointDrop", tempControler);
		tempControler.Modeler.set_drop_ids(dropPointGood, copyData);
	}

	private void on_Confirm_Click()
	{
		var request = new JSONClass();
		request["code"] = "13-2";
		request["data"] = new JSONClass();

		// Maps the tab to the expansion index sent to the server: tab 0 sends "1", tab 1 sends
		// "2", tab 2 sends "5".
		if(btnType == 0)
		{
			request["data"]["index"] = 1.ToString();
		}
		else if(btnType == 1)
		{
			request["data"]["index"] = 2.ToString();
		}
		else if(btnType == 2)
		{
			request["data"]["index"] ="5";
		}

		_root.NetProxyInc.send_to_socket_php(request, true);
	}

	/// <summary>
	/// Asks the server to combine the piece with this user item id; the result comes back to
	/// Php_13_7.
	/// </summary>
	public void onEquipSpCombine(string _itemId){
		var request = new JSONClass();
		request["code"] = "13-7";
		request["data"] = new JSONClass();

		request["data"]["user_item_id"] = _itemId;

		_root.NetProxyInc.send_to_socket_php(request, true);
	}

	public void Php_13_2(EventData _v)
	{
		var data = _v.Data as JSONNode;
		
		// Only code 0 is acted on; any other reply leaves the purse, bag size and label unchanged.
		if (data["code"].AsInt == 0)
		{
			var res = data["content"];
			_root.RefreshPurse(res["purse"]);
			// Replaces bagsize and bagbuy, so the capacity label and the next expansion price both
			// use the new values.
			_root.UserInfo["bagsize"] = res["userinfo"]["bagsize"];
			_root.UserInfo["bagbuy"] = res["userinfo"]["bagbuy"];
			refreshBagCapacity(btnType);
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10140));
		}
	}

	/// <summary>
	/// 接收碎片组合协议.
	/// </summary>
	/// <param name="_v">V.</param>
	public void Php_13_7(EventData _v)
	{
		var data = _v.Data as JSONNode;
	
		if (data["code"].AsInt == 0)
		{
			var res = data["content"];
			// Merges the returned items into the bag data before the piece tab is rebuilt at the
			// end, so the rebuilt list reflects the combine.
			_root.BagDataInc.analyseArrayDatas(res["itemlist"] as JSONArray, false);

			//奖励界面
			var rewardData = res["rewards"];
			var rd = new RewardData();
			rd.init(_root, rewardData);

			Transform reward = UnityEngine.Object.Instantiate(Viewer.CombineReward) as Transform;
			reward.parent = SceneConfig.instance().NGUIRoot;
			reward.localPosition = Vector3.zero;
			reward.localScale = Vector3.one;
			var rewardWindow = new C_RewardWindow();
			_root.MVCManagerInc.add_control("C_RewardWindow", rewardWindow);
			rewardWindow.Build(reward.gameObject, base.transform);
			rewardWindow.Modeler.setInfo(rd);

			// Rebuilds the piece tab without the slide-in animation.
			EquipBagInit(5);
		}
	}

	/// <summary>
	/// Init Item and data.
	/// </summary>
	private void EquipBagInit(int _type)
	{
		EquipBagInit(_type,false);
	}

	/// <summary>
	/// _type is expected to be 1, 5 or 14. Any other value leaves the grids and btnType as they
	/// were, but still refreshes the buttons, the capacity label and the scroll position.
	/// </summary>
	private void EquipBagInit(int _type,bool _scroll)
	{
		int count = 0;
		int curNum = 0;
		if (_type == 1)
		{
			list = equipListSort(_root.BagDataInc.getGoodsByType(_type));
			equipnum = list.Count;
			btnType = 0;
			Viewer.EquipGrid.gameObject.SetActive(true);
			Viewer.EquipSPGrid.gameObject.SetActive(false);
			Viewer.EquipSZGrid.gameObject.SetActive(false);
			C_EquipBagItem equipBagitem;
			// Pool reuse: the first totalitem rows are re-filled with SetInfo(..., false, ...),
			// and any further rows get a newly built view with true. With a pool of 10 and 12
			// goods, views 0–9 are reused and 10–11 are built; with 6 goods, views 6–9 are hidden.
			int totalitem = itemList.Count;
			for (count = 0; count < equipnum; count++)
			{
				if(count < totalitem)
				{
					equipBagitem = itemList[count];
					equipBagitem.Modeler.SetInfo(list[count],false, 1);
				}
				else
				{
					Transform tempView = UnityEngine.Object.Instantiate(Viewer.EquipItem) as Transform;
					tempView.parent = Viewer.EquipGrid.transform;
					tempView.gameObject.name = count.ToString();
					tempView.localPosition = new Vector3(0, 0, 0);
					tempView.localScale = new Vector3(1, 1, 1);
					equipBagitem = new C_EquipBagItem();
					equipBagitem.Build(tempView.gameObject, this.transform);
					equipBagitem.Modeler.SetInfo(list[count], true, 1);

					itemList.Add(equipBagitem);
				}
				equipBagitem.setViewActive(true);
			}
			curNum = equipnum;
			for (;curNum < totalitem; curNum++)
			{
				equipBagitem = itemList[curNum];
				equipBagitem.setViewActive(false);
			}
			Viewer.EquipGrid.repositionNow = true;
			if (_scroll)
			{
				// With scroll, the grid starts at x = -640 and the coroutine tweens the items to
				// local x = 640, so they slide into place.
				Viewer.EquipGrid.transform.localPosition = new Vector3(-640,125,0);
				this.StartCoroutine(equipPalyAnimation());
			}
			else{
				Viewer.EquipGrid.transform.localPosition = new Vector3(0,125,0);
			}
		}
		else if (_type == 5)
		{
			list = equipListSort(_root.BagDataInc.getEquipPiece());
			list = equipPieceListSort(_root.BagDataInc.getEquipPiece());
			equipnum = list.Count;
			btnType = 1;
			Viewer.EquipGrid.gameObject.SetActive(false);
			Viewer.EquipSPGrid.gameObject.SetActive(true);
			Viewer.EquipSZGrid.gameObject.SetActive(false);
			C_EquipBagItem equipBagitem;
			int itemNum = spitemList.Count;
			int showsum = 0;

			// Two passes put pieces that can be combined first and pieces still short after them.
			// With 5 needed, a count of 7 or 5 is shown in the first pass and a count of 3 in the
			// second. Each piece is shown at most once, because a count of at least the need never
			// gives a negative difference.
			foreach (Goods item in list) {
				int num = item.getCount() / item.getCombineneeds();
				if(0 < num)
				{
					initPieceItem(item, item.getCombineneeds(), showsum, itemNum);
					showsum++;
				}
			}

			foreach (Goods item in list) {
				int num = item.getCount() - item.getCombineneeds();
				if(num < 0)
				{
					initPieceItem(item, num, showsum, itemNum);
					showsum++;
				}
			}

			// From here equipnum is the number of pieces shown; the animation loop and the
			// capacity label use it.
			equipnum = showsum;

			count = showsum;
			for (;count < itemNum; count++)
			{
				equipBagitem = spitemList[count];
				equipBagitem.setViewActive(false);
			}
			Viewer.EquipSPGrid.repositionNow = true;
			if (_scroll)
			{
				Viewer.EquipSPGrid.transform.localPosition = new Vector3(-640,125,0);
				this.StartCoroutine(spPalyAnimation());
			}
			else{
				Viewer.EquipSPGrid.transform.localPosition = new Vector3(0,125,0);
			}
		}
		else if (_type == 14)
		{
			btnType = 2;
			list = equipListSort(_root.BagDataInc.getGoodsByType(_type));
			equipnum = list.Count;
			Viewer.EquipGrid.gameObject.SetActive(false);
			Viewer.EquipSPGrid.gameObject.SetActive(false);
			Viewer.EquipSZGrid.gameObject.SetActive(true);
			C_EquipBagItem equipBagitem;
			int totalitem = szitemList.Count;
			for (count = 0; count < equipnum; count++)
			{
				if(count < totalitem)
				{
					equipBagitem = szitemList[count];
					equipBagitem.Modeler.SetInfo(list[count],false,6);
				}
				else
				{
					Transform tempView = UnityEngine.Object.Instantiate(Viewer.EquipItem) as Transform;
					tempView.parent = Viewer.EquipSZGrid.transform;
					tempView.gameObject.name = count.ToString();
					tempView.localPosition = new Vector3(0, 0, 0);
					tempView.localScale = new Vector3(1, 1, 1);
					equipBagitem = new C_EquipBagItem();
					equipBagitem.Build(tempView.gameObject, this.transform);
					equipBagitem.Modeler.SetInfo(list[count], true,6);
					szitemList.Add(equipBagitem);
				}
				equipBagitem.setViewActive(true);
			}
			curNum = equipnum;
			for (;curNum < totalitem; curNum++)
			{
				equipBagitem = szitemList[curNum];
				equipBagitem.setViewActive(false);
			}
			Viewer.EquipSZGrid.repositionNow = true;
			if (_scroll)
			{
				Viewer.EquipSZGrid.transform.localPosition = new Vector3(-640,125,0);
				this.StartCoroutine(szPalyAnimation());
			}
			else{
				Viewer.EquipSZGrid.transform.localPosition = new Vector3(0,125,0);
			}
		}
		initBtnMenus(btnType);
		refreshBagCapacity(btnType);
		Viewer.Scroll.ResetPosition();
	}

	/// <summary>
	/// Waits three end-of-frame points after repositionNow was set, so the item y positions it
	/// reads come after the grid layout.
	/// </summary>
	private IEnumerator equipPalyAnimation()
	{
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();

		for (int i = 0; i < equipnum; i++) {
			// Only the first 8 items are tweened over 0.3 s, each delayed by 0.08 s per index
			// (item 3 starts at 0.24 s). The rest jump straight to x = 640.
			if (i < 8 ) {
				TweenPosition tp = TweenPosition.Begin (itemList[i].Viewer.gameObject, 0.3f, new Vector3 (640 , itemList[i].Viewer.transform.localPosition.y, 0f));
				tp.delay = 0.08f * i;
				// The curve starts with slope 2 and ends flat, so each item moves fast at first
				// and eases into place.
				tp.animationCurve = new AnimationCurve(new Keyframe[] { new Keyframe(0f, 0f, 2f, 2f), new Keyframe(1f, 1f, 0f, 0f)});
			} else {
				itemList[i].Viewer.transform.localPosition = new Vector3 (640 , itemList[i].Viewer.transform.localPosition.y , 0f);
			}
		}
	}

	private IEnumerator spPalyAnimation()
	{
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		
		for (int i = 0; i < equipnum; i++) {
			if (i < 8 ) {
				TweenPosition tp = TweenPosition.Begin (spitemList[i].Viewer.gameObject, 0.3f, new Vector3 (640 , spitemList[i].Viewer.transform.localPosition.y, 0f));
				tp.delay = 0.08f * i;
				tp.animationCurve = new AnimationCurve(new Keyframe[] { new Keyframe(0f, 0f, 2f, 2f), new Keyframe(1f, 1f, 0f, 0f)});
			} else {
				spitemList[i].Viewer.transform.localPosition = new Vector3 (640 , spitemList[i].Viewer.transform.localPosition.y , 0f);
			}
		}
	}

	private IEnumerator szPalyAnimation()
	{
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		
		for (int i = 0; i < equipnum; i++) {
			if (i < 8 ) {
				TweenPosition tp = TweenPosition.Begin (szitemList[i].Viewer.gameObject, 0.3f, new Vector3 (640 , szitemList[i].Viewer.transform.localPosition.y , 0f));
				tp.delay = 0.08f * i;
				tp.animationCurve = new AnimationCurve(new Keyframe[] { new Keyframe(0f, 0f, 2f, 2f), new Keyframe(1f, 1f, 0f, 0f)});
			} else {
				szitemList[i].Viewer.transform.localPosition = new Vector3 (640 , szitemList[i].Viewer.transform.localPosition.y , 0f);
			}
		}
	}

	//初始化碎片
	private void initPieceItem(Goods good, int _num, int _index, int itemL)
	{
		C_EquipBagItem equipBagitem;
		// Reuses the view at _index if the pool already has one, otherwise builds one from
		// EquipSPItem under the piece grid; mode 5 is passed either way.
		if(_index < itemL)
		{
			equipBagitem = spitemList[_index];
			equipBagitem.Modeler.SetInfo(good, false, 5);
		}
		else
		{
			Transform tempView = UnityEngine.Object.Instantiate(Viewer.EquipSPItem) as Transform;
			tempView.parent = Viewer.EquipSPGrid.transform;
			tempView.gameObject.name = _index.ToString();
			tempView.localPosition = new Vector3(0f, 0f, 0f);
			tempView.localScale = new Vector3(1f, 1f, 1f);
			equipBagitem = new C_EquipBagItem();
			equipBagitem.Build(tempView.gameObject, this.transform);
			equipBagitem.Modeler.SetInfo(good, true,5);
			spitemList.Add(equipBagitem);
		}
		equipBagitem.setViewActive(true);
	}

	/// <summary>
	/// Refreshs the cell bag capacity.
	/// </summary>
	/// <param name="_btntype">Bagtype's id</param>
	private void refreshBagCapacity(int _btntype)
	{
		// The label reads shown/capacity. Tab 0 counts unused type-1 goods instead of equipnum;
		// for example, 30 unused with bagsize 50 gives "30/50".
		int num = equipnum;
		if(_btntype == 0)
		{
			num = _root.BagDataInc.getUnusedGoodsByType(1).Count;
		}
		Viewer.Capacity.text=num + "/" + _root.UserInfo["bagsize"][BagParam.EquipBagBtnType[_btntype]].AsInt;
	}

	/// <summary>
	/// Equips detail info for item element.
	/// </summary>
	/// <param name="_id">_id item Id.</param>
	private void EquipInfo(string _id)
	{
		// Finds the good in the current tab's list by back id and fills the info panel, creating
		// it on first use. It then closes the strength panel and hides the bag.
		int listnum = list.Count;
		Goods bb;
		for (int i = 0; i < listnum; i++)
		{
			bb = list[i];
			if (_id == bb.getBackId())
			{
				if (equipInfo == null)
				{
					equipInfo = new C_EquipInfo();
					equipInfo.Build();
				}
				equipInfo.Modeler.SetInfo(bb, 1);
			}
		}
		DestroyEquipStrengthPanel();
		Viewer.gameObject.SetActive(false);
	}

	public void EquipInfoWash(string _id)
	{
		Goods good = _root.BagDataInc.getGoodsById(int.Parse(_id));
		// A good under 4 stars only gets a tip panel and returns before the wash screen is opened.
		if (good != null && good.getStars() < 4)
		{
			showTipsPanel(1, _root.getLanguageByCode(10059), _root.getLanguageByCode(10141));
			return;
		}

		C_EquipWash equipWash = new C_EquipWash();
		_root.MVCManagerInc.add_control("C_EquipWash", equipWash);
		equipWash.Modeler.setInfo(good, 1);
		_root.MVCManagerInc.hide_control("C_PeopleInfo");
		Viewer.gameObject.SetActive(false);
	}

	private void showTipsPanel(int type, string title, string content)
	{
		Transform temp = UnityEngine.Object.Instantiate(Viewer.TipsPanel) as Transform;
		temp.parent = SceneConfig.instance().NGUIRoot;
		temp.localScale = new Vector3(1, 1, 1);
		temp.localPosition = new Vector3(0, 0, 0);
		var cp = temp.GetComponent<TipPanel>();
		cp.init(title, content);
		cp.setType(type);
	}

	private void EquipInfoStrength(string _id)
	{
		int listnum = list.Count;
		Goods bb;
		for (int i = 0; i < listnum; i++)
		{
			bb = list[i];
			if (_id == bb.getBackId())
			{
				if (equipStrength == null)
				{
					equipStrength = new C_EquipStrength();
					equipStrength.Build();
				}
			}
		}
		DestroyEquipInfoPanel();
		Viewer.gameObject.SetActive(false);
	}

	private void initBtnMenus(int _type)
	{
		btnType = _type;
		for(int i = 0; i < 3;i++)
		{
			if (btnType == i)
			{
				// The selected tab gets sprite "bt_006" and the others "bt_007". Both the sprite
				// and the button's normal sprite are set, so the highlight stays after hover.
				Viewer.BtnMenuS[i].spriteName = "bt_006";
				Viewer.BtnMenuB[i].normalSprite = "bt_006";
			}
			else
			{
				Viewer.BtnMenuS[i].spriteName = "bt_007";
				Viewer.BtnMenuB[i].normalSprite = "bt_007";
			}
		}
		// The sell button is hidden on tab 2 (type 14) and shown on the other two.
		if (btnType == 2)
		{
			Viewer.SellBtn.gameObject.SetActive(false);
		}
		else
		{
			Viewer.SellBtn.gameObject.SetActive(true);
		}
	}

	private void EquipWashClose()
	{
		// Closes the wash panel, brings back C_PeopleInfo and the bag view, then rebuilds the
		// type-1 tab without animation.
		DestroyEquipWashPanel();
		_root.MVCManagerInc.add_control("C_PeopleInfo", null);
		Viewer.gameObject.SetActive(true);
		EquipBagInit(1);
	}

	private void EquipInfoStrengthClose()
	{
		DestroyEquipStrengthPanel();
		Viewer.gameObject.SetActive(true);
		// Rebuilds the type-1 tab so strength changes show in the list.
		EquipBagInit(1);//强化之后刷新显示
	}

	private void EquipInfoClose()
	{
		DestroyEquipInfoPanel();
		Viewer.gameObject.SetActive(true);
	}
	
	private void DestroyEquipInfoPanel()
	{
		if (equipInfo != null)
		{
			equipInfo.Destroy();
			equipInfo = null;
		}
	}

	private void DestroyEquipWashPanel()
	{
		if (equipWash != null)
		{
			equipWash.Destroy();
			equipWash = null;
		}
	}

	private void DestroyEquipStrengthPanel()
	{
		if (equipStrength != null)
		{
			equipStrength.Destroy();
			equipStrength = null;
		}
	}
	/// <summary>
	/// Bag sort
	/// </summary>
	/// <param name="goodslist">Bag's Goods list</param>
	public List<Goods> equipListSort(List<Goods> goodslist)
	{
		// Goods with hero id above 0 come first, then those with hero id 0. Each group is sorted
		// by pairwise swaps, by stars descending and then by strength level descending. For
		// example, (3★ lv2, 5★ lv1, 3★ lv4) becomes (5★ lv1, 3★ lv4, 3★ lv2).
		List<Goods> sortlist = new List<Goods>();
		Goods tempGoods;
		foreach(var item in goodslist){
			if(item.getHeroId() > 0){
				sortlist.Add(item);
			}
		}
		// index marks where the hero-id-0 group starts; the two loops below sort [index, count)
		// and [0, index) separately, so the groups never mix.
		int index = sortlist.Count;
		foreach(var item in goodslist){
			if(item.getHeroId() == 0){
				sortlist.Add(item);
			}
		}

		int count = sortlist.Count;
		for (int i = index; i < count; i++) {
			for (int j = i + 1; j < count; j++) {
				bool flag = false;
				if (sortlist[i].getStars() < sortlist[j].getStars()) {
					flag = true;
				}else if(sortlist[i].getStars () == sortlist[j].getStars() 
				         && sortlist[i].getStrengthlevel () < sortlist[j].getStrengthlevel ()){
					flag = true;
				}
				if (flag) {
					tempGoods = sortlist[j];
					sortlist[j] = sortlist[i];
					sortlist[i] = tempGoods;
				}
			}
		}

		for (int i = 0; i < index; i++) {
			for (int j = i + 1; j < index; j++) {
				bool flag = false;
				if (sortlist[i].getStars() < sortlist[j].getStars()) {
					flag = true;
				}else if(sortlist[i].getStars () == sortlist[j].getStars() 
				         && sortlist[i].getStrengthlevel () < sortlist[j].getStrengthlevel ()){
					flag = true;
				}
				if (flag) {
					tempGoods = sortlist[j];
					sortlist[j] = sortlist[i];
					sortlist[i] = tempGoods;
				}
			}
		}
		return sortlist;
	}

	/// <summary>
	/// Sorts in place and returns the same list: stars descending, then piece count descending.
	/// </summary>
	public List<Goods> equipPieceListSort(List<Goods> piecelist){
		Goods temp = new Goods();
		int num = piecelist.Count;
		bool flag = false;
		for (int i = 0; i < num; i++) {
			for (int j = i + 1; j < num; j++) {
				flag = false;
				if (piecelist[i].getStars() < piecelist[j].getStars()) {
					flag = true;
				}else if(piecelist[i].getStars () == piecelist[j].getStars() 
				         && piecelist[i].getCount () < piecelist[j].getCount ()){
					flag = true;
				}
				if (flag) {
					temp = piecelist[j];
					piecelist[j] = piecelist[i];
					piecelist[i] = temp;
				}
			}
		}
		return piecelist;
	}

	public void Destroy()
    {
		// Removes the three reply listeners added in init, then destroys any sub-panels still
		// held.
		EventCenter.instance().remove(this, "Php_13_7");
		EventCenter.instance().remove(this, "Php_13_2");
		EventCenter.instance().remove(this, "Php_17_1");
		cleanControls();
	}

	private void cleanControls()
	{
		if (equipInfo != null)
		{
			equipInfo.Destroy();
		}
		if (equipStrength != null)
		{
			equipStrength.Destroy();
		}
		if (equipWash != null)
		{
			equipWash.Destroy();
		}
	}
}
