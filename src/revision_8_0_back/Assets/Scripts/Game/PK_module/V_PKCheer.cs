/*
 * Holds the NGUI references for the cheer panel: close, confirm and cancel triggers, the chosen
 * player's details and head, and the cost and description labels.
 */
using UnityEngine;


public class V_PKCheer : MonoBehaviour 
{
	public MVCEventTrigger CloseBtn;
	public MVCEventTrigger ConfirmBtn;
	public MVCEventTrigger CancelBtn;
	
	public UILabel BetPlayerName;
	public UILabel BetPlayerLevel;
	public UILabel BetPlayerPoint;
	public UILabel BetPlayerGotFans;
	public UISprite BetPlayerHead;

	public UILabel BetCostCopper;
	public UILabel BetDes;
}
