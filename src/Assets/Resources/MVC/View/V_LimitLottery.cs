/*
 * Holds the scene references for the limited lottery screen: close, single-run, ten-run and rule
 * buttons, reward and score-rank text lists, countdown, cost and score labels, and the help panel.
 */
using UnityEngine;

public class V_LimitLottery : MonoBehaviour
{
	public MVCEventTrigger CloseBtn;
	public MVCEventTrigger RunOneBtn;
	public MVCEventTrigger RunTenBtn;
	
	public MVCEventTrigger HelpBtn;//规则
	
	public UITextList RewardInfo;//提示信息
	public UITextList ScoreRankInfo;//得分排行
	public UILabel ActivityTimes;//活动倒数
	public UILabel FreeTimes;//免费倒时
	public UILabel CostGold;//花费钻石
	public UILabel Scores;//当前得分
	public Transform SelectObj;
	public Transform RewardItem;//奖励道具
	public Transform RewardMC;//奖励提示
	
	public GameObject HelpObj;
	public MVCEventTrigger HelpCloseBtn;
	public MVCEventTrigger HelpConfirmBtn;
}
