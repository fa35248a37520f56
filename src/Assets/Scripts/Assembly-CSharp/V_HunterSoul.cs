/*
 * Inspector references for the soul hunting screen: hunt and fight-soul panes with their chooser
 * triggers, quick-hunt and dragon-call subpanels with their own close triggers, a bag list with
 * capacity labels, and currency and power labels.
 */
using UnityEngine;

public class V_HunterSoul : MonoBehaviour
{
	public MVCEventTrigger HunterSoulBtn;

	public UISprite HunterType;

	public UILabel HunterTypeName;

	public UILabel HunterCostCopper;

	public UIGrid FightSoulGrid;

	public Transform FightSoulItem;

	public UIScrollView SoulListScrollView;

	public MVCEventTrigger QuickHuntSoul;

	public MVCEventTrigger CallDragonBall;

	public Transform QuickHunt;

	public Transform CallDragon;

	/// <summary>
	/// Call and quick-hunt triggers are named by repeat count: one or ten calls, ten or fifty quick
	/// hunts.
	/// </summary>
	public MVCEventTrigger CallOneTime;

	public MVCEventTrigger CallTenTimes;

	public MVCEventTrigger QuickHuntTenTimes;

	public MVCEventTrigger QuickHuntFiftyTimes;

	public MVCEventTrigger CloseQuickHuntSoul;

	public MVCEventTrigger CloseCallDragonBall;

	public MVCEventTrigger EquipFightSoul;

	public MVCEventTrigger FightSoulIntroduction;

	public UILabel ShenlonglingNum;

	public Transform[] SelectSoul;

	public MVCEventTrigger ChooseHuntSoul;

	public MVCEventTrigger ChooseFightSoul;

	public Transform Hunt;

	public Transform Fight;

	public UIGrid FightSoulListGrid;

	public Transform FightSoulList;

	public UILabel BagVolume;

	public UILabel FightPoint;

	public UILabel Silver;

	public UILabel Coin;

	public Transform[] Boxs;

	public Transform Effect;

	public UILabel BagContent;

	public UIScrollView BagScroll;
}
