/*
 * Holds point transforms and background textures for the fight map view.
 */
using UnityEngine;

public class V_FightMap : ViewBase
{
	public Transform[] Point;
	public UITexture[] BackGroundPic;
}
