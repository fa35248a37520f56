/*
 * Holds the search treasure screen's widgets: labels for gold, activity days, cool time and
 * remaining searches, buttons for one and five searches, and a table with a scroll view for
 * entries. It also holds a reward panel with its grid and confirm button, and a preview panel with
 * open and close buttons.
 */
using SimpleJSON;
using UnityEngine;

public class V_SearchTreasure : ViewBase
{
	public UILabel GoldCount;
	public UILabel ActivityDay;
	public UILabel CoolTime;
	public UILabel FreeSearchText;
	public Transform RewardMC;
	public MVCEventTrigger GoldOneBtn;
	public MVCEventTrigger GoldFiveBtn;
	public GameObject Gold20;
	public UILabel RemainSearchTimes;
	public Transform RemainSearch;
	public Transform Item;
	public UITable Table;
	public UIScrollView ScrollView;
	public Transform RewardItem;
	public GameObject RewardPanel;
	public UIScrollView RewardScrollView;
	public UIGrid RewardGrid;
	public MVCEventTrigger RewardConfirmBtn;
	public GameObject PreviewPanel;
	public MVCEventTrigger PreviewOpenBtn;
	public MVCEventTrigger PreviewCloseBtn;
}
