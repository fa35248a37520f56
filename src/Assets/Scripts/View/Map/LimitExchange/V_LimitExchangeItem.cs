/*
 * Holds the widget references for one exchange slot: the title, the refresh and exchange buttons,
 * the cost and count labels, and the icon template and its parent.
 */
using UnityEngine;

public class V_LimitExchangeItem : MonoBehaviour {
	public UILabel Title;
	public MVCEventTrigger RefreshBtn;
	public MVCEventTrigger ExchangeBtn;
	public UILabel RefreshCost;
	public Transform ItemT;
	public Transform ItemParent;
	public UILabel ExchangeTimes;
	public UILabel TotalTimes;

	public Transform item;
	public GameObject itemObj;
}
