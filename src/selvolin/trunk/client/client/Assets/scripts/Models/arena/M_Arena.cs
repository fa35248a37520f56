/*
 * Drives the arena screen: it wires the buttons of a V_Arena view, sends numbered requests through
 * the socket proxy, and fills the view when the matching Php_ events come back. Three tabs share
 * one scroll grid. The list and ranking responses fill it with C_ArenaItem rows, and the exchange
 * responses fill it with C_ArenaExchange rows. Each refill first destroys the rows held in
 * controlList. Fights left and buy cost are cached from the list and purchase responses, so the
 * plus button can decide locally whether to offer a purchase. Viewer must be assigned before init,
 * and Destroy undoes the event registrations made there.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class M_Arena : ModelBase {
	public V_Arena Viewer = null;
	public C_Arena Controler = null;

	/// <summary>
	/// Set by an arena row just before it requests a player's lineup; Php_18_20 ignores responses
	/// unless this is true and clears it after handling one.
	/// </summary>
	public bool viewOtherSquadListen;

	/// <summary>
	/// Index of the highlighted tab, starting at 0 for the arena list; setTab swaps styles relative
	/// to it.
	/// </summary>
	private int currentTab;

	/// <summary>
	/// Controls for the rows now in Viewer.Grid, from whichever tab filled it last; cleanList
	/// destroys them before each refill.
	/// </summary>
	private List<ControlBase> controlList;

	/// <summary>
	/// Fights left, computed as bought plus 5 minus fought; the plus button offers a purchase only
	/// when this is 0 or less.
	/// </summary>
	private int curTime;
	private int curBuyTime;
	private float buyCost;

	public M_Arena(){

	}

	public void init(){
		controlList = new List<ControlBase>();

		// Start on tab 0, with the same description, countdown and lucky-rank visibility that
		// choosing tab 0 sets in on_TabBtn_click.
		currentTab = 0;
		Viewer.Des.SetActive(true);
		Viewer.CountDown.gameObject.SetActive(true);
		Viewer.LuckyRankBtn.gameObject.SetActive(false);
		Viewer.ExchangePrestige.gameObject.SetActive(false);

		// Each tab button passes its own index as event data, which on_TabBtn_click casts back to
		// int.
		for(var i=0;i<Viewer.TabBtns.Length;i++){
			Viewer.TabBtns[i].onClick.Add(new EventDelegate(this, "on_TabBtn_click", new EventData(this,null,i)));
		}

		Viewer.BackBtn.onClick.Add( new EventDelegate(this, "on_BackBtn_click", new EventData(this, null)));
		Viewer.MailBtn.onClick.Add( new EventDelegate(this, "on_MailBtn_click", new EventData(this, null)));
		Viewer.LuckyRankBtn.onClick.Add( new EventDelegate(this, "on_LuckyRankBtn_click", new EventData(this, null)));
		Viewer.PlusBtn.onClick.Add( new EventDelegate(this, "on_PlusBtn_click", new EventData(this, null)));
		Viewer.LuckyRankCloseBtn.onClick.Add( new EventDelegate(this, "on_LuckyRankCloseBtn_click", new EventData(this, null)));

		// These event names match the handler methods below; Destroy must remove exactly the same
		// set.
		EventCenter.instance().asyn_add(this,"Php_28_1");
		EventCenter.instance().asyn_add(this,"Php_28_2");
		EventCenter.instance().asyn_add(this,"Php_28_3");
		EventCenter.instance().asyn_add(this,"Php_28_4");
		EventCenter.instance().asyn_add(this,"Php_28_5");
		EventCenter.instance().asyn_add(this,"Php_28_6");
		EventCenter.instance().asyn_add(this,"Php_18_20");

		// Show the purse from cached user info right away, then request the arena list (28-5) for
		// the initial tab; the grid stays empty until Php_28_5 arrives.
		setUserInfo();
		getArenaList();

		setRedInfo();
	}

	public void Destroy(){
		EventCenter.instance().remove(this,"Php_28_1");
		EventCenter.instance().remove(this,"Php_28_2");
		EventCenter.instance().remove(this,"Php_28_3");
		EventCenter.instance().remove(this,"Php_28_4");
		EventCenter.instance().remove(this,"Php_28_5");
		EventCenter.instance().remove(this,"Php_28_6");
		EventCenter.instance().remove(this,"Php_18_20");
	}

	private void setRedInfo(){
		JSONNode info = _root.RedModeulesInfo;
		// The red dot is left as it is when the mail entry is absent; otherwise it shows for any
		// count above zero.
		if(info["mail"] != null){
			bool v = info["mail"].AsInt > 0;
			Viewer.MailRedObj.SetActive(v);
		}
	}

	private void setUserInfo(){
		JSONNode info = _root.UserInfo;
		Viewer.Copper.text = info["copper"];
		Viewer.Gold.text = info["gold"];
		Viewer.Power.text = info["strength"];
		Viewer.ExchangePrestige.text = info["prestige"];
	}

	/*获取幸运排行榜*/
	private void getLuckyRanking(){
		JSONNode send_meg = new JSONClass();
		send_meg["code"] = "28-1";
		send_meg["data"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php(send_meg, true);
	}

	/*查看竞技场好友阵型*/
	private void Php_18_20(EventData _v){
		// Lineup replies can arrive when no arena row asked for one. Only a request flagged by
		// M_ArenaItem becomes a squad view, and the flag is cleared so the same reply is not shown
		// twice.
		if(!viewOtherSquadListen){
			return ;
		}
		viewOtherSquadListen = false;
		C_Squad Squad = new C_Squad();
		Squad.BuildViewOtherSquad();
		Squad.ViewOtherModeler.initData(_v.Data as JSONNode);
	}

	public void Php_28_1(EventData e){
		// Fills two tables of up to ten rows: last period's lucky ranks with names, and the
		// current period's ranks. Rows past the server's list are blanked so entries from an
		// earlier opening disappear. Example: three y_lucky entries fill rows 0 to 2 and clear
		// rows 3 to 9.
		JSONNode content = (e.Data as JSONNode)["content"];
		JSONArray ydata = content["y_lucky"] as JSONArray;
		int ylen = ydata.Count;
		int j = 0;
		for(;j<ylen;j++){
			Viewer.LastRanking[j].text = ydata[j]["yranking"];
			Viewer.LastRankName[j].text = ydata[j]["userinfo"]["nickname"];
			Viewer.LastRankReward[j].text = ydata[j]["luckyReward"];
		}
		for(;j<10;j++){
			Viewer.LastRanking[j].text = string.Empty;
			Viewer.LastRankName[j].text = string.Empty;
			Viewer.LastRankReward[j].text = string.Empty;
		}

		JSONArray tdata = content["t_lucky"] as JSONArray;
		int tlen = tdata.Count;
		j = 0;
		for(;j<tlen;j++){
			Viewer.NowRanking[j].text = tdata[j]["tranking"];
			Viewer.NowRankReward[j].text = tdata[j]["luckyReward"];
		}
		for(;j<10;j++){
			Viewer.NowRanking[j].text = string.Empty;
			Viewer.NowRankReward[j].text = string.Empty;
		}
		Viewer.LuckyRankObj.SetActive(true);
	}

	/*获取兑换列表*/
	private void getExchangeList(){
		JSONNode send_meg = new JSONClass();
		send_meg["code"] = "28-2";
		send_meg["data"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php(send_meg, true);
	}

	public void Php_28_2(EventData e){
		JSONArray dataList = (e.Data as JSONNode)["content"] as JSONArray;

		// Exchange items replace whatever rows the grid held, because the coroutine calls
		// cleanList first.
		StartCoroutine(initExchangeList(dataList));
	}

	/*兑换道具*/
	public void getExchangeProp(int id,int nums){
		// Sends the shop entry id and quantity under data; M_BuyProp calls this on confirm when an
		// exchange row opened it.
		JSONNode send_meg = new JSONClass();
		send_meg["code"] = "28-3";
		send_meg["data"] = new JSONClass();
		send_meg["data"]["shopid"].AsInt = id;
		send_meg["data"]["nums"].AsInt = nums;
		_root.NetProxyInc.send_to_socket_php(send_meg, true);
	}

	public void Php_28_3(EventData e){
		JSONNode content = (e.Data as JSONNode)["content"];
		// The response carries a refreshed exchange list, so the grid is rebuilt rather than
		// patched.
		StartCoroutine(initExchangeList(content["refresh"] as JSONArray));
		RewardData _rd = new RewardData ();
		_rd.init(_root, content["rewards"]);
		List<JSONNode> getRewardItems = _rd.getRewardItems ();
		// Only the first reward item is announced. Its name is wrapped in the color code for its
		// quality and closed with [-], then put into language string 10044 along with its count.
		if (getRewardItems.Count > 0){
			int color = getRewardItems[0]["info"]["color"].AsInt;
			string name = ColorBgUtil.getNameColorBgIndex(color) + (string)getRewardItems[0]["name"] + "[-]";
			string count = (string)getRewardItems[0]["count"];
			string str = _root.getLanguageByCode(10044);
			str = str.Replace("$X$",count).Replace("$N$",name);
			SceneConfig.instance ().show_systemTips(str);
		}
		// The purse is refreshed in shared state first, and setUserInfo then reads it back into
		// the labels.
		_root.RefreshPurse(content["purse"]);
		setUserInfo();
	}

	/*获取竞技场排行榜*/
	private void getArenaRanking(){
		JSONNode send_meg = new JSONClass();
		send_meg["code"] = "28-4";
		send_meg["data"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php(send_meg, true);
	}

	public void Php_28_4(EventData e){
		JSONNode content = (e.Data as JSONNode)["content"];
		Viewer.Ranking.text = content["my"]["tranking"];
		Viewer.Prestige.text = content["my"]["prestige"];
		Viewer.ExchangePrestige.text = content["my"]["prestige"];

		// mType 2 marks ranking rows, which M_ArenaItem colors by place and shows without a fight
		// button.
		StartCoroutine(initArenaList(content["top"] as JSONArray,content["my"]["tranking"].AsInt,2));
	}

	/*获取竞技场列表*/
	private void getArenaList(){
		JSONNode send_meg = new JSONClass();
		send_meg["code"] = "28-5";
		send_meg["data"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php(send_meg, true);
	}

	public void Php_28_5(EventData e){
		JSONNode content = (e.Data as JSONNode)["content"];
		Viewer.Ranking.text = content["my"]["tranking"];
		Viewer.Prestige.text = content["my"]["prestige"];
		Viewer.ExchangePrestige.text = content["my"]["prestige"];

		// Fights left comes from three server counters: with 2 bought and 4 fought, curTime is 2 +
		// 5 - 4 = 3. int.Parse throws if a field is missing or not numeric.
		int fightTime = int.Parse(content["fighttimes"].Value);
		curBuyTime = int.Parse(content["buytimes"].Value);
		buyCost = float.Parse(content["buycost"].Value);
		curTime = curBuyTime + 5 - fightTime;

		Viewer.CurLeaveTime.text = string.Format(_root.getLanguageByCode(1089),curTime+"");

		// mType 1 marks challenge rows; the row whose rank equals the player's own is highlighted
		// and loses its fight button.
		StartCoroutine(initArenaList(content["top"] as JSONArray,content["my"]["tranking"].AsInt,1));
	}
	
	public void on_BackBtn_click(EventData e){
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["Activity"]);
	}

	public void on_MailBtn_click(EventData e){

		// When the mail module is switched off, only a tip is shown and the red dot stays.
		bool _v = _root.Modules["mail"].AsBool;
		if (!_v){
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
			return;
		}
		C_Mail Mail = new C_Mail ();
		Mail.Modeler.setCurrentTab(1);
		_root.MVCManagerInc.add_control("C_Mail", Mail);
		Viewer.MailRedObj.SetActive(false);
		// Clearing the shared counter as well stops other readers of RedModeulesInfo from showing
		// the dot again.
		_root.RedModeulesInfo["mail"].AsInt = 0;
	}

	public void on_LuckyRankBtn_click(EventData e){
		getLuckyRanking();
	}

	public void on_LuckyRankCloseBtn_click(EventData e){
		Viewer.LuckyRankObj.SetActive(false);
	}

	/*道具兑换*/
	public void propExchangeClick(JSONNode info){
		// The buy dialog is parented under the NGUI root and registered as C_BuyProp, so it can
		// remove itself by that key. info must already carry the name that M_ArenaExchange.setInfo
		// copied in.
		Transform tempMc = Instantiate(Viewer.ExchangeProp) as Transform;
		tempMc.parent = _root.NGUIRoot.transform;
		tempMc.localPosition = Vector3.zero;
		tempMc.localScale = Vector3.one;

		C_BuyProp tempControl = new C_BuyProp ();
		_root.MVCManagerInc.add_control("C_BuyProp", tempControl);
		tempControl.Build(tempMc.gameObject, transform);
		tempControl.Modeler.setArenaInfo(info);
	}

	/*清理列表*/
	private void cleanList(){
		// Destroys every row control, then detaches the grid's children so the next Reposition
		// lays out only the new rows.
		int len = controlList.Count;
		ControlBase tempControl;
		for(var i=0;i<len;i++){
			tempControl = controlList[i];
			tempControl.Destroy();
		}
		controlList.Clear();
		Viewer.Grid.transform.DetachChildren();
	}

	/*初始化竞技场列表*/
	IEnumerator initArenaList(JSONArray datas,int rank,int mType){
		// Rows from any previous tab are cleared first, since all tabs share one grid.
		cleanList();
		int len = datas.Count;
		Transform parentMc = Viewer.Grid.transform;
		for(var i=0;i<len;i++){
			Transform tempMc = Instantiate(Viewer.ArenaItem) as Transform;
			tempMc.parent = parentMc;
			tempMc.localPosition = Vector3.zero;
			tempMc.localScale = Vector3.one;
			
			C_ArenaItem tempControl = new C_ArenaItem ();
			tempControl.Build(tempMc.gameObject, transform);
			tempControl.Modeler.setInfo(datas[i],rank,mType);
			controlList.Add(tempControl);
		}
		Viewer.Grid.Reposition();
		// The scroll view is reset only after the frame ends, once the repositioned rows are in
		// place.
		yield return new WaitForEndOfFrame();
		Viewer.ScrollView.ResetPosition();
	}

	IEnumerator initExchangeList(JSONArray datas){
		cleanList();
		int len = datas.Count;
		int nowlevel = _root.UserInfo["level"].AsInt;
		Transform parentMc = Viewer.Grid.transform;
		for(var i=0;i<len;i++){
			Transform tempMc = Instantiate(Viewer.ExchangeItem) as Transform;
			tempMc.parent = parentMc;
			tempMc.localPosition = Vector3.zero;
			tempMc.localScale = Vector3.one;
			
			C_ArenaExchange tempControl = new C_ArenaExchange ();
			tempControl.Build(tempMc.gameObject, transform);
			tempControl.Modeler.setInfo(datas[i],nowlevel);
			controlList.Add(tempControl);
		}
		Viewer.Grid.Reposition();
		yield return new WaitForEndOfFrame();
		Viewer.ScrollView.ResetPosition();
	}

	/*分页按钮*/
	public void on_TabBtn_click(EventData e){
		// Clicking the tab that is already selected does nothing, so no request is sent again.
		// Each case sends its tab's request and sets which header elements show: the countdown and
		// plus button for the list, the lucky-rank button for the ranking, and prestige without
		// the description for the exchange.
		int _v = (int)e.Data;
		if(_v != currentTab){
			setTab(_v);
			switch (_v) {
			case 0:
				getArenaList();
				Viewer.Des.SetActive(true);
				Viewer.CountDown.gameObject.SetActive(true);
				Viewer.LuckyRankBtn.gameObject.SetActive(false);
				Viewer.ExchangePrestige.gameObject.SetActive(false);
				Viewer.PlusBtn.gameObject.SetActive(true);
				break;
			case 1:
				getArenaRanking();
				Viewer.Des.SetActive(true);
				Viewer.CountDown.gameObject.SetActive(false);
				Viewer.LuckyRankBtn.gameObject.SetActive(true);
				Viewer.ExchangePrestige.gameObject.SetActive(false);
				Viewer.PlusBtn.gameObject.SetActive(false);
				break;
			case 2:
				getExchangeList();
				Viewer.Des.SetActive(false);
				Viewer.CountDown.gameObject.SetActive(false);
				Viewer.LuckyRankBtn.gameObject.SetActive(false);
				Viewer.ExchangePrestige.gameObject.SetActive(true);
				Viewer.PlusBtn.gameObject.SetActive(false);
				break;
			}
		}
	}

	private void setTab(int selectTab){
		// Swaps style between the old tab and the new one. The old tab takes the new tab's sprite
		// and label color, and the new tab takes the old tab's saved highlight. Example: going
		// from tab 0 to tab 2, tab 0 gets tab 2's plain style and tab 2 gets tab 0's highlighted
		// style. This relies on only the current tab holding the highlight.
		Color _labColor = Viewer.TabLabels[currentTab].color;
		string _sprite = Viewer.TabSprites[currentTab].spriteName;
		Viewer.TabSprites[currentTab].spriteName = Viewer.TabSprites[selectTab].spriteName;
		Viewer.TabLabels[currentTab].color = Viewer.TabLabels[selectTab].color;

		currentTab = selectTab;
		
		Viewer.TabSprites[currentTab].spriteName = _sprite;
		Viewer.TabLabels[currentTab].color = _labColor;
	}

	//购买
	private void on_PlusBtn_click(EventData e){
		// A purchase is offered only when no fights remain; the dialog text gets the cached cost
		// in $Y$ and an empty $X$.
		if(curTime > 0){
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10112));
		}else{
			Transform _panel = Instantiate(Viewer.TipsPanel) as Transform;
			_panel.parent = SceneConfig.instance().NGUIRoot;
			_panel.localScale = new Vector3(1,1,1);
			_panel.localPosition = new Vector3(0,0,0);
			TipPanel _tip = _panel.GetComponent<TipPanel>();
			// Confirming the tip panel sends the purchase request, and the result comes back
			// through Php_28_6.
			_tip.confirm = on_Confirm_Click;
			string _s = _root.getLanguageByCode (10113);
			_s = _s.Replace("$Y$",buyCost+" ").Replace("$X$",string.Empty);
			_tip.init (_root.getLanguageByCode (10059), _s);
		}
	}

	/*购买竞技场次数*/
	private void on_Confirm_Click () {
			JSONNode _data = new JSONClass();
			_data["code"] = "28-6";
			_data["data"] = new JSONClass();
			_root.NetProxyInc.send_to_socket_php(_data, true);
	}
	private void Php_28_6(EventData e){
		JSONNode content = (e.Data as JSONNode)["content"];
		// Applies the same fights-left formula as Php_28_5 to the counters returned after a
		// purchase, then refreshes the purse and labels.
		buyCost = float.Parse(content["buycost"].Value);

		int fightTime = int.Parse(content["fighttimes"].Value);
		curBuyTime = int.Parse(content["buytimes"].Value);
		buyCost = float.Parse(content["buycost"].Value);
		curTime = curBuyTime + 5 - fightTime;
		
		Viewer.CurLeaveTime.text = string.Format(_root.getLanguageByCode(1089),curTime+"");
		_root.RefreshPurse (content ["purse"]);
		setUserInfo ();
	}

	/// <summary>
	/// Lets callers outside this class redraw the purse labels from shared user info.
	/// </summary>
	public void RefreshPurse(){
		setUserInfo();
	}
}
