/*
 * A ViewBase subclass holding scroll, item and window references, with a constructor that does
 * nothing.
 */
using UnityEngine;

public class V_SingleRecharge : ViewBase 
{
	
	public Transform ItemScroll;
	public UIScrollView ItemScollView;
	public Transform RechargeItem;
	public Transform RewardWindow;

	public V_SingleRecharge()
	{
	}
}
