/*
 * Widgets one sign-in tile fills; Atlas needs two entries, chosen by the tile's atlas flag.
 */
using UnityEngine;

public class V_MonthSignItem : ViewBase {

	public UILabel Name;
	public UILabel Num;
	public GameObject VIPObj;
	public UILabel VIPLevel;
	public UISprite Icon;
	public UISprite IconBorder;
	public UISprite IconBg;
	public UISprite HasGet;
	public Transform HightBg;

	public MVCEventTrigger Button;

	public UIAtlas[] Atlas;
}
