using UnityEngine;


/// <summary>
/// Holds the NGUI references for the pre-championship panel: top buttons, champion pictures and
/// name-level labels, the opening countdown and time, the entry trigger, currency labels and marker
/// transforms.
/// </summary>
public class V_PKPrepare : MonoBehaviour 
{
	public MVCEventTrigger ReturnBtn;
	public MVCEventTrigger PKRewardsBtn;
	public MVCEventTrigger PKSilverPoolBtn;
	public MVCEventTrigger PKExplainBtn;

	
	public UITexture[] ChampionPic;
	public UILabel[] ChampionNameLevel;
	
	public UILabel CompeteLeftOpenTime;
	
	public MVCEventTrigger EnteringBtn;

	public UILabel Strength;
	public UILabel Copper;
	public UILabel Gold;

	public UILabel OpenTime;
	
	public Transform[] MarkT;
}
