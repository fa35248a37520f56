/*
 * Holds the view references for the buy-count popup; M_BuyCountTips fills the labels in setInfo
 * and hooks the three buttons in init.
 */
using UnityEngine;

/// <summary>
/// View
/// </summary>
public class V_BuyCountTips:MonoBehaviour
{
	public MVCEventTrigger CloseBtn;
	public MVCEventTrigger ConfirmBtn;
	public MVCEventTrigger CancelBtn;
	public UILabel Title;
	public UILabel BuyNums;
	public UILabel VipLevel;
	public UILabel FreeNums;
}
