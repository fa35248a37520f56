/*
 * Inspector references for the recharge activity panel: summary labels, an icon, the row and
 * reward templates, their parents and a scroll view.
 */
using UnityEngine;

public class V_RechargeActivity : MonoBehaviour {
	
	public UILabel Title;
	public UILabel ActivityTime;
	public UILabel LeftTime;
	public UILabel NowGold;
	public UITexture Icon;
	public UILabel Tips;
	public UISprite TitleSprite;

	public Transform Item;
	public Transform ParentMc;
	public UIScrollView ScrollView;

	public Transform RewardMC;
	public Transform RewardParent;
}
