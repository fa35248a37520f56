/*
 * Runs the treasure rob list screen. setInfo takes the server reply, stores the truce countdown,
 * refreshes currency labels, starts or stops the one-second timer and rebuilds the opponent rows,
 * reusing earlier row controls. It also keeps the last battle request that rows store through
 * setBattleParam, for getBattleParam to return. Refresh asks the treasure model for a new list,
 * and back removes this control.
 */
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class M_TreasureRobList : ModelBase
{
	public V_TreasureRobList Viewer;
	public C_TreasureRobList Controler;

	private List<C_TreasureRobItem> controlList;

	/// <summary>
	/// Seconds left in the truce; timecount shows the value and then decrements it each second.
	/// </summary>
	private int remaintime;
	private JSONNode battleParam;
	public M_Treasure parent;

	// Use this for initialization
	public void init(){
		controlList = new List<C_TreasureRobItem>();
		Viewer.BackBtn.onClick.Add (new EventDelegate(this, "on_back_click", new EventData (this)));
		Viewer.RefreshBtn.onClick.Add (new EventDelegate(this, "on_RefreshBtn_click", new EventData (this)));
	}

	public void setUserInfo(){
		JSONNode info = _root.UserInfo;
		Viewer.Copper.text = info ["copper"];
		Viewer.Gold.text = info ["gold"];
		Viewer.Power.text = info ["strength"];
		Viewer.Endrance.text = info ["endurance"] + "/" + info ["endurancedata"] [2];
	}

	private void setRobInfo(){
		if (remaintime > 0) {
			// The IsInvoking check stops a repeated setInfo or setRemainTime from starting a
			// second timer, which would count down twice as fast.
			if(!IsInvoking("timecount")){
				InvokeRepeating("timecount", 0.0f, 1.0f);
			}
		}else{
			Viewer.FreeTime.text = string.Empty;
			CancelInvoke();
		}
	}

	private void timecount(){
		if (remaintime <= 0) {
			Viewer.FreeTime.text = string.Empty;
			CancelInvoke();
			return;
		}
		// At 65 the label shows text 10492 plus the formatted 65 and the value becomes 64; the
		// label clears one tick after reaching 0.
		Viewer.FreeTime.text = _root.getLanguageByCode (10492) + StringUtil.getFormatTime (remaintime);
		remaintime--;
	}

	public void on_back_click(EventData e){
		_root.MVCManagerInc.del_control("C_TreasureRobList");
	}

	public void on_RefreshBtn_click(EventData e){
		(_root.MVCManagerInc.get_model("C_Treasure") as M_Treasure).getRobList();
	}

	public void setInfo(JSONNode info){
		JSONArray robLists = info["armylist"] as JSONArray;
		remaintime = info ["userinfo"]["truceremainseconds"].AsInt;
		setUserInfo ();
		setRobInfo ();
		setList(robLists);
	}

	public void setRemainTime(int remainTime){
		remaintime = remainTime;
		setRobInfo ();
	}

	private void setList(JSONArray listdata){
		int count = listdata.Count;
		int c = controlList.Count;
		Transform myParent = Viewer.Grid.transform;
		Transform item;
		C_TreasureRobItem control;
		int i;
		//刷新数据
		for(i = 0; i < count; i++){
			// Rows up to the old count reuse existing controls; later rows clone RobItem under the
			// grid and get parent set before setInfo reads it.
			if(i < c){
				control = controlList[i];

			}else{
				item = GameObject.Instantiate(Viewer.RobItem) as Transform;
				item.parent = myParent;
				item.localPosition = Vector3.zero;
				item.localScale = Vector3.one;

				control = new C_TreasureRobItem();
				control.Build(item.gameObject, transform);
				control.Modeler.parent = this;

				controlList.Add(control);
			}

			control.Modeler.setInfo(listdata[i]);
		}

		//销毁多余实例
		c--;
		for(;c >= i;c--){
			controlList[c].Destroy();
			controlList.RemoveAt(c);
		}
		// Layout and scroll are reset after rows are added or removed, so they match the final
		// set.
		Viewer.Grid.Reposition();
		Viewer.ScrollView.ResetPosition ();
	}

	public void setBattleParam(JSONNode _param){
		battleParam = _param;
	}
	
	public JSONNode getBattleParam(){
		return battleParam;
	}
}
