/*
 * References for the activity list screen: a scroll view, the item prefab and one trigger.
 */
using UnityEngine;

public class V_WonderfulActivity : ViewBase
{
	public UIScrollView ScrollView;
	public Transform Item;
	public MVCEventTrigger MonthSignReward;

	public V_WonderfulActivity ()
	{
	}
}
