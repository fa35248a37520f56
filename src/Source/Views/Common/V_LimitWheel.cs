/*
 * Holds the scene references for the limit-wheel view, such as the start trigger, text labels and
 * reward transforms.
 */
using UnityEngine;

public class V_LimitWheel : MonoBehaviour {

	public MVCEventTrigger startBtn;

	public UILabel costKC;

	public Transform rewardParent;

	public Transform item;

	public Transform SelectObj;

	public Transform RewardMC;

	public UILabel ActivityPeriod;

	public UILabel EndLeftTime;
}
