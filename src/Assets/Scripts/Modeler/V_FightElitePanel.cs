/*
 * Holds references for an elite fight panel: a confirm dialog with OK, cancel and close buttons, a
 * start button, the RevivePreb transform and a coin label.
 */
using UnityEngine;

public class V_FightElitePanel : ViewBase
{
	public Transform ConfirmPanel;
	public MVCEventTrigger ConfirmPanelOkBt;
	public MVCEventTrigger ConfirmPanelCancelBt;
	public MVCEventTrigger ConfirmPanelCloseBt;
	public MVCEventTrigger StartBattleBt;
	public Transform RevivePreb;
	public UILabel EliteSliverCoin;

}
