using UnityEngine;


/// <summary>
/// Holds the NGUI references for the PK detail panel. These are the top buttons, per-team and
/// per-fight triggers, player names and heads, win and lose markers, and bracket lines. It also
/// holds the remaining-time widgets and the strength, copper and gold labels.
/// </summary>
public class V_PKDetail : MonoBehaviour 
{
	public MVCEventTrigger ReturnBtn;
	public MVCEventTrigger PKRewardsBtn;
	public MVCEventTrigger PKSilverPoolBtn;
	public MVCEventTrigger PKExplainBtn;
	public MVCEventTrigger PKReportBtn;
	
	public MVCEventTrigger [] TeamsBtn;
	public MVCEventTrigger[] SeeFightDetails;
	
	public UILabel[] PlayersName;
	public UISprite[] PlayersHead;

	/// <summary>
	/// Win and lose markers are parallel per-player arrays, shown alongside `PlayersName`.
	/// </summary>
	public Transform [] PlayersWin;
	public Transform [] PlayersLose;
	
	public UILabel CompeteNow;
	
	public Transform CompeteOver;

	public Transform CompeteContinue;
	public UILabel LeftTime;


	public UILabel Strength;
	public UILabel Copper;
	public UILabel Gold;

	public UISprite [] lines;
}
