/*
 * Holds Inspector-assigned triggers, textures and labels for a preparation screen and has no logic
 * of its own. Champion pictures and name-level labels are parallel arrays, while second and third
 * places each have one texture and one label. MarkT is an array of transforms.
 */
using UnityEngine;

public class V_CrossServerFightPrepare : MonoBehaviour
{
	public MVCEventTrigger backBtn;
	public MVCEventTrigger rewardsBtn;
	public MVCEventTrigger explainBtn;

	//冠军部分
	public UITexture[] ChampionPic;
	public UILabel[] ChampionNameLevel;

	public UILabel CompeteLeftOpenTime;

	public UITexture secondPic;
	public UILabel secondLevel;

	public UITexture thirdPic;
	public UILabel thirdLevel;

	public MVCEventTrigger refreshBtn;

	//显示战力，铜钱，元宝
	public UILabel Strength;
	public UILabel Copper;
	public UILabel Gold;

	public MVCEventTrigger goinBtn;
	public UILabel refreshText;
	public MVCEventTrigger signUpBtn;

	/// <summary>
	///当天可以参加跨服赛的时间
	/// </summary>
	public UILabel OpenTime;

	/// <summary>
	/// 自己的gameobject
	/// </summary>
	public Transform[] MarkT;

	/// <summary>
	/// 显示状态等信息
	/// </summary>
	public UILabel roundTitle;

	public UILabel ActivityPeriod;
}
