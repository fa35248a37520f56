/*
 * Scene references for one login reward row: the claim button and its label, the grey toggle, the
 * day label, and the icon template with its parent and scroll view.
 */
using UnityEngine;

public class V_TotalLoginRewardItem : MonoBehaviour {
	
	public MVCEventTrigger ReceiveBtn;
	public UILabel Days;
	public UILabel ButtonLabel;
	public GrayColor Gray;
	public Transform RewardItem;
	public Transform ParentMc;
	public UIScrollView ScrollView;
}
