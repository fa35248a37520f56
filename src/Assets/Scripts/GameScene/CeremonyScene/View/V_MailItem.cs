/*
 * Widget references for one mail row that M_MailItem fills in: the date, title and content labels,
 * two action buttons with their labels and grey helper, a reward icon grid, and the reply panel's
 * input and buttons.
 */
using UnityEngine;
using SimpleJSON;

public class V_MailItem : MonoBehaviour {

	public UILabel		DataTime;
	public UILabel		Title;
	public UILabel		Content;
	
	public MVCEventTrigger		Btn1;
	public MVCEventTrigger		Btn2;
	public UILabel				Btn1Label;
	public UILabel				Btn2Label;
	
	public UISprite		ContentBg;

	public UIScrollView		ScrollView;
	public UIGrid		Grid;
	public Transform		RewardMC;

	public GrayColor BtnGray;

	public MVCEventTrigger	LabelBtn;
	public Transform		ReplayWord;
	public MVCEventTrigger	ReplayWordComfirm;
	public UIInput			ReplayWordText;
	public MVCEventTrigger	ReplayWordCancle;
	public MVCEventTrigger	ReplayWordClose;
}
