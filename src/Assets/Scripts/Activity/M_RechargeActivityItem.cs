/*
 * Drives one row of a recharge or spending activity list. setInfo stores the row id, fills the
 * labels, lets refreshInfo choose a button state from the server node and spawns one reward icon
 * per comma-separated entry. on_click then acts on the stored state.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;

public class M_RechargeActivityItem : ModelBase {

    public V_RechargeActivityItem Viewer;
    public C_RechargeActivityItem Controler;
	/// <summary>
	/// A value of 2 means the reward can be claimed and 1 opens the recharge screen. A value of 3
	/// greys the button and leaves clicks with no action.
	/// </summary>
	private int state;
	private string id;

	public void init(){
		Viewer.ReceiveBtn.onClick.Add (new EventDelegate(this, "on_click", new EventData(this, null)));
	}
	
	public void on_click(EventData e){
		if(state == 2){
			M_RechargeActivity model = _root.MVCManagerInc.get_model ("C_RechargeActivity") as M_RechargeActivity;
			if(model != null){
				model.receviceReward(id);
			}
		}else if(state == 1){
			C_Recharge control = new C_Recharge();
			_root.MVCManagerInc.add_control("C_Recharge",control);
		}
	}
	
	public void setInfo(JSONNode info,bool isCost){
		id = info ["id"].Value;
		Viewer.NeedGold.text = info["complete"].Value;
		if(isCost){
			Viewer.Title.text = _root.getLanguageByCode(10569);
		}
		refreshInfo (info, isCost);
		setRewardList(info["rewarddata"].Value);
	}
	
	public void refreshInfo(JSONNode info,bool isCost){
		// A true state flag wins. Otherwise a positive rewardtime greys the button, and only after
		// that does isCost choose between grey (spending) and recharge (1).
		bool b = info["state"].AsBool;
		if(b){
			state = 2;
			Viewer.ButtonLabel.text = _root.getLanguageByCode(10290);
		}else{
			int time = info["rewardtime"].AsInt;
			if(time > 0){
				state = 3;
				Viewer.ButtonLabel.text = _root.getLanguageByCode(10202);
				Viewer.Gray.ChangeGrey();
			}else{
				if(isCost){
					//花费活动
					state = 3;
					Viewer.ButtonLabel.text = _root.getLanguageByCode(10290);
					Viewer.Gray.ChangeGrey();
				}else{
					//充值活动
					state = 1;
					Viewer.ButtonLabel.text = _root.getLanguageByCode(10570);
				}
			}
		}
	}
	
	private void setRewardList(string _data){
		string[] _datas = _data.Split (',');
		for (int i=0; i<_datas.Length; i++) {
			Transform _i2 = (Transform)Instantiate (Viewer.RewardItem);
			_i2.parent = Viewer.ParentMc;
			_i2.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
			C_CommonIcon _c1 = new C_CommonIcon ();
			_c1.Build (_i2.gameObject, this.transform);
			_c1.Modeler.setRewardInfo (_datas [i]);
		}
		// The coroutine waits for the end of the frame, so the scroll view reset runs after the
		// icons above are created and parented.
		StartCoroutine (ResetPosition ());
	}
	
	IEnumerator ResetPosition(){
		yield return new WaitForEndOfFrame();
		Viewer.ScrollView.ResetPosition ();
	}
}
