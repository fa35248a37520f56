/*
 * Widgets M_SearchTreasureItem resizes, plus templates it clones into the star and item grids.
 */
using UnityEngine;

public class V_SearchTreasureItem : ViewBase 
{
	public UISprite Bg1;
	public UISprite Bg2;
	public Transform Stars;
	public UIGrid StarsGrid;
	public Transform Item;
	public UIGrid ItemGrid;
}
