/*
 * Holds the inspector-assigned references for the trial tower screen. These cover player and floor
 * labels, current and next floor icons, the reward box, and the mystery-layer, tower-reward, sweep
 * and reward-collection panels with their buttons. They also cover the scrolling background pieces
 * and the floor point positions. It has no logic of its own.
 */
using UnityEngine;

public class V_TrialTower : ViewBase{
	/// <summary>
	/// Unity serializes these public fields by name. Renaming one, including spellings such as
	/// SweepCancelBten or GetRwardPanel, drops its inspector assignment unless FormerlySerializedAs
	/// keeps the old name.
	/// </summary>
	public UILabel[] UserInfo;
	public UILabel CurrentLayer;
	public UILabel Condition;
	public UILabel Copper;
	public UILabel HeroSoul;

	public UILabel IconLayer;
	public UILabel NextIconLayer;
	public UILabel FreeReset;
	public UILabel FinishCost;

	public Transform TipPanel;
	public GameObject[] ChallengeTimes;
	public UILabel SweepCoolTime;
	public GameObject RefreshMC;
	public UISprite RefreshSprite;

	public UISprite Icon;
	public UISprite NextIcon;
	public UISprite IconBg1;
	public UISprite IconBg2;
	public UISprite NextIconBg1;
	public UISprite NextIconBg2;

	public GameObject RewardBox;
	public MVCEventTrigger RewardBoxBtn;
	public UILabel RewardBoxLayer;

	public GameObject MysteryLayer;
	public UILabel MysteryLayerCount;

	public MVCEventTrigger TowerRewardBtn;
	public GameObject TowerReward;
	public MVCEventTrigger TowerRewardCloseBtn;
	public Transform TowerRewardItem;
	public UIScrollView TowerRewardScrollView;
	public UIGrid TowerRewardGrid;

	public MVCEventTrigger ChallengeBtn;
	public MVCEventTrigger ChallengeBtn2;
	public MVCEventTrigger ResetBtn;
	public MVCEventTrigger FinishBtn;
	public MVCEventTrigger SweepBtn;
	public MVCEventTrigger CancelSweepBtn;
	public MVCEventTrigger MysteryLayerBtn;
	public Transform MysteryLayerPanel;
	public MVCEventTrigger MysteryLayerCloseBtn;
	public Transform MysteryLayerItem;
	public UIGrid MysteryLayerGrid;
	public MVCEventTrigger BuyMysteryBtn;
	public GameObject BuyMysteryPanel;
	public MVCEventTrigger BuyMysteryCloseBtn;
	public MVCEventTrigger RankingBtn;

	public GameObject SweepPanel;
	public MVCEventTrigger SweepConfirmBtn;
	public MVCEventTrigger SweepCancelBten;
	public MVCEventTrigger SweepCloseBtn;
	public UILabel SweepMaxLayer;

	public GameObject GetRwardPanel;
	public Transform GetRewardItem;
	public UIGrid GetRewardGrid;
	public MVCEventTrigger GetRewardConfirmBtn;
	public MVCEventTrigger GetRwardCloseBtn;

	public Transform ScrollBg;
	/// <summary>
	/// Array entries have no names, so code that indexes them relies on the order set in the
	/// inspector.
	/// </summary>
	public Transform[] ScrollSprites;
	public Transform DestroySprite;
	public Transform InstantiateSprte;
	public Transform[] Points;
	public Transform InsPoint1;
	public Transform InsPoint2;
	public Transform PointPrefab;

}
