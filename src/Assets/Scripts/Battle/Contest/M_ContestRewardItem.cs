/*
 * Shows one reward tier. setInfo puts the rank range into language text 10084 in place of "$X$".
 * setRewardItem then clones the icon template into the grid once for each comma-separated reward
 * entry.
 */
using UnityEngine;
using System;
using SimpleJSON;

public class M_ContestRewardItem : ModelBase
{
	public C_ContestRewardItem Controler ;
	public V_ContestRewardItem Viewer ;
	public void init ()
	{
	}

	public void setInfo(JSONNode jsonInfo){
		string rewardRankingString = (string)jsonInfo["rankblock"];
		Viewer.Ranking.text = _root.getLanguageByCode(10084).Replace("$X$",rewardRankingString);
		string rewarddata = (string)jsonInfo["rewarddata"];
		setRewardItem(rewarddata);
	}

	public void setRewardItem(string rewardData){
		string[] rewarddatas = rewardData.Split(',');
		foreach(string data in rewarddatas){
			Transform item = (Instantiate(Viewer.IconItem) as Transform);
			item.parent = Viewer.Grid.transform;
			item.localPosition = Vector3.zero;
			item.localScale = Vector3.one;
			C_CommonIcon contorl = new C_CommonIcon();
			contorl.Build(item.gameObject,this.transform);
			contorl.Modeler.setRewardInfo(data);
		}
		// Reposition runs once, after every clone is parented, so the grid lays them out together.
		// An empty reward string still yields one entry.
		Viewer.Grid.Reposition();
	}
}
