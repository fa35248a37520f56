/*
 * Inspector references for a soul introduction panel: close trigger, dragon-type buttons with
 * labels, detail fields for the chosen type, and two scroll lists.
 */
using UnityEngine;

public class V_FightSoulIntroduce : MonoBehaviour
{
	public MVCEventTrigger CloseBtn;

	public MVCEventTrigger[] DragonTypes;

	public UILabel[] DragonTypeNames;

	public UILabel DragonTypeNameShow;

	public UILabel DragonTypeDesShow;

	public UISprite DragonTypeSpriteShow;

	public UIGrid FightSoulListGrid;

	public Transform FightSoulItem;

	public UIScrollView ScrollView;

	public UIScrollView TypeScrollView;

	public Transform[] SelectedBgs;

	public Transform[] Boxs;
}
