/*
 * Holds references for an item tips panel: close and icon triggers, two sprites, three labels,
 * atlases and an effect object.
 */
using UnityEngine;

public class V_PropItemTips:MonoBehaviour 
{

	public MVCEventTrigger CloseBtn;
	public UISprite Icon;
	public UISprite IconBg;
	public UILabel Intro;
	public UILabel Name;
	public UILabel Num;
	public UIAtlas[] Atlas;
	public GameObject SuitEffect;
	public MVCEventTrigger IconBtn;
}
