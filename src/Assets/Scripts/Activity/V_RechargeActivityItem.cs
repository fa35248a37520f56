/*
 * Inspector references for one activity row, which M_RechargeActivityItem fills, greys and wires
 * to its button.
 */
using UnityEngine;

public class V_RechargeActivityItem : MonoBehaviour {
	
	public MVCEventTrigger ReceiveBtn;
	public UILabel NeedGold;
	public UILabel Title;
	public UILabel ButtonLabel;
	public GrayColor Gray;
	public Transform RewardItem;
	public Transform ParentMc;
	public UIScrollView ScrollView;
}
