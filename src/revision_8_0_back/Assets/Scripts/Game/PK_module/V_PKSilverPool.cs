using UnityEngine;


/// <summary>
/// Holds the silver pool panel's labels for total, stopping and other shares, win streak, the
/// current champion's share and next damage reduction. It also holds the champion's name label and
/// picture.
/// </summary>
public class V_PKSilverPool : MonoBehaviour 
{
	public MVCEventTrigger CloseBtn;
	
	public UILabel TotalCopper;
	public UILabel StopCopper;
	public UILabel StopPercent;
	public UILabel OthersCopper;
	public UILabel OthersPercent;	
	public UILabel ContinueWinTimes;
	public UILabel CurrentChampionCopper;
	public UILabel CurrentChampionPercent;
	public UILabel NextDamageReduce;

	public UILabel ChampionNameLevel;
	public UITexture ChampionPic;

}
