/*
 * Holds the duplicate screen's scroll list, copy-type groups, resource labels and add and back
 * buttons.
 */
using UnityEngine;

public class V_Duplicate : MonoBehaviour {
	public UIScrollView Scrollview;
	public Transform ScrollviewList;
	public UIGrid Grid;
	public UILabel EliteCopyTips;
	public Transform NormalcopyObj;
	public Transform ElitecopyObj;
	public Transform ActivitycopyObj;
	public MVCEventTrigger AddBtn;
	public UILabel Power;
	public UILabel Copper;
	public UILabel Gold;
	public MVCEventTrigger BackBtn;
}
