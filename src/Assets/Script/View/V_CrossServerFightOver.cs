using UnityEngine;

public class V_CrossServerFightOver : MonoBehaviour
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
	/// 查看跨服银币池的按钮
	/// </summary>
	public MVCEventTrigger PKSilverPoolBtn;

	/// <summary>
	/// more 按钮
	/// </summary>
	public MVCEventTrigger refreshBtn;

	/// <summary>
	/// 战报的button
	/// </summary>
	public MVCEventTrigger reportBtn;

	/// <summary>
	/// 查看历届状态
	/// </summary>
	public MVCEventTrigger PKDetailReviewBtn;

	/// <summary>
	/// 查看个人奖励
	/// </summary>
	public MVCEventTrigger personalReward;

	/// <summary>
	/// 查看我的奖品
	/// </summary>
	public MVCEventTrigger prizesBtn;

	/// <summary>
	/// 右侧4个 竞猜按钮
	/// </summary>
	public MVCEventTrigger[] BetBtns;

	/// <summary>
	/// 点击进入战斗详情页
	/// </summary>
	public MVCEventTrigger[] SeeFightDetails;
	
	/// <summary>
	/// 文本  玩家名称
	/// </summary>
	public UILabel[] PlayersName;
	
	/// <summary>
	/// 文本 战力
	/// </summary>
	public UILabel[] PlayersStrength;
	
	/// <summary>
	/// 头像
	/// </summary>
	public UITexture[] PlayersPic;
	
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
	/// 竞猜奖励
	/// </summary>
	public UILabel[] GetBets;

	/// <summary>
	/// 冠军gameobject
	/// </summary>
	public Transform Champion;

	/// <summary>
	/// 查看四个奖品的按钮
	/// </summary>
	public MVCEventTrigger[] prizes;

	/// <summary>
	/// 战报的战力
	/// </summary>
	public UILabel Strength;
	
	/// <summary>
	/// 战报的铜钱
	/// </summary>
	public UILabel Copper;
	
	/// <summary>
	/// 战报的元宝
	/// </summary>
	public UILabel Gold;

	/// <summary>
	/// 四个直线攻击线
	/// </summary>
	public UISprite[] lines;
}
