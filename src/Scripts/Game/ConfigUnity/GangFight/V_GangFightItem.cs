/*
 * Inspector-set labels that one ranking row fills: rank, name, damage, state.
 */
using UnityEngine;

public class V_GangFightItem : MonoBehaviour
{
	public UILabel Rank;
	public UILabel Name;
	public UILabel HitValue;
	public UILabel PlayerState;
}
