/*
 * Holds the labels and info trigger for one boss fight ranking row.
 */
using UnityEngine;

public class V_BossFightRank : MonoBehaviour {
	public UILabel RankNum;
	public UILabel PlayerLv;
	public UILabel PlayerName;
	public UILabel CampName;
	public UILabel KillBlood;
	public MVCEventTrigger CheckInfo;

}
