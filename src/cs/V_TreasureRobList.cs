/*
 * References bound by M_TreasureRobList; RobItem is the template it clones under Grid, once for
 * each opponent row beyond those it already has.
 */
using UnityEngine;

public class V_TreasureRobList : MonoBehaviour
{
	public UILabel Power;
	public UILabel Copper;
	public UILabel Gold;

	public MVCEventTrigger BackBtn;
	public MVCEventTrigger RefreshBtn;

	public UILabel FreeTime;
	public UILabel Endrance;

	public UIScrollView ScrollView;
	public UIGrid Grid;

	public Transform RobItem;
}
