/*
 * Holds the widget references for the limit-exchange panel, set in the Inspector: the exchange
 * item grid and scroll views, the period and countdown labels, and the reward preview with its
 * open and close triggers.
 */
using UnityEngine;

public class V_LimitExchange : MonoBehaviour {
	
	//UI
	public UIGrid ItemGrid;
	public Transform ItemT;
	public UILabel ActivityPeriod;//活动周期
	public UILabel EndLeftTime;   //结束倒计时
	public Transform RewardPreview;//奖励预览
	public MVCEventTrigger ClosePreviewBtn;
	public MVCEventTrigger PreviewBtn;

	public UIGrid HerosoulGrid;
	public UIGrid TreasureGrid;
	public Transform PreviewItemT;

	public UIRect TreasureRect;
	public UIRect HerosoulRect;
	public UIScrollView ListScrollView;
	public UIScrollView ExchangeScrollView;
}
