/*
 * Holds inspector references to an icon's button, sprites, labels, atlases, tag and effect object.
 */
using UnityEngine;

public class V_CommonIcon : MonoBehaviour 
{

	public MVCEventTrigger IconBtn;
	public UISprite Icon;
	public UISprite IconBg;
	public UILabel Nums;
	public UILabel Name;
	public UIAtlas[] Atlas;
	public UISprite Tag;
	public GameObject SuitEffect;

}
