/*
 * References for the rob result screen; M_TreasureRobSettlement clones Item under Grid once per
 * attempt, and clones SignInRewardMC for the reward window.
 */
using UnityEngine;

public class V_TreasureRobSettlement : MonoBehaviour
{
	public MVCEventTrigger ConfirmBtn;

	public GameObject RobSuccessObj;
	public GameObject RobFailureObj;
	public GameObject FightFailureObj;

	public UILabel RobCount;
	public UILabel RobName;

	/// <summary>
	/// Attempt count on the fight-won failure panel; RobCount serves the success panel.
	/// </summary>
	public UILabel RobCount1;

	public UILabel ButtonLabel;
	public UILabel Tips;

	public Transform Item;
	public Transform Grid;
	public UIScrollView ScrollView;

	//mc
	public Transform SignInRewardMC;
}
