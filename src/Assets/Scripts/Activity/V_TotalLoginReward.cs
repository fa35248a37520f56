/*
 * Scene references for the login reward panel: the date, countdown and day labels, the row
 * template with its parent and scroll view, and the reward window template with its parent.
 */
using UnityEngine;

public class V_TotalLoginReward : MonoBehaviour {
	
	public UILabel ActivityTime;
	public UILabel LeftTime;
	public UILabel LoginDays;

	public Transform Item;
	public Transform ParentMc;
	public UIScrollView ScrollView;

	public Transform RewardMC;
	public Transform RewardParent;
}
