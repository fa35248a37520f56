/*
 * Holds inspector references for the equipment detail popup: close, replace, unload, strengthen,
 * wash and confirm buttons, icon and stars, name, quality and property labels, a bond row template
 * with its group and table, and arrays for each suit piece's gray state, effect, icon, frame, name
 * and bonus.
 */
using UnityEngine;

public class V_EquipInfo : MonoBehaviour {
	
	public MVCEventTrigger CloseBtn;
	public MVCEventTrigger ReplaceBtn;
	public MVCEventTrigger UnloadBtn;
	
	public MVCEventTrigger StrengthBtn;
	public MVCEventTrigger WashBtn;
	
	public MVCEventTrigger ConfirmBtn;
	
	public UISprite Icon;
	
	public UISprite IconBg;
	
	public GameObject[] Stars;
	public UILabel EquipName;
	public UILabel EquipName2;
	public UILabel Quality;
	public UILabel EquipDes;
	public UILabel CurrentProperty;
	public UILabel NextProperty;
	public UILabel RefineProperty;
	public UILabel StrengthLv;
	
	public Transform TreasurejibanItem;
	public Transform TreasurejibaGroup;
	
	public UITable Table;
	public UIGrid StarGrid;
	public UILabel StrengthLv2;
	
	
	public UILabel SuitTitle;
	
	public GrayColor[] SuitGrays;
	public GameObject[] SuitEffect;
	public UISprite[] SuitIcon;
	public UISprite[] SuitIconBg;
	public UILabel[] SuitName;
	public UILabel[] SuitBouns;
}
