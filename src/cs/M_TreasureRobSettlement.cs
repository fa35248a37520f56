/*
 * Shows the result of a rob. setInfo picks one of three panels: rob succeeded, fight won but
 * nothing taken, or fight lost. It then lists one reward row per attempt and refreshes the
 * treasure model and the rob list's currency labels. Confirm either opens a reward window with the
 * stored lucky info and continues when it closes, or, after a lost fight, continues at once.
 * Continuing returns to the treasure screen after a successful rob, otherwise to the rob list.
 */
using SimpleJSON;
using UnityEngine;

public class M_TreasureRobSettlement : ModelBase
{
	public V_TreasureRobSettlement Viewer;
	public C_TreasureRobSettlement Controler;
	private string multiluckyinfo;

	private bool robResult;
	private bool fightResult;

	// Use this for initialization
	public void init(){
		Viewer.ConfirmBtn.onClick.Add (new EventDelegate (this, "on_ConfirmBtn_click", new EventData (this)));
	}

	//robResult : if rob successful
	//fightResult : if fight successful
	public void setInfo(bool _fightResult, bool _robResult, int robCount, string robItemId, string luckyInfo, JSONNode fixedResource){
		robResult = _robResult;
		fightResult = _fightResult;
		multiluckyinfo = luckyInfo;
		// Only the success panel is set both ways; the two failure panels are only switched on
		// here.
		Viewer.RobSuccessObj.SetActive (robResult);
		string itemName = string.Empty;
		if(robResult){
			Viewer.RobCount.text = robCount.ToString();

			JSONNode itemInfo = _root.BagDataInc.getItemInfoById(robItemId);
			// If the item isn't found, itemName stays empty, so every reward row shows an empty
			// name.
			if(itemInfo != null){
				itemName = itemInfo["name"].Value;
				Viewer.RobName.text = itemName;
			}
			
		}else{
			
			if(fightResult){
				Viewer.RobFailureObj.SetActive(true);
				Viewer.RobCount1.text = robCount.ToString();
			}else{
				Viewer.FightFailureObj.SetActive(true);
				Viewer.ButtonLabel.text = _root.getLanguageByCode(10331);
				Viewer.Tips.text = _root.getLanguageByCode(10660);
			}

		}

		setCountReward (robCount, fixedResource, robResult, itemName);

		int currentIndex = (_root.MVCManagerInc.get_model("C_Treasure") as M_Treasure).getCurrentIndex();
		(_root.MVCManagerInc.get_model("C_Treasure") as M_Treasure).refreshInfo(currentIndex);

		(_root.MVCManagerInc.get_model("C_TreasureRobList") as M_TreasureRobList).setUserInfo();
	}

	private void setCountReward(int count, JSONNode fixedResource, bool result, string rewardName){
		string copper = fixedResource ["copper"].Value;
		string exp = fixedResource["exp"].Value;
		string cost = fixedResource ["endurance"].Value;
		bool lastResult;
		
		C_TreasureRobSettlementItem control;
		Transform item;
		// Rows are numbered from 1 and all show the same copper, exp and endurance; with count 3
		// and success, only row 3 shows the reward.
		for(int i = 1; i <= count; i++){
			lastResult = i == count && result;
			item = GameObject.Instantiate(Viewer.Item) as Transform;
			item.parent = Viewer.Grid;
			item.localScale = Vector3.one;
			item.localPosition = Vector3.zero;
			
			control = new C_TreasureRobSettlementItem();
			control.Build(item.gameObject, transform);
			control.Modeler.setInfo(i, copper, exp, cost, lastResult, rewardName);
		}
		Viewer.ScrollView.ResetPosition ();
	}

	public void on_ConfirmBtn_click(EventData e){
		if (fightResult) {
			Viewer.gameObject.SetActive(false);
			Transform rewardMC = GameObject.Instantiate (Viewer.SignInRewardMC) as Transform;
			rewardMC.parent = _root.NGUIRoot;
			rewardMC.localPosition = Vector3.zero;
			rewardMC.localScale = Vector3.one;
			
			C_RewardWindow reward = new C_RewardWindow ();
			_root.MVCManagerInc.add_control ("C_RewardWindow", reward);
			reward.Build (rewardMC.gameObject, transform);
			
			reward.Modeler.setInfo (multiluckyinfo);
			// onRewardClose is the continuation once the reward window closes.
			reward.Modeler.OnCloseClick = new M_RewardWindow.OnClose(onRewardClose);
		} else {
			onRewardClose();
		}
		
		

	}

	public void onRewardClose(){
		if(robResult){
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["Treasure"]);
		}else{
			// After a failed rob the list is reopened and its currency labels refreshed again.
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["TreasureRobList"]);
			(_root.MVCManagerInc.get_model("C_TreasureRobList") as M_TreasureRobList).setUserInfo();
		}
	}
}
