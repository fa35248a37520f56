/*
 * Inspector references for a soul detail popup: name, type, level and value labels, icon and
 * background, star markers, upgrade and change triggers for equipped souls, and alternate close
 * and bottom sections.
 */
using UnityEngine;

public class V_SoulInfo : MonoBehaviour
{
	public MVCEventTrigger CloseBtn;

	public MVCEventTrigger CloseViewBtn;

	public MVCEventTrigger UpgradeBtn;

	public MVCEventTrigger EquipedSoulUpgrade;

	public MVCEventTrigger EquipedSoulChange;

	public UILabel SoulName;

	public UILabel SoulType;

	public UILabel SoulLevel;

	public UILabel SoulTypeName;

	public UILabel SoulValue;

	public UISprite SoulPic;

	public Transform Star;

	public Transform[] Stars;

	public Transform UpgradeT;

	public Transform CloseT1;

	public Transform CloseT2;

	public MVCEventTrigger CloseViewBtn2;

	public UIRect BgRect;

	public Transform BottomT1;

	public Transform BottomT2;

	public UISprite SoulBg;
}
