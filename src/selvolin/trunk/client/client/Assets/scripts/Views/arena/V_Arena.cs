/*
 * Holds the inspector references for the arena screen that M_Arena drives: purse labels, tab
 * buttons and styles, header labels, the shared scroll grid with its two row prefabs, and the
 * lucky-ranking panel.
 */
using UnityEngine;
using SimpleJSON;

public class V_Arena : MonoBehaviour {

	public UILabel Power;
	public UILabel Copper;
	public UILabel Gold;
	public MVCEventTrigger BackBtn;
	public MVCEventTrigger MailBtn;
	public GameObject MailRedObj;//邮件红点

	public MVCEventTrigger[] TabBtns;
	public UISprite[] TabSprites;
	public UILabel[] TabLabels;

	public UILabel Ranking;
	public UILabel Prestige;
	public UILabel CountDown;
	public UILabel ExchangePrestige;
	public MVCEventTrigger LuckyRankBtn;
	public UIScrollView ScrollView;
	public UIGrid Grid;

	public Transform ArenaItem;

	public Transform ExchangeItem;

	public GameObject Des;//描述区

	public Transform ExchangeProp;
	public GameObject LuckyRankObj;
	public MVCEventTrigger LuckyRankCloseBtn;
	/// <summary>
	/// M_Arena indexes these five arrays up to 9, so each needs at least ten labels.
	/// </summary>
	public UILabel[] LastRanking;
	public UILabel[] LastRankName;
	public UILabel[] LastRankReward;
	public UILabel[] NowRanking;
	public UILabel[] NowRankReward;

	public MVCEventTrigger PlusBtn;
	public UILabel CurLeaveTime;

	public Transform TipsPanel;
	public V_Arena(){

	}
}
