/*
 * Holds the widgets for one activity copy entry, including its grey effect.
 */
using UnityEngine;

public class V_ActivityCopy : MonoBehaviour {
	public UISprite Bg;
	public UILabel OpenCondition;
	public UILabel RemainNums;
	public UILabel Rewards;
	public MVCEventTrigger BgClick;
	public GrayColor Gray;
	public MVCEventTrigger AddBtn;
}
