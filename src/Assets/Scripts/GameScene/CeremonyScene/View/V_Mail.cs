/*
 * Widget references for the mail window that M_Mail drives: tab buttons with their sprites and
 * labels, the scrolling row grid and row prefab, the load-more control and the reward pop-up.
 */
using UnityEngine;
using SimpleJSON;

public class V_Mail : MonoBehaviour {
	public MVCEventTrigger[]		TabBtns;
	public MVCEventTrigger			BackBtn;

	public UISprite[]		TabSprites;
	public UILabel[]		TabLabels;

	public UIScrollView		ScrollView;
	public Transform		Grid;

	public Transform		MailItem;

	public MVCEventTrigger more;
	public GameObject		moreGameObject;
	public Transform        SignInRewardMC;

	public GameObject       RewardWindow;
	public MVCEventTrigger  closeBtn;
	public UILabel          time;
	public UILabel          text;

}
