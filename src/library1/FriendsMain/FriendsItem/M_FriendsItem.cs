/*
 * Renders one row of the friends list and handles that row's buttons. SetUserInfo fills the labels
 * and picks the visible buttons from the tab state. The blue button sends "14-11" for this user,
 * and the other button sends "14-12" with the stored id. The green button forwards the user's
 * details to C_FriendsMain. setMore instead turns the row into a "more" button.
 */
using UnityEngine;
using SimpleJSON;

public class M_FriendsItem : ModelBase {
	public V_FriendsItem Viewer;
	public C_FriendsItem Controler;

	private int index;
	private int TabState;
	private string UserId;
	private string UserName;
	private string UserGender;
	private int PowerId;
	private int DaysNum;
	private int onLine;

	/// <summary>
	/// Cleared by sendState(false) or oneKeySend; only sendState(true) sets it back, and that does
	/// not restore the colours.
	/// </summary>
	private bool canSend = true;
	/// <summary>
	/// Every row listens for "14-11", so each one hears every reply; this flag lets only the row
	/// that sent react.
	/// </summary>
	private bool SendThis;

	public M_FriendsItem() {
	}

	public void init(){
		Viewer.GreenBtn.onClick.Add(new EventDelegate(this, "on_GreenBtn_click", new EventData(this, null)));
		Viewer.BlueBtn.onClick.Add(new EventDelegate(this, "on_BlueBtn_click", new EventData(this, null)));
		Viewer.MoreFriend.onClick.Add(new EventDelegate(this, "on_More_click", new EventData(this, null)));
		Viewer.OtherBtn.onClick.Add(new EventDelegate(this, "on_Other_click", new EventData(this,null)));

		EventCenter.instance().asyn_add(this, "Php_14_11");
	}
	
	public void sendPower() {
		JSONNode job = new JSONClass();
		job["code"] = "14-11";
		job["data"] = new JSONClass();
		job["data"]["friend_user_id"] = UserId;
		_root.NetProxyInc.send_to_socket_php(job, true);
	}

	public void getPower(){
		JSONNode job = new JSONClass();
		job["code"] = "14-12";
		job["data"] = new JSONClass();
		job["data"]["user_endurance_id"] = PowerId + "";
		_root.NetProxyInc.send_to_socket_php(job, true);
	}

	public void sendState(bool sendState){
		canSend = sendState;

		if(!canSend){
			Viewer.BlueSprite.color = Color.blue;
			Viewer.BlueBtnSprite.color = Color.blue;
		}
	}

	public void Php_14_11(EventData e){
		if(SendThis) {
			SendThis = false;
			Viewer.BlueBtnSprite.color = Color.blue;
			Viewer.BlueSprite.color = Color.blue;
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10167));
		}
	}

	public void SetUserInfo(JSONNode info, int mIndex, int state){
		index = mIndex;
		TabState = state;
		JSONNode data = info;
		Viewer.Power.text = (string)data["strength"];
		Viewer.Level.text = (string)data["level"];
		Viewer.Name.text = (string)data["nickname"];
		// A gender of "0" gets one name colour; any other value gets the other.
		if((string)data["gender"] + "" == "0") {
			Viewer.Name.color = new Color(0.003921569f, 0.827451f, 0.92156863f, 1);
		} else {
			Viewer.Name.color = new Color(0.85882354f, 0.30980393f, 0.8784314f, 1);
		}
		Viewer.State.text = "";
		SetButton(TabState);
		// Appending "" keeps the stored strings non-null even if the cast yields null.
		UserId = (string)info["user_id"] + "";
		UserName = (string)info["nickname"] + "";
		UserGender = (string)info["gender"] + "";
		// PowerId and the elapsed-time text are set only on tab 2 rows that carry an "id".
		if(info["id"] != null && state == 2) {
			PowerId = info["id"].AsInt;
			formatTime(info["passTime"].AsInt);
		}
		if(state == 0) {
			onLine = info["socketid"].AsInt;
			judgeState(onLine);
		}
	}

	public void setMore(int mIndex){
		index = mIndex;
		SetMoreBtn();
	}

	public void on_GreenBtn_click(EventData e){
		JSONNode job = new JSONClass();
		// Tab 2 sends nothing, and only tab 0 includes the user name.
		if(TabState == 0) {
			job["UserId"] = UserId;
			job["Tab"] = "Friends";
			job["UserName"] = UserName;
			job["UserGender"] = UserGender;
			_root.MVCManagerInc.send("C_FriendsMain", "Tab_Alert_panel", job);
		}
		if(TabState == 1) {
			job["UserId"] = UserId;
			job["Tab"] = "Recommend";
			job["UserGender"] = UserGender;
			_root.MVCManagerInc.send("C_FriendsMain","Tab_Alert_panel",job);
		}
		if(TabState == 3) {
			job["UserId"] = UserId;
			job["Tab"] = "Black";
			job["UserGender"] = UserGender;
			_root.MVCManagerInc.send("C_FriendsMain","Tab_Alert_panel",job);
		}

	}

	public void on_BlueBtn_click(EventData e){
		if(TabState == 0 && canSend) {
			sendPower();
			SendThis = true;
		}
	}

	public void on_Other_click(){
		getPower();
	}

	public void on_More_click(EventData e){
		_root.MVCManagerInc.send("C_FriendsMain", "More_Friend",null);
	}

	/// <summary>
	/// Buttons are only ever activated here, never hidden, so a row reused with a new state keeps
	/// the buttons from earlier calls.
	/// </summary>
	public void SetButton(int State){
		if(State == 0) {
			Viewer.GreenBtnLabel.text = _root.getLanguageByCode(10168);
			Viewer.GreenBtn.gameObject.SetActive(true);
			Viewer.BlueBtn.gameObject.SetActive(true);
		}
		if(State == 1) {
			Viewer.GreenBtnLabel.text = _root.getLanguageByCode(10169);
			Viewer.GreenBtn.gameObject.SetActive(true);
		}
		if(State == 2) {
			Viewer.OtherBtn.gameObject.SetActive(true);
		}
		if(State == 3) {
			Viewer.GreenBtnLabel.text = _root.getLanguageByCode(10170);
			Viewer.GreenBtn.gameObject.SetActive(true);
		}

	}

	public void SetMoreBtn(){
		Viewer.UserInfo.gameObject.SetActive(false);
		Viewer.MoreFriend.gameObject.SetActive(true);
	}

	public void formatTime(int Seconds){
		// Integer division truncates, e.g. 200000 s gives 55 h, then 2 days, which selects the
		// third text.
		DaysNum = (int)Seconds / 3600 / 24;
		Viewer.State.color = Color.green;
		if(DaysNum == 0) {
			Viewer.State.text = _root.getLanguageByCode(10171);
		} else if(DaysNum == 1) {
			Viewer.State.text = _root.getLanguageByCode(10172);
		} else if(DaysNum == 2) {
			Viewer.State.text = _root.getLanguageByCode(10173);
		} else if(DaysNum >= 3) {
			Viewer.State.text = _root.getLanguageByCode(10174);
		}
		Viewer.State.gameObject.SetActive(true);
	}

	/// <summary>
	/// Only socketid 0 or 1 set a text; any other value leaves State empty, as SetUserInfo set it.
	/// </summary>
	public void judgeState(int state){
		if(state == 0) {
			Viewer.State.color = Color.gray;
			Viewer.State.text = _root.getLanguageByCode(10175);
		}
		if(state == 1) {
			Viewer.State.color = Color.green;
			Viewer.State.text = _root.getLanguageByCode(10176);
		}
	}

	/// <summary>
	/// Has the same effect as sendState(false), applied to every row at once by the caller.
	/// </summary>
	public void oneKeySend(){
		canSend = false;
		Viewer.BlueBtnSprite.color = Color.blue;
		Viewer.BlueSprite.color = Color.blue;
	}
	
	public void Destroy() {
		EventCenter.instance().remove(this, "Php_14_11");
	}
}
