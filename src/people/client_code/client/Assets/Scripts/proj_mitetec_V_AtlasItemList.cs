/*
 * UI references for one gallery row; Stars needs five entries for setStars.
 */
using UnityEngine;

public class V_AtlasItemList : ViewBase 
{
	public UISprite Bg;
	public UIGrid Grid;
	public Transform Item;
	public GameObject[] Stars;
	public UILabel CollectCount;
	public UILabel CollectMax;
}
