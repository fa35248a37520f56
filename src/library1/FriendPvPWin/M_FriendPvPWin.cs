/*
 * Drives the result screen shown after a friend PvP win. init hooks up the four buttons and the
 * "18-20" reply listener. getFileContent then copies the selected point from the battle proxy
 * model, and that point's "code" decides two things: which buttons are visible, and where Comfirm
 * navigates. The FriendTeam button sends a "18-20" request for the opponent's squad and opens a
 * squad viewer when the reply arrives. Destroy removes the listener.
 */
using UnityEngine;
using SimpleJSON;

public class M_FriendPvPWin : ModelBase {
	public V_FriendPvPWin Viewer;
	public C_FriendPvPWin Controler;

	/// <summary>
	/// Stays null until getFileContent runs, so on_click's Comfirm branch relies on that call
	/// having happened first.
	/// </summary>
	private JSONNode SelectPointData;
	private int EnemyId;

	/// <summary>
	/// Set just before a "18-20" request and cleared by the first reply handled, so replies this
	/// model did not ask for are ignored.
	/// </summary>
	private bool viewOtherSquadListen;

	public M_FriendPvPWin() {
	}

	public void init(){
		Viewer.FriendTeam.onClick.Add(new EventDelegate(this,"on_click",new EventData(this,"FriendTeam")));
		Viewer.Replay.onClick.Add(new EventDelegate(this,"on_click",new EventData(this,"Replay")));
		Viewer.Report.onClick.Add(new EventDelegate(this,"on_click",new EventData(this,"Report")));
		Viewer.Comfirm.onClick.Add(new EventDelegate(this,"on_click",new EventData(this,"Comfirm")));

		// Paired with the remove call in Destroy; without it this model keeps receiving "18-20"
		// replies.
		EventCenter.instance ().asyn_add (this, "Php_18_20");
	}

	public void getFileContent(JSONNode data){
		SelectPointData = ((M_BattleProxy)_root.MVCManagerInc.get_model("C_BattleProxy")).SelectPointData;
		SetInfo();

		// Only code "14-15" shows the friend-team and report buttons; every other code hides both.
		switch ((string)SelectPointData["code"]){
		case "14-15":
			Viewer.FriendTeam.gameObject.SetActive(true);
			Viewer.Report.gameObject.SetActive(true);
			break;
		default:
			Viewer.FriendTeam.gameObject.SetActive(false);
			Viewer.Report.gameObject.SetActive(false);
			break;
		}
	}

	public void SetInfo(){
		EnemyId = (int)SelectPointData["friend_user_id"].AsInt;
	}

	public void getFriendInfo(){
		viewOtherSquadListen = true;

		JSONNode job = new JSONClass();
		job["code"] = "18-20";
		job["data"] = new JSONClass();
		// Concatenating with "" sends the id as a string.
		job["data"]["user_id"] = EnemyId + "";

		_root.NetProxyInc.send_to_socket_php(job, true);
	}

	public void Php_18_20(EventData e){
		if(!viewOtherSquadListen){ return; }
		viewOtherSquadListen = false;

		C_Squad controller = new C_Squad();
		controller.BuildViewOtherSquad();
		controller.ViewOtherModeler.initData(e.Data as JSONNode);
		// When the viewer confirms, onViewOtherSquadClose rebuilds the battle controller and shows
		// this screen again.
		controller.ViewOtherModeler.confirm = onViewOtherSquadClose;
	}

	public void on_click(EventData e){
		switch(e.Name){
		case "FriendTeam":
			// Ids of zero or below send no request.
			if(EnemyId > 0){
				getFriendInfo();
			}
			break;
		case "Replay":
			Controler.hide();
			M_Battle modeler = _root.MVCManagerInc.get_model("C_Battle") as M_Battle;
			modeler.replay();
			break;
		case "Report":
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10024));
			break;
		case "Comfirm":
			SceneConfig.instance().PlayMainAudio();

			// Any code other than these three only plays the audio and opens nothing.
			switch ((string)SelectPointData["code"]){
			case "14-15":
				_root.MVCManagerInc.add_control_json(_root.MVCConfig["Friend"]);
				break;
			case "46-5":
				_root.MVCManagerInc.add_control_json(_root.MVCConfig["GangFight"]);
				break;
			case "36-30":
				_root.MVCManagerInc.add_control_json(_root.MVCConfig["Guild"]);
				break;
			}

			break;
		}
	}

	void onViewOtherSquadClose(){
		C_Battle controller = new C_Battle();
		_root.MVCManagerInc.add_control("C_Battle", controller);

		Viewer.Self.SetActive(true);
	}

	public void Destroy() {
		EventCenter.instance ().remove (this, "Php_18_20");
	}
}
