/*
 * Serialized UI references for the gallery screen, read by M_Atlas. M_Atlas indexes TypeBtns,
 * TypeGameObject, TotalText and TotalSprite from 0 to 2, EquipTypeBtn and EquipTypeBg from 0 to 3,
 * and TreasureTypeBtn and TreasureTypeBg from 0 to 1. Each array therefore needs that many
 * entries.
 */
using UnityEngine;

public class V_Atlas : MonoBehaviour 
{
	public MVCEventTrigger[] TypeBtns;//类型按钮
	public MVCEventTrigger ReturnBtn;//返回键
	public GameObject[] TypeGameObject;

	public Transform ItemList;

	public UIScrollView HeroScrollVIew;
	public UITable HeroTable;

	public MVCEventTrigger[] EquipTypeBtn;//装备类型按钮
	public UIScrollView EquipScrollView;
	public UITable EquipTable;
	public GameObject[] EquipTypeBg;

	public MVCEventTrigger[] TreasureTypeBtn;//宝物类型按钮
	public UIScrollView TreasureScrollView;
	public UITable TreasureTable;
	public GameObject[] TreasureTypeBg;


	public UILabel HeroText;
	public UISprite HeroSprite;
	public UILabel EquipText;
	public UISprite EquipSprite;
	public UILabel TreasureText;
	public UISprite TreasureSprite;

	public UILabel[] TotalText;
	public UISprite[] TotalSprite;
}
