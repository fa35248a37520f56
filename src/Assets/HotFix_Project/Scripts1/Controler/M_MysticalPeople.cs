/*
 * Runs a screen driven by socket messages with code "38-5". init sends a type "1" request, and
 * every reply arrives in Php_38_5. The reply either shows an opened panel, with item rows and two
 * countdowns, or a preview panel with six fixed icons. Button handlers send the same code with
 * type "2" (confirm buy), "3" (with a row index) or "4" (refresh), and their replies come back
 * through the same handler, which branches on "tag". itemList and itemTranList are parallel lists
 * that setItemList fills and destroyItem empties together.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using SimpleJSON;

public class M_MysticalPeople : ModelBase {
    
	public C_MysticalPeople Controler;
	public V_MysticalPeople Viewer;
	/// <summary>
	/// Index i here matches index i in itemList: the row's transform here, its controller there.
	/// </summary>
	private List<Transform> itemTranList = new List<Transform> ();
	private ArrayList itemList = new ArrayList ();
	private string _status;
	private TipPanel _tipPanel;
	/// <summary>
	/// Seconds left; CountTimer shows this value, then lowers it by one on each tick.
	/// </summary>
	private int _leftTime;
	private int _refreshTime;
	private string tag;
	/// <summary>
	/// Each id becomes an icon with the data string "3|id|1".
	/// </summary>
	private string[] previewId = new string[]{
		"410013",
		"410015",
		"410017",
		"410018",
		"410012",
		"410019"
	};
    /// <summary>
    /// Listeners are registered before sendMessage, so the reply to the initial request has a
    /// handler; Destroy removes the same two events and releases the texture key loaded here.
    /// </summary>
    public void init() {
        EventCenter.instance().asyn_add(this, "Php_38_5");
        EventCenter.instance().asyn_add(this, "Php_38_5_error");
        Viewer.PreviewBuyForeverBtn.onClick.Add(new EventDelegate(this, "preview_buy_forever"));
        Viewer.RefreshBtn.onClick.Add(new EventDelegate(this, "refresh_on_click"));
        Viewer.BuyForeverBtn.onClick.Add(new EventDelegate(this, "preview_buy_forever"));
        sendMessage();
        //默认头像
        SceneConfig.instance().LoadTexture("DialogHead/385", "MysticalPeople");
    }

    public void Destroy()
    {
        EventCenter.instance().remove(this, "Php_38_5");
        EventCenter.instance().remove(this, "Php_38_5_error");
        //释放默认头像
        SceneConfig.instance().ReleaseTexture("MysticalPeople");
    }

	private void sendMessage() {
		JSONNode reqJson = new JSONClass ();
		reqJson ["code"] = "38-5";
		reqJson ["data"] ["type"] = "1";
		_root.NetProxyInc.send_to_socket_php (reqJson);
	}

	// 神秘商人请求返回
	public void Php_38_5(EventData e) {
		JSONNode jsonData = new JSONClass ();
		jsonData = e.Data as JSONNode;
		// Status is compared as the string "true"; any other value, including a missing field,
		// shows the preview panel.
		_status = jsonData ["content"] ["status"];
		string _jadedoul = jsonData ["content"] ["purse"] ["jadesoul"];
		JSONArray _dataArray = new JSONArray ();
		_dataArray = jsonData ["content"] ["secretbusinessman"] as JSONArray;
		tag = jsonData ["content"] ["tag"];
		if (_status == "true") {
			// 已开通
			Viewer.HasOpenPanel.gameObject.SetActive(true);
			Viewer.PreviewPanel.gameObject.SetActive(false);
			Viewer.OpenJadesoul.text = _jadedoul;
			_leftTime = int.Parse(jsonData["content"]["leavetime"]);
			_refreshTime = int.Parse(jsonData["content"]["refrenshtime"]);
			// Tags "1" and "2" start the timer and rebuild the rows. Tag "3" shows a reward window
			// and updates the existing rows without rebuilding them. Tag "4" rebuilds the rows but
			// leaves the timer alone. Any other tag only switches panels.
			switch(tag) {
			case "1" :
				// Delay 0 and repeat 1, so the first tick runs at once and later ticks run every
				// second.
				InvokeRepeating("CountTimer", 0, 1);
				setItemList(_dataArray);
				break;
			case "2" :
				InvokeRepeating("CountTimer", 0, 1);
				setItemList(_dataArray);
				break;
			case "3" :
				JSONNode _rewardJsonArray = jsonData["content"]["rewards"];
				RewardData _data = new RewardData();
				_data.init(_root, _rewardJsonArray);

				Transform window = Instantiate(Viewer.RewardMC) as Transform;
				window.parent = Viewer.transform;
				window.localPosition = Vector3.zero;
				window.localScale = Vector3.one;

				C_RewardWindow RewardWindow = new C_RewardWindow();
				_root.MVCManagerInc.add_control("C_RewardWindow", RewardWindow);
				RewardWindow.Build(window.gameObject, transform);
				RewardWindow.Modeler.setInfo(_data);

				// Rows are matched to the reply by position, so itemList[i] gets the "max" value
				// of _dataArray[i].
				for(int i = 0; i < itemList.Count; i++) {
					C_MysticalPeopleItem _controler = itemList[i] as C_MysticalPeopleItem;
					JSONNode _dataJsonObejct = _dataArray[i];
					string _max = _dataJsonObejct["max"];
					_controler.Modeler.refreshButton(_max);
				}
				break;
			case "4" :
				setItemList(_dataArray);
				break;
			}
		}else {
			// 未开通
			Viewer.HasOpenPanel.gameObject.SetActive(false);
			Viewer.PreviewPanel.gameObject.SetActive(true);
			Viewer.PreviewJadesoul.text = _jadedoul;
			setPreviewItemList();
		}
	}

	private void Php_38_5_error(EventData e) {
		
	}

	/// <summary>
	/// The six icons are all added first; then the grid lays them out, and the scroll view is reset
	/// to match.
	/// </summary>
	private void setPreviewItemList() {
		for (int i = 0; i < previewId.Length; i++) {
			Transform info = Instantiate(Viewer.PreviewItem) as Transform;
			info.parent = Viewer.PreviewGrid.transform;
			info.localScale = Vector3.one;
			C_CommonIcon _info = new C_CommonIcon();
			_info.Build(info.gameObject, transform);
			string _id = previewId[i];
			string[] _dataItem = new string[]{
				"3",_id,"1"
			};
			string _data = string.Join("|", _dataItem);
			_info.Modeler.setRewardInfo(_data);
		}
		Viewer.PreviewGrid.Reposition();
		Viewer.PreviewScrollView.ResetPosition();
	}

	private void setItemList(JSONArray jsonArray) {
		// Clears the rows from an earlier reply so they are not shown twice.
		destroyItem ();
		for (int i = 0; i < jsonArray.Count;i++) {
			JSONNode _json = new JSONClass();
			_json = jsonArray[i];
			Transform info = Instantiate(Viewer.Item) as Transform;
			info.parent = Viewer.Grid.transform;
			info.localScale = Vector3.one;
			itemTranList.Add(info);
			C_MysticalPeopleItem _controler = new C_MysticalPeopleItem();
			_controler.Build(info.gameObject, transform);
			_controler.Modeler.setInfo(_json, i);
			itemList.Add(_controler);
		}
		Viewer.Grid.Reposition();
		Viewer.ScrollView.ResetPosition();
		// The coroutine slides rows to x=482 one after another, 0.15s apart; four rows take about
		// 0.6s.
		StartCoroutine(setItemListAnimation());
	}

	private IEnumerator setItemListAnimation() {
		for (int i = 0; i < itemTranList.Count;i++) {
			// Each row keeps its current y, so the rows move only sideways, from wherever the grid
			// placed them.
			TweenPosition tp =  TweenPosition.Begin(itemTranList[i].gameObject,0.15f,new Vector3(482f, itemTranList[i].localPosition.y, 0f));
			yield return new WaitForSeconds(0.15f);
		}
	}

	public void on_click_change(int index) {
		JSONNode reqJson = new JSONClass ();
		reqJson ["code"] = "38-5";
		reqJson ["data"] ["type"] = "3";
		// The index is sent as a string inside "data".
		reqJson ["data"] ["index"] = index.ToString();
		_root.NetProxyInc.send_to_socket_php (reqJson);
	}

	private void refresh_on_click() {
		JSONNode reqJson = new JSONClass ();
		reqJson ["code"] = "38-5";
		reqJson ["data"] ["type"] = "4";
		_root.NetProxyInc.send_to_socket_php (reqJson);
	}

	private void destroyItem() {
		if (itemList == null) {
			return;
		}
		for (int i = 0; i < itemList.Count;i++) {
			C_MysticalPeopleItem _item = itemList[i] as C_MysticalPeopleItem;
			// Reads itemTranList by itemList's index, so both lists must hold the same number of
			// entries.
			Destroy(itemTranList[i].gameObject);
			_item.Destroy();
		}
		itemTranList.Clear();
		itemList.Clear();
		// Unity's Destroy is deferred to the end of the frame, so detaching keeps the old rows out
		// of the next Grid.Reposition.
		Viewer.Grid.transform.DetachChildren();
	}

	/// <summary>
	/// The panel is parented to the NGUI root, not to this view, at the origin with scale 1.
	/// </summary>
	private TipPanel showTipPanel() {
		Transform _panel = Instantiate(Viewer.TipPanel) as Transform;
		_panel.parent = SceneConfig.instance().NGUIRoot;
		_panel.localScale = new Vector3(1f, 1f, 1f);
		_panel.localPosition = new Vector3(0f, 0f, 0f);
		TipPanel _tPanel = _panel.GetComponent<TipPanel>();
		
		return _tPanel;
	}

	/// <summary>
	/// Example: with _leftTime at 2, the ticks show 2, then 1, then hide the panel. Once both
	/// counters reach 0, CancelInvoke stops all Invoke calls on this component.
	/// </summary>
	private void CountTimer() {
		if (_leftTime <= 0) {
			Viewer.OpenLeftTimePanel.gameObject.SetActive(false);
		}else {
			Viewer.OpenLeftTimePanel.gameObject.SetActive(true);
			Viewer.OpenLeftTime.text = StringUtil.getFormatTime(_leftTime);
			_leftTime--;
		}
		if (_refreshTime <= 0) {
			Viewer.OpenRefreshTime.text = "00:00";
		}else {
			Viewer.OpenRefreshTime.text = StringUtil.getFormatTime(_refreshTime);
			_refreshTime--;
		}
		if (_leftTime <= 0 && _refreshTime <= 0) {
			CancelInvoke();
		}
	}

	/// <summary>
	/// The preview and opened-panel buy buttons both open this confirm dialog; its title and text
	/// come from language codes.
	/// </summary>
	private void preview_buy_forever(){
		_tipPanel = showTipPanel();
		string _content = _root.getLanguageByCode(10359);
		_tipPanel.init(_root.getLanguageByCode(10059), _content);
		// Confirm passes "buy" data, while Cancel and Close both pass "cancel" and go to the same
		// handler.
		_tipPanel.ConfirmBtn.onClick.Add (new EventDelegate (this, "preview_buy_confirm", new EventData(this, "buy")));
		_tipPanel.CancelBtn.onClick.Add (new EventDelegate (this, "preview_buy_cancel", new EventData(this, "cancel")));
		_tipPanel.CloseBtn.onClick.Add (new EventDelegate (this, "preview_buy_cancel", new EventData(this, "cancel")));
	}

	private void preview_buy_confirm(EventData e){
		JSONNode _reqJson = new JSONClass ();
		_reqJson ["code"] = "38-5";
		_reqJson ["data"] ["type"] = "2";
		_root.NetProxyInc.send_to_socket_php (_reqJson);
	}

	private void preview_buy_cancel(EventData e){
		// Closes the panel through its own handler, then drops the reference.
		_tipPanel.on_Close_Click (e);
		_tipPanel = null;
	}
}
