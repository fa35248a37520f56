/*
 * Labels and reward block filled by M_TreasureRobSettlementItem.setInfo for one attempt row.
 */
using UnityEngine;

public class V_TreasureRobSettlementItem : MonoBehaviour
{
	public UILabel CountTitle;
	public UILabel Copper;
	public UILabel Exp;
	public UILabel Cost;

	public GameObject RewardObj;
	public UILabel RewardName;
}
