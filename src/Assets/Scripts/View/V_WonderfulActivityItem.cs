/*
 * Parts of one activity button: the icon, the selection marker, the click trigger and the red dot.
 */
using UnityEngine;

public class V_WonderfulActivityItem : ViewBase
{
	public UISprite Icon;
	public GameObject SelectedState;
	public MVCEventTrigger IconBtn;
	public GameObject RedDot;

	public V_WonderfulActivityItem ()
	{
	}
}
