/*
 * Shows one mystery-layer entry. setInfo fills its labels, looks up the army name in sg_army and
 * starts a per-second countdown. A click sends a 33-7 battle request carrying that name and the
 * entry index.
 */
using UnityEngine;
using SimpleJSON;

public class TrialMysteryItem : ModelBase {

	public UISprite nation;
	public UILabel challengeTimes;
	public UILabel leftTime;
	public MVCEventTrigger challengeBtn;
	public UILabel Layer;

	public MainCore root;
	int coolTime;
	int armyId;
	string armyName;
	int index;

	#region init
	public void init(){
		challengeBtn.onClick.Add (new EventDelegate(this,"on_click"));
		EventCenter.instance().asyn_add(this,"Php_33_7");

		_root = SceneConfig.instance ()._root;
	}
	#endregion

	public void setInfo(int _armyId, int _challengeTimes, int _leftTime, int _index){
		index = _index;
		armyId = _armyId;
		challengeTimes.text = _challengeTimes.ToString ();
		coolTime = _leftTime;

		if (coolTime == 0) {
			leftTime.text = "00:00:00";
		} else {
			// This runs at once and then every second, and TimerCount stops it when coolTime runs
			// out.
			InvokeRepeating ("TimerCount", 0, 1);
		}

		string sql = "SELECT * FROM sg_army WHERE id="+_armyId;
		SQLiteQuery qr = new SQLiteQuery (_root.ConnDBInc.DB, sql); 
		int i = 0;
		// If several rows match, the last name wins. If none match, armyName keeps its earlier
		// value.
		while (qr.Step()) {
			armyName = qr.GetString ("name");
			i++;
		}
		qr.Release (); 

		Layer.text = armyName;
	}

	public void destroy(){
		DestroyImmediate (this.gameObject);
	}

	#region ui listener
	void on_click(){
		var resendData = new JSONClass ();
		resendData ["code"] = "33-7";
		resendData ["round"].AsInt = 1;
		resendData ["name"]= armyName;
		resendData ["index"]= index+"";
		_root.MVCManagerInc.send("C_BattleProxy","get_data", resendData);
		EventCenter.instance().asyn_send(this,"checkNextNode",null);
	}
	#endregion

	#region delay invoke
	/// <summary>
	/// With coolTime 2 the label shows 2, then 1, then 00:00:00 on the third tick. CancelInvoke
	/// stops every pending invoke on this component.
	/// </summary>
	void TimerCount(){
		if (coolTime <= 0) {
			leftTime.text = "00:00:00";
			CancelInvoke ();
		} else {
			leftTime.text = StringUtil.getFormatTime(coolTime);
		}
		coolTime--;
	}
	#endregion
}
