/*
 * Holds the contest screen's scene references for the model to drive. These include the score,
 * endurance, rank and cooldown labels, the tab switches, and the enemy and reward lists with their
 * item templates, scroll views and grids. They also include the mail and enemy red markers and
 * per-slot arrays for player names, score levels, icons and backgrounds.
 */
using UnityEngine;

public class V_Contest : ViewBase
{
	public UILabel Score;
	public UILabel Endurance ;
	public UILabel Ranking;
	public UILabel CoolTime;

	public MVCEventTrigger ReturnBtn;
	public UILabel[] UserInfo;
	public MVCEventTrigger[] SwitchBtn ;
	public UILabel[] SwitchText ;
	public GameObject EnemyPanel ;
	public MVCEventTrigger RefreshBtn;
	public MVCEventTrigger[] PlayerFightingBtn;
	public UILabel FreeChalengeTimes;
	public UILabel BuyChalengeTimes;
	public Transform TipPanel;
	//功能图标
	public MVCEventTrigger MailBtn;
	public GameObject MailRedObj;

	//仇敌按钮
	public Transform EnemyItem;
	public UIScrollView EnemyScrollView;
	public GameObject EnemyRedObj;
	public UIGrid EnemyGrid;

	//竞技场奖励按钮
	public MVCEventTrigger RewardOpenBtn;
	public GameObject RewardPanel;
	public MVCEventTrigger RewardCloseBtn;
	public Transform RewardItem;
	public UIScrollView RewardScrollView;
	public UIGrid RewardGrid;
	//排行榜按钮
	public MVCEventTrigger OpenRankingBtn;
	//增加挑战次数
	public MVCEventTrigger AddChgeBtn;

	public UILabel[] NickName;
	public UILabel[] ScoreLevel;
	public UITexture[] PlayerIcon;
	public UITexture[] PlayerBg;
}
