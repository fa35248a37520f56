/*
 * Runs the mystical shop window over request code 38-4, where the sl field picks the action: 1
 * loads the shop, 2 exchanges a row (sent by M_MysticalShopItem), 3 refreshes the stock, and 4
 * asks again when the cooldown ends. Every reply comes back through Php_38_4, which reads the tag
 * to decide whether to rebuild the rows, update their buttons and show rewards, or only reset the
 * free refresh count and timer. The countdown runs on InvokeRepeating and is cancelled before each
 * restart, so only one timer ticks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class M_MysticalShop : ModelBase {

	public C_MysticalShop Controler;
	public V_MysticalShop Viewer;

	/// <summary>
	/// Kept in step with itemList: entry i of each belongs to row i of the last list built.
	/// </summary>
	private List<Transform> itemTranList = new List<Transform> ();
	private ArrayList itemList = new ArrayList();
	private int jadesoulCount;
	private int coolTime;
	private string refreshType;
	private string freeRefresh;
	private int returnType;

	/// <summary>
	/// Subscribes before sending the load request, so a handler is in place when the reply arrives;
	/// Destroy must remove the same two event names.
	/// </summary>
	public void init() {
		Viewer.RefreshBtn.onClick.Add (new EventDelegate (this, "refresh"));
		Viewer.RefineBtn.onClick.Add (new EventDelegate (this, "open_refine"));
		EventCenter.instance().asyn_add (this, "Php_38_4");
		EventCenter.instance ().asyn_add (this, "Php_38_99");
		send_init_Message();
		SceneConfig.instance().LoadTexture("DialogHead/254","MysticalShop");
	}

	public void Destroy()
	{
		EventCenter.instance ().remove (this, "Php_38_4");
		EventCenter.instance ().remove (this, "Php_38_99");
		SceneConfig.instance().ReleaseTexture("MysticalShop");
	}

	private void send_init_Message() {
		JSONNode reqJson = new JSONClass ();
		reqJson ["code"] = "38-4";
		reqJson ["data"] ["sl"] = "1";
		_root.NetProxyInc.send_to_socket_php (reqJson);
	}

	//神秘商店请求回调
	private void Php_38_4(EventData e) {
		JSONNode jsonData = new JSONClass ();
		jsonData = e.Data as JSONNode;
		string _tag = jsonData["content"]["tag"];

		// Tag 4 answers the cooldown request: only the timer and free count change, while purse
		// and rows stay as they are.
		if(_tag == "4" ) {
			CancelInvoke();
			coolTime = jsonData["content"]["remaintime"].AsInt;
			JSONArray _refreshTimes = jsonData["content"]["residue"] as JSONArray;
			setRefreshTimes("free", _refreshTimes);
			setCoolTime();
		}else {
			//设置玉灵
			_root.RefreshPurse(jsonData["content"]["purse"]);
			// int.Parse throws if jadesoul is missing or not a whole number, ending the handler
			// before any rows are built.
			jadesoulCount = int.Parse(jsonData["content"]["purse"]["jadesoul"]);
		JSONArray _dataArray = new JSONArray();
		_dataArray = jsonData["content"]["secretshoplist"] as JSONArray;
		jadesoulCount = int.Parse(jsonData["content"]["purse"]["jadesoul"]);
		Viewer.jadesoulCount.text = jadesoulCount.ToString();
		// The key is read as spelled, refrenshtype; a value of gold makes refresh ask for
		// confirmation first.
		refreshType = jsonData["content"]["refrenshtype"];
		coolTime = int.Parse(jsonData["content"]["remaintime"]);
		JSONArray _refreshTimes = new JSONArray();
		_refreshTimes = jsonData["content"]["residue"] as JSONArray;
		freeRefresh = _refreshTimes;
		setRefreshTimes(refreshType, _refreshTimes);

		JSONArray _itemArray = jsonData["content"]["itemlist"] as JSONArray;
		
		if (_itemArray != null) {
			//创建/替换物品
			_root.BagDataInc.analyseArrayDatas (_itemArray,false);            
		}
		
		switch(_tag) {
		case "1" :
			CancelInvoke();
			setCoolTime();
			initItemList(_dataArray);
			break;
		case "2" :
			JSONNode _rewardJsonArray = jsonData["content"]["rewards"];
			RewardData _data = new RewardData();
			_data.init(_root, _rewardJsonArray);
			
			Transform window = Instantiate(Viewer.RewardMC) as Transform;
			window.parent = Viewer.transform;
			window.localPosition = Vector3.zero;
			window.localScale = Vector3.one;
			
			C_RewardWindow RewardWindow = new C_RewardWindow();
			_root.MVCManagerInc.add_control("C_RewardWindow", RewardWindow);
			RewardWindow.Build(window.gameObject,transform);
			RewardWindow.Modeler.setInfo(_data);
			
			
			// Row i is updated from entry i of the new list, which matches only while the server
			// keeps the order initItemList used to build the rows.
			for(int i = 0; i < itemList.Count; i++) {
				C_MysticalShopItem _controler = itemList[i] as C_MysticalShopItem;
				JSONNode _dataJsonObejct = _dataArray[i];
				string _max = _dataJsonObejct["max"];
				_controler.Modeler.refreshButton(_max);
			}
			break;
		case "3" :
			initItemList(_dataArray);
			CancelInvoke();
			setCoolTime();
			break;
		}
	}
	}

	private void initItemList(JSONArray _jsonArray) {
		// Old rows are destroyed first, so repeated refreshes do not stack rows in the grid.
		destroyItemList ();
		for (int i = 0; i < _jsonArray.Count; i++) {
			Transform _itemInfo = Instantiate(Viewer.Item) as Transform;
			itemTranList.Add(_itemInfo);
			_itemInfo.parent = Viewer.Grid.transform;
			_itemInfo.localScale = Vector3.one;
			_itemInfo.gameObject.name = i.ToString();
			JSONNode _jsonData = new JSONClass();
			_jsonData = _jsonArray[i];
			string _costType = _jsonData["resourcetype"];
			string _needCost = _jsonData["needcost"];
			string _exchangeCount = _jsonData["max"];
			string _info = _jsonData["rewards"];
			int _index = i;
			C_MysticalShopItem _itemControler = new C_MysticalShopItem();
			_root.MVCManagerInc.add_control("C_MysticalShopItem ", _itemControler);
			_itemControler.Build(_itemInfo.gameObject, transform);
			_itemControler.Modeler.init(_info, _costType, _needCost, _exchangeCount, _index);
			itemList.Add(_itemControler);
		}
		// Reposition lays out the new children, then ResetPosition scrolls back to the start with
		// the new bounds.
		Viewer.Grid.Reposition();
		Viewer.ScrollView.ResetPosition();
		StartCoroutine(setItemTweeenPosition());
	}

	/// <summary>
	/// Starts each row's 0.3 s slide before waiting 0.08 × i seconds, so start times add up: rows 0
	/// and 1 start at once, row 2 at 0.08 s, row 3 at 0.24 s, row 4 at 0.48 s. Even rows slide to x
	/// 400 and odd rows to x 715, keeping their y.
	/// </summary>
	private IEnumerator setItemTweeenPosition() {
		for (int i = 0; i < itemTranList.Count;i++) {
			if(i % 2 == 0) {
				TweenPosition tp = 	TweenPosition.Begin(itemTranList[i].gameObject,0.3f,new Vector3(400, itemTranList[i].localPosition.y, 0));
				yield return new WaitForSeconds(0.08f * i);
				tp.animationCurve = new AnimationCurve(new Keyframe(0, 0, 2, 2), new Keyframe(1/1, 1, 0, 0));
			}else {
				TweenPosition tp = 	TweenPosition.Begin(itemTranList[i].gameObject,0.3f,new Vector3(715, itemTranList[i].localPosition.y, 0));
				yield return new WaitForSeconds(0.08f * i);
				tp.animationCurve = new AnimationCurve(new Keyframe(0, 0, 2, 2), new Keyframe(1/1, 1, 0, 0));
			}
		}
	}

	private void destroyItemList() {
		if (itemList != null) {
			for(int i = 0; i < itemList.Count;i++) {
				C_MysticalShopItem _item = itemList[i] as C_MysticalShopItem;
				_item.Destroy();
			}
			itemList.Clear();
			itemTranList.Clear();
			// DetachChildren takes the old transforms off the grid, so the next Reposition sees
			// only the new rows.
			Viewer.Grid.transform.DetachChildren();
		}
	}

	private void refresh() {
		// A gold refresh first shows a confirm panel whose confirm callback sends the request; any
		// other mode sends it at once.
		if (refreshType == "gold") {
			Transform _panel = Instantiate(Viewer.TipPanel) as Transform;
			_panel.parent = Viewer.transform.parent;
			_panel.localPosition = Vector3.zero;
			_panel.localScale = Vector3.one;
			TipPanel _tPanel = _panel.GetComponent<TipPanel>();
			_tPanel.init(_root.getLanguageByCode(10059), _root.getLanguageByCode(10546));
			_tPanel.confirm = goldRefresh;
		}else {
			JSONNode reqJson = new JSONClass ();
			reqJson ["code"] = "38-4";
			reqJson ["data"] ["sl"] = "3";
			_root.NetProxyInc.send_to_socket_php (reqJson);
		}
	}

	private void goldRefresh() {
		JSONNode reqJson = new JSONClass ();
		reqJson ["code"] = "38-4";
		reqJson ["data"] ["sl"] = "3";
		_root.NetProxyInc.send_to_socket_php (reqJson);
	}

	private void open_refine() {
		if (SceneConfig.instance().checkSystemOpen(SystemType.Refine, true)){
			UIConfJson _winConfObj  = _root.MVCConfig["Refine"]; 
			_root.MVCManagerInc.add_control_json(_winConfObj);
		}
	}

	private void setRefreshTimes(string _refreshType, JSONArray _refreshTimes) {
		if (_refreshType == "free") {
			// Free mode shows residue[0] and other modes residue[1]; the bracketed hex codes
			// colour the number green and the text after it white.
			Viewer.refreshInfo.text = _root.getLanguageByCode(10345) + "[00ff00] " + _refreshTimes[0] + " [ffffff]" + _root.getLanguageByCode(10255);
		}else {
			Viewer.refreshInfo.text = _root.getLanguageByCode(10346) + "[00ff00] " + _refreshTimes[1] + " [ffffff]" + _root.getLanguageByCode(10069);
		}

	}

	private void setCoolTime() {
		// -1 hides the countdown and shows the max free tip; any other value starts TimerCount
		// every second, with the first tick after one second.
		if (coolTime == -1) {
			Viewer.CoolTimeTips.SetActive(false);
			Viewer.MaxFreeTips.SetActive(true);
		}else {
		// 进入冷却时间
		InvokeRepeating ("TimerCount", 1, 1);
		Viewer.CoolTimeTips.SetActive(true);
		Viewer.MaxFreeTips.SetActive(false);
		}
	}

	//计时器
	private void TimerCount() {
		// Shows the current value, then counts down; with coolTime 3 the label reads 3, 2, 1, and
		// on the fourth tick the timer stops and request sl 4 is sent.
		if (coolTime == 0) {
			CancelInvoke ();
			JSONNode reqJson = new JSONClass ();
			reqJson ["code"] = "38-4";
			reqJson ["data"] ["sl"] = "4";
			_root.NetProxyInc.send_to_socket_php (reqJson);
		} else {
			Viewer.coolTime.text = StringUtil.getFormatTime(coolTime);
			coolTime--;
		}
	}

	//单击兑换是否删除物品兑换初始化
	private void setIsExchangeInit () {
		// Called by M_MysticalShopItem through the MVC manager just before an exchange request.
		returnType = 1;
	}
}
