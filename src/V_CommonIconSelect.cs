/*
 * Holds the same references as the common icon view, plus two more button triggers for choosing
 * and unchoosing.
 */
using UnityEngine;

public class V_CommonIconSelect:MonoBehaviour 
{

	public MVCEventTrigger IconBtn;
	public UISprite Icon;
	public UISprite IconBg;
	public UILabel Nums;
	public UILabel Name;
	public UIAtlas[] Atlas;
	public UISprite Tag;
	public GameObject SuitEffect;
	public MVCEventTrigger EnChooseBtn;
	public MVCEventTrigger UnChooseBtn;

}
