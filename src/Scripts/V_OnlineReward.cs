/*
 * Holds the online-gift panel's widgets, including the icon grid and template, the paired
 * enabled/disabled buttons, and the countdown label.
 */
using UnityEngine;

public class V_OnlineReward : MonoBehaviour
{
	public MVCEventTrigger CloseBtn;
	public UIGrid List;
	public Transform Item;
	public MVCEventTrigger ReceieveReward;
	public Transform BtnEnable;
	public Transform BtnDisable;
	public UILabel RemainTime;
}
