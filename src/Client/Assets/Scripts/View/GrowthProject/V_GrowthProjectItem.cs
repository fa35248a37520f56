/*
 * Inspector references for one growth-plan row, read by M_GrowthProjectItem.
 */
using UnityEngine;

public class V_GrowthProjectItem : ViewBase {
	public UILabel LevelText1;
	public UILabel LevelText2;
	public UILabel Count;
	public MVCEventTrigger Button;
	public UILabel ButtonText;
	public GrayColor Gray;
}
