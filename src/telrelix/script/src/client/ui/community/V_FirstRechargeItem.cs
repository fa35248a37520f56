/*
 * Scene references for one reward item; Atlas[0] serves heroes, Atlas[1] serves equipment.
 */
using UnityEngine;

public class V_FirstRechargeItem : ViewBase
{
	public UILabel Name;
	public UILabel Count;
	public UISprite Icon;
	public UISprite IconBorder;
	public MVCEventTrigger IconBtn;
	public UIAtlas[] Atlas;
}
