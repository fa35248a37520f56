/*
 * Holds inspector references for one equipment bag row: icon button and frame, name, type,
 * description, star, level, bonus and quality labels, action buttons, suit effect, count and icon
 * atlas.
 */
using UnityEngine;

public class V_EquipBagItem : MonoBehaviour
{
	
	public MVCEventTrigger IconBtn;
	public UILabel Name;
	public UILabel Type;
	public UILabel Des;
	public UISprite Icon;
	public UISprite IconBg;
	
	public UIButton IconB;
	
	public MVCEventTrigger[] Btns;
	
	public GameObject SuitEffect;
	
	public UILabel Star;
	public UILabel Level;
	public UILabel Bouns;
	public UILabel Quality;
	
	public UILabel ForwardLv;
	
	public GameObject NotClooected;
	public UILabel Num;
	
	public UIAtlas ItemIconAtlas;
}
