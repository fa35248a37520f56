/*
 * Scene references for one enemy row; Icons and IconBgs are parallel portrait slots.
 */
using UnityEngine;

public class V_ContestEnemyItem : ViewBase
{
	public UILabel Name;
	public UILabel Level;
	public UILabel Strength;
	public UISprite[] Icons;
	public UISprite[] IconBgs;

	//报仇按钮
	public MVCEventTrigger RevengeBtn;
}
