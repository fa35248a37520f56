/*
 * Shows one day of the login reward. setInfo sets the day, the button state and the reward icons
 * once. refreshInfo is called again on later replies and only updates the button. A click asks the
 * parent panel, found by its control name, to claim this id, and only when the last state allowed
 * it.
 */
using UnityEngine;
using SimpleJSON;

public class M_TotalLoginRewardItem : ModelBase {

	public V_TotalLoginRewardItem Viewer;
	public C_TotalLoginRewardItem Controler;
	/// <summary>
	/// Set from state in refreshInfo; clicks are ignored while it is false.
	/// </summary>
	private bool canReceive;
	private string id;

	public void init(){
		Viewer.ReceiveBtn.onClick.Add(new EventDelegate(this, "on_click", new EventData(this, null)));
	}

	public void on_click(EventData e){
		if(canReceive){
			(_root.MVCManagerInc.get_model("C_TotalLoginReward") as M_TotalLoginReward).receviceReward(id);
		}
	}

	//{id, days, rewarddata, state: 可领取, rewardtime: 领取时间(>0 已领)}
	public void setInfo(JSONNode info){
		id = info["id"].Value;
		Viewer.Days.text = info["days"].Value;
		refreshInfo(info);
		// One icon per comma-separated reward, 100 units apart at 0.8 scale. For example, three
		// rewards land at x = 0, 100 and 200.
		string[] datas = info["rewarddata"].Value.Split(',');
		for(int i = 0; i < datas.Length; i++){
			Transform t = Object.Instantiate(Viewer.RewardItem) as Transform;
			t.parent = Viewer.ParentMc;
			t.localPosition = new Vector3(100 * i, 0, 0);
			t.localScale = new Vector3(0.8f, 0.8f, 0.8f);
			C_CommonIcon icon = new C_CommonIcon();
			icon.Build(t.gameObject, transform);
			icon.Modeler.setRewardInfo(datas[i]);
		}
		Viewer.ScrollView.ResetPosition();
	}

	/// <summary>
	/// When state is true the button shows text 10290 in normal colour. Otherwise it is greyed and
	/// shows 10202 when rewardtime &gt; 0, or 10290 when it is not.
	/// </summary>
	public void refreshInfo(JSONNode info){
		canReceive = info["state"].AsBool;
		if(canReceive){
			Viewer.ButtonLabel.text = _root.getLanguageByCode(10290);
			Viewer.Gray.ResetColor();
		}else{
			Viewer.ButtonLabel.text = _root.getLanguageByCode(info["rewardtime"].AsInt > 0 ? 10202 : 10290);
			Viewer.Gray.ChangeGrey();
		}
	}
}
