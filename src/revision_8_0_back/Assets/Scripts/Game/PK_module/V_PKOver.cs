using UnityEngine;


/// <summary>
/// Holds the NGUI references for the finished-championship panel. These are the top buttons
/// including detail review, bet and fight-detail triggers, and player names and pictures. They also
/// include win and lose markers, bet labels, the champion marker, head triggers, bracket lines and
/// the currency labels.
/// </summary>
public class V_PKOver : MonoBehaviour 
{
	public MVCEventTrigger ReturnBtn;
	public MVCEventTrigger PKRewardsBtn;
	public MVCEventTrigger PKSilverPoolBtn;
	public MVCEventTrigger PKExplainBtn;
	public MVCEventTrigger PKReportBtn;
	public MVCEventTrigger PKDetailReviewBtn;
	
	public MVCEventTrigger[] BetBtns;
	public MVCEventTrigger[] SeeFightDetails;
	
	public UILabel[] PlayersName;
	public UITexture[] PlayersPic;
	
	public Transform[] PlayersWin;
	public Transform[] PlayersLose;
	
	public UILabel CompeteNow;
	
	public Transform CompeteOver;
	
	public Transform CompeteContinue;
	public UILabel LeftTime;

	/// <summary>
	/// Per-slot labels for bets, alongside the `BetBtns` triggers.
	/// </summary>
	public UILabel[] GetBets;

	public Transform Champion;

	public MVCEventTrigger[] headBtns;

	public UILabel Strength;
	public UILabel Copper;
	public UILabel Gold;

	public UISprite [] lines;
}
