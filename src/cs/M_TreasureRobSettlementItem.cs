/*
 * Fills one attempt row of a rob result: the number, copper, exp, endurance cost and reward name,
 * whose block shows only when rewardShow is true.
 */
using UnityEngine;

public class M_TreasureRobSettlementItem : ModelBase
{
	public V_TreasureRobSettlementItem Viewer;
	public C_TreasureRobSettlementItem Controler;

	// Use this for initialization
	public void init(){
	
	}

	public void setInfo(int index, string copper, string exp, string cost, bool rewardShow, string rewardName){
		Viewer.CountTitle.text = index.ToString();
		Viewer.Copper.text = copper;
		Viewer.Exp.text = exp;
		Viewer.Cost.text = cost;
		Viewer.RewardObj.SetActive (rewardShow);
		Viewer.RewardName.text = rewardName;
	}

}
