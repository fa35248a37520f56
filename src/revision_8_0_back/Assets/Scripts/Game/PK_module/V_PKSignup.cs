using UnityEngine;


/// <summary>
/// Holds the NGUI references for the signup panel. These are the top buttons, tips panel template
/// and start countdown, and the player's state and signup count. They also cover challenge cooldown
/// and clear cost with its trigger, total and own report triggers, and both grids with item
/// templates.
/// </summary>
public class V_PKSignup : MonoBehaviour 
{
	public MVCEventTrigger ReturnBtn;
	public MVCEventTrigger PKRewardsBtn;
	public MVCEventTrigger PKSilverPoolBtn;
	public MVCEventTrigger PKExplainBtn;
	
	public Transform TipsPanelT;

	public UILabel StartLeftTime;
	
	public UILabel MyState;
	public UILabel SignupNum;


	public UILabel ChallengeCD;
	public UILabel ClearCost;
	public MVCEventTrigger ClearChallengeTime;


	public MVCEventTrigger TotalFightReport;
	public MVCEventTrigger OwnerFightReport;
	
	public UIGrid ReportListGrid;
	/// <summary>
	/// Template transform for rows in `ReportListGrid`, just as `SignupItem` is for `SignupGrid`.
	/// </summary>
	public Transform ReportItem;

	public UIScrollView ItemScrollView;

	public UIGrid SignupGrid;
	public Transform SignupItem;
	

	public UILabel Strength;
	public UILabel Copper;
	public UILabel Gold;


	/// <summary>
	/// Transform for the competition-over state of this panel.
	/// </summary>
	public Transform competeOver;
}
