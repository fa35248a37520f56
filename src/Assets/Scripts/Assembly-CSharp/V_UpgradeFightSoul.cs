/*
 * Inspector references used by M_UpgradeFightSoul: the target soul's header, a grid filled from
 * the Soul template, the star-filter popup, and experience bars with preview labels.
 */
using UnityEngine;

public class V_UpgradeFightSoul : MonoBehaviour
{
	public MVCEventTrigger ReturnBtn;

	public UILabel SoulName;

	public UILabel SoulType;

	public UILabel SoulLevel;

	public UILabel SoulValue;

	public UISprite SoulPic;

	/// <summary>
	/// setStarShow indexes these markers up to 8, so nine entries are needed.
	/// </summary>
	public Transform[] Stars;

	public Transform Soul;

	public UIGrid SoulListGrid;

	public Transform SelectStar;

	/// <summary>
	/// Three tick marks for the 1, 2 and 3 star filters, indexed like the model's marks array.
	/// </summary>
	public Transform[] Gous;

	public MVCEventTrigger OneStarClick;

	public MVCEventTrigger TwoStarClick;

	public MVCEventTrigger ThreeStarClick;

	public MVCEventTrigger SelectAllClick;

	public MVCEventTrigger SelectSureClick;

	public MVCEventTrigger SelectCancelClick;

	public Transform SelectAll;

	public Transform SelectCancel;

	public MVCEventTrigger CloseBtnClick;

	public MVCEventTrigger SelectByStar;

	public MVCEventTrigger SelectCancelM;

	public MVCEventTrigger SelectSureM;

	public UISlider ExpSlider;

	public UILabel ExpPercent;

	public UISlider ExpAddSlider;

	public UILabel ExpAddValue;

	public Transform ExpAddT;

	public UILabel LevelPlus;

	public UILabel ValuePlus;

	public UILabel Gold;

	public UILabel Copper;

	public UILabel FightPoint;

	public UISprite SoulBg;
}
