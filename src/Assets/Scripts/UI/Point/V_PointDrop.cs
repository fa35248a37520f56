/*
 * Holds the drop panel's widget references: labels, icon sprites, a scroll view, an item template
 * and two tip objects.
 */
using UnityEngine;
using SimpleJSON;

public class V_PointDrop : MonoBehaviour {
	public MVCEventTrigger CloseBtn;
	
	public UILabel Name;
	
	public UILabel Des;
	
	public UILabel Stars;
	
	public UISprite Icon;
	
	public UISprite IconBg;
	
	public GameObject SuitEffect;
	
	public UIScrollView ScrollView;
	
	public Transform DropItem;
	
	public GameObject HasDropTipObj;
	
	public GameObject NoDropTipObj;
}
