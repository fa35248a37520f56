/*
 * Holds the Inspector-wired references that M_Destiny reads and writes. DestinyLeft, DestinyMiddle
 * and DestinyRight with their name labels are the static slots. LeftDestinyT, MiddleDestinyT and
 * RightDestinyT, their name labels and Text are overlay copies that Effects animates and
 * resetShowDestinyView moves back onto those slots.
 */
using UnityEngine;

public class V_Destiny : MonoBehaviour
{
	public UILabel FbStarNum;
	public MVCEventTrigger ReturnBtn;
	public UILabel NeededStar;
	public UILabel NeededCopper;
	public UILabel[] PlusTypes;
	public UILabel[] PlusNums;
	/// <summary>
	/// plus[0] is shown for one-bonus rows and plus[1] for two-bonus rows, matching the offset used
	/// when filling PlusTypes and PlusNums.
	/// </summary>
	public Transform[] plus;
	public Transform DestinyLeft;
	public UILabel DestinyLeftName;
	public Transform DestinyMiddle;
	public UILabel DestinyMiddleName;
	public Transform DestinyRight;
	public UILabel DestinyRightName;
	public UILabel Tongshuai;
	public UILabel Wuli;
	public UILabel Zhili;
	public UILabel Attack;
	public UILabel PhysicalArmor;
	public UILabel Life;
	public UILabel MagicArmor;
	public UILabel Level;
	public UILabel Name;
	public UILabel VipLevel;
	public UILabel Copper;
	public UILabel Coin;
	public MVCEventTrigger DestinyLeftClick;
	public MVCEventTrigger DestinyMiddleClick;
	public MVCEventTrigger DestinyRightClick;
	public Transform[] DestinyUpgrade;
	public UILabel[] NeededDestinyNum;
	public UITexture PlayerPic;
	public Transform AnimateT;
	public Animator Anima;
	public Transform LeftDestinyT;
	public Transform MiddleDestinyT;
	public Transform RightDestinyT;
	public UILabel LeftDestinyName;
	public UILabel MiddleDestinyName;
	public UILabel RightDestinyName;
	public UILabel Text;
	public Transform PikapikaT;
	public Transform StarT;
}
