/*
 * Inspector-set rank, name and damage labels of one result row.
 */
using UnityEngine;

public class V_GangOverItem : MonoBehaviour
{
	public UILabel Rank;
	public UILabel Name;
	public UILabel Damage;
}
