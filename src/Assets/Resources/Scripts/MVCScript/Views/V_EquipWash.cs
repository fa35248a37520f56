/*
 * Holds inspector references for the equipment wash screen: close, wash (1, 5, 10), replace and
 * cancel buttons, four mode toggles, player and currency labels, three text columns for wash rows,
 * arrow sprites, stars and a tip panel template.
 */
using UnityEngine;

public class V_EquipWash : MonoBehaviour 
{
	
	public MVCEventTrigger CloseBtn;
	public MVCEventTrigger WashBtn;
	public MVCEventTrigger WashBtn5;
	public MVCEventTrigger WashBtn10;
	public MVCEventTrigger ReplaceBtn;
	public MVCEventTrigger CancelBtn;
	
	public UIToggle[] ToggleArr;
	
	public UILabel WashStoneNum;
	public UILabel RoleName;
	public UILabel RoleLevel;
	public UILabel VipLevel;
	public UILabel Coin;
	public UILabel Gold;
	
	public UILabel WashDes;
	public UILabel WashDes2;
	public UILabel WashDes3;
	
	public UILabel Name;
	public UILabel StrengthLv;
	public UISprite Icon;
    public UISprite IconBg;
	public GameObject[] Stars;
	
	public Transform TipsPanel;
	
	public UISprite[] Arrows;
	
	public UIGrid StarGrid;
	
}
