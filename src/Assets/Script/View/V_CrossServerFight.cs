using UnityEngine;

public class V_CrossServerFight : MonoBehaviour
{
	/// <summary>
	/// 返回按钮
	/// </summary>
	public MVCEventTrigger ReturnBtn;

	/// <summary>
	/// 查看跨服战奖励按钮
	/// </summary>
	public MVCEventTrigger PKRewardsBtn;

	/// <summary>
	/// more 按钮
	/// </summary>
	public MVCEventTrigger refreshBtn;

	/// <summary>
	/// 战报的button
	/// </summary>
	public MVCEventTrigger PKReportBtn;

	/// <summary>
	/// TeamsButton[0]左侧 [1]右侧队伍胜利，失败查看按钮,
	/// </summary>
	public MVCEventTrigger[] TeamsBtn;

	/// <summary>
	/// 点击进入战斗详情页
	/// </summary>
	public MVCEventTrigger[] SeeFightDetails;


	public MVCEventTrigger[] zhuwei;

	/// <summary>
	/// 文本  玩家名称
	/// </summary>
	public UILabel[] PlayersName;

	/// <summary>
	/// 文本 level
	/// </summary>
	public UILabel[] PlayersLevel;

	/// <summary>
	/// 头像
	/// </summary>
	public UISprite[] PlayersHead;

	/// <summary>
	/// 玩家胜利的状态
	/// </summary>
	public Transform[] PlayersWin;

	/// <summary>
	/// 玩家失败的状态
	/// </summary>
	public Transform[] PlayersLose;
	
	/// <summary>
	/// 显示正在进行第几场比赛
	/// </summary>
	public UILabel CompeteNow;

	/// <summary>
	/// 显示PK已结束
	/// </summary>
	public Transform CompeteOver;

	/// <summary>
	/// 显示PK进行中
	/// </summary>
	public Transform CompeteContinue;

	/// <summary>
	/// 显示剩余时间
	/// </summary>
	public UILabel LeftTime;

	/// <summary>
	/// 查看个人奖励按钮
	/// </summary>
	public MVCEventTrigger personalRewardBtn;

	/// <summary>
	/// 查看我的奖品按钮
	/// </summary>
	public MVCEventTrigger myPrizesBtn;

	/// <summary>
	/// 十六强对战直线
	/// </summary>
	public UISprite[] line;
}
