/*
 * Holds the main scene UI references and contains no logic. Its public fields are serialized, so
 * they can be assigned in the Unity inspector.
 */
using UnityEngine;

public class V_MainScene : MonoBehaviour
{
	/// <summary>
	/// Thirty-four event triggers for the main scene buttons. This class does not bind any of them
	/// to handlers.
	/// </summary>
	public MVCEventTrigger GeneralsBtn;
	public MVCEventTrigger EquipBagBtn;
	public MVCEventTrigger SignInBtn;
	public MVCEventTrigger LoginDayBtn;
	public MVCEventTrigger LevelGiftBtn;
	public MVCEventTrigger RefineBtn;
	public MVCEventTrigger MailBtn;
	public MVCEventTrigger ChatBtn;
	public MVCEventTrigger MenuBtn;
	public MVCEventTrigger FriendBtn;
	public MVCEventTrigger DestinyBtn;
	public MVCEventTrigger GuildBtn;
	public MVCEventTrigger TaskBtn;
	public MVCEventTrigger AstrologyBtn;
	public MVCEventTrigger FamousGeneralBtn;
	public MVCEventTrigger WonderfulActivityBtn;
	public MVCEventTrigger FightSoulBtn;
	public MVCEventTrigger RankingBtn;
	public MVCEventTrigger FunctionBtn;
	public MVCEventTrigger PetBtn;
	public MVCEventTrigger RechargeBtn;
	public MVCEventTrigger RewardCenter;
	public MVCEventTrigger LimitLottery;
	public MVCEventTrigger AdviceBtn;
	public MVCEventTrigger UserCenter;
	public MVCEventTrigger FirstRechargeBtn;
	public MVCEventTrigger MonthSigninBtn;
	public MVCEventTrigger GrowthBtn;
	public MVCEventTrigger MonthGiftBtn;
	public MVCEventTrigger CrossWarBtn;
	public MVCEventTrigger ClassWarBtn;
	public MVCEventTrigger ReviewRechargeBtn;
	public MVCEventTrigger ReviewSettingBtn;
	public MVCEventTrigger FaceBookGiftBtn;

	/// <summary>
	/// Nineteen GameObjects named after features. They are separate from the buttons, so each one
	/// can be activated or deactivated on its own.
	/// </summary>
	public GameObject StarGeneralRed;
	public GameObject GeneralsRed;
	public GameObject EquipRed;
	public GameObject AsterRed;
	public GameObject DestinyRed;
	public GameObject PetRed;
	public GameObject TeamRed;
	public GameObject FriendRed;
	public GameObject MailRed;
	public GameObject ChatRed;
	public GameObject DailytaskRed;
	public GameObject LogindaysRed;
	public GameObject LevelgiftRed;
	public GameObject SuccessionsRed;
	public GameObject WonderfulActivityRed;
	public GameObject RewardCenterRed;
	public GameObject LimitLotteryRed;
	public GameObject MonthSigninRed;
	public GameObject GrowthRed;

	/// <summary>
	/// 过关斩将剩余场数提示跟按钮提示
	/// </summary>
	public UILabel ArmyFightTips;
	/// <summary>
	/// ArmyFightTimeTips and LoginDayCardTips are further text labels. LoginDayCardBtn is the only
	/// trigger outside the main button block.
	/// </summary>
	public UILabel ArmyFightTimeTips;
	public MVCEventTrigger LoginDayCardBtn;
	public UILabel LoginDayCardTips;


	/// <summary>
	/// Containers named for the top and bottom button groups, plus arrays of background and
	/// NewYears objects whose lengths are set in the inspector.
	/// </summary>
	public GameObject  UpBtns;
	public GameObject  BottomBtns;
	public GameObject[]  Bg;
	public GameObject[]  NewYears;
}
