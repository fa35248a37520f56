/*
 * Holds the scene references the treasure screen binds to: currency labels, the back, avoid-war
 * and combine buttons, and tab buttons with their labels and sprites. It also holds two scrolled
 * grids with a centering helper and the transforms grouped under mc.
 */
using UnityEngine;

public class V_Treasure : MonoBehaviour
{
	public UILabel Power;
	public UILabel Copper;
	public UILabel Gold;

	public MVCEventTrigger BackBtn;
	public MVCEventTrigger AvoidWarBtn;
	public MVCEventTrigger CombineBtn;
	public MVCEventTrigger[] TabBtns;

	public UILabel[] TabLabels;
	public UISprite[] TabSprites;

	public UIScrollView IconScroll;
	public UIScrollView ContentScroll;
	
	public UIGrid IconGrid;
	public UIGrid ContentGrid;

	public Transform SelectEffect;

	public UICenterOnChild CenterOnChild;
	
	public Transform PieceInfoParentMc;
	
	public UILabel FreeTime;
	public UILabel PropNum;

	public GameObject EffectObj;
	//mc
	public Transform IconMC;
	public Transform TreasureMC;
	public Transform PieceInfoMC;
	public Transform AvoidWarMC;
}
