/*
 * Holds inspector references for the equipment bag screen: menu tabs, sell and expand buttons,
 * capacity label, three item grids with row templates, tip and reward panels, and the scroll view.
 */
using UnityEngine;

public class V_EquipBag : MonoBehaviour
{
	public Transform EquipItem;
	public Transform EquipSPItem;
	
	public MVCEventTrigger[] BtnMenuM;
	public MVCEventTrigger SellBtn;
	public MVCEventTrigger ExpandBtn;
	
	public UISprite[] BtnMenuS;
	
	public UIButton[] BtnMenuB;
	public UILabel[] BtnMenuL;
	
	public UILabel Capacity;
	
	public UIGrid EquipGrid;
	public UIGrid EquipSPGrid;
	public UIGrid EquipSZGrid;
	
	public Transform TipsPanel;
	public Transform CombineReward;
	
	public UIScrollView Scroll;
}
