/*
 * Holds references for a reward row: an item transform, a grid and a layer label.
 */
using UnityEngine;

public class V_TrialRewardItem : ViewBase {
	public Transform Item;
	public UIGrid Grid;
	public UILabel Layer;
}
