/*
 * Inspector-set rank and name labels, plus share trigger, of one reward row.
 */
using UnityEngine;

public class V_GangFightRewardItem : MonoBehaviour
{
	public UILabel RankNum;
	public UILabel Name;
	public MVCEventTrigger ShareBtn;
}
