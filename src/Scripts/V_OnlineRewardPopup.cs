/*
 * Holds the reward popup's widgets: two buttons, the grid and its item template, and a title
 * label.
 */
using UnityEngine;

public class V_OnlineRewardPopup : MonoBehaviour
{
	public MVCEventTrigger CloseBtn;
	public MVCEventTrigger ConfirmBtn;
	public UIGrid Grid;
	public Transform RewardMC;
	public UILabel Title;
}
