/*
 * Holds widget references for a main screen built on ViewBase. It carries the same detail-panel
 * fields as V_DragonInfo but with six buttons, plus popup lists, two list templates, a journal
 * section and mail indicators. Unity stores each assignment under its field name, so renaming,
 * including fixing spellings such as jourbalScro or assit, loses the inspector reference.
 */
using UnityEngine;
using SimpleJSON;

public class V_Mineral : ViewBase {
	public UILabel fighting;
	public UILabel spirit;
	public UILabel gold;
	public UILabel copper;
	public MVCEventTrigger intruBtn;
	public MVCEventTrigger closeIntru;
	public GameObject explain;
	public MVCEventTrigger backBtn;
	
	public MVCEventTrigger mineDragon;
	public MVCEventTrigger ordinaryBtn;
	public MVCEventTrigger goldBtn;
	public MVCEventTrigger moreDragon;

	
	public GameObject DragonInfor;
	public UILabel flyTime;
	
	public MVCEventTrigger closeBtn;
	public MVCEventTrigger chooseBtn;
	public MVCEventTrigger ordinaryFly;
	public MVCEventTrigger goldFly;
	
	public UILabel production;
	public UILabel profit;
	public UILabel profit_time;
	public UILabel time;
	public UILabel extend;
	public UILabel occupier_name;
	public UILabel occupier_lev;
	public UILabel[] helpers;
	public UILabel num;
	/// <summary>
	/// Six buttons, each paired with the matching sprite below, one more than the standalone detail
	/// panel has.
	/// </summary>
	public MVCEventTrigger button1;
	public MVCEventTrigger button2;
	public MVCEventTrigger button3;
	public MVCEventTrigger button4;
	public MVCEventTrigger button5;
	public MVCEventTrigger button6;
	public MVCEventTrigger grabHelper;
	public UISprite button1Spr;
	public UISprite button2Spr;
	public UISprite button3Spr;
	public UISprite button4Spr;
	public UISprite button5Spr;
	public UISprite button6Spr;
	public UILabel title;
	public UILabel reminedNum;
	public UISprite kind1Spr;
	public UISprite kind2Spr;
	public UISprite kind3Spr;
	public UILabel kind;
	public UILabel kind2;
	public UILabel kind3;
	public GameObject owner;
	public GameObject assit;
	public GameObject des;
	public UILabel label;
	public UISprite chooseSpr;
	
	/*fly confirm*/
	public GameObject promot;
	public MVCEventTrigger certainCede;
	public MVCEventTrigger cancelCede;
	public MVCEventTrigger closeCede;
	
	public MVCEventTrigger rabHelper;
	
	/*select*/
	public UIPopupList populist;
	/// <summary>
	/// UIPopupList is the NGUI dropdown; popuBtn and popu2Btn further down are separate triggers.
	/// </summary>
	public UIPopupList populist2;
	
	/// <summary>
	/// DragonItem is one template. scrollView and ScrollView are distinct fields that differ only
	/// in case, so pick the right one when wiring.
	/// </summary>
	public Transform DragonItem;
	
	public Transform scrollView;
	public UIScrollView grid;
	
	public GameObject FeiLong_now;
	
	public MVCEventTrigger popuBtn;
	public MVCEventTrigger popu2Btn;

	/// <summary>
	/// A second template-and-parent pair, named like the one in V_DragonInfo.
	/// </summary>
	public Transform ScrollView;
	public Transform Item;
	public GameObject grabWin;

	public UISprite goldSprite;
	public UISprite normalSprite;

	public UILabel kindlabel;
	public MVCEventTrigger close_help;
	public UILabel goldNum;
	public UISprite shineSprite1;
	public UISprite shineSprite2;

	/*journal*/
	public MVCEventTrigger journalBtn;
	/// <summary>
	/// journalItem is the journal row template and jourbalScro the transform kept with it.
	/// </summary>
	public Transform jourbalScro;
	public Transform journalItem;
	public GameObject journal;
	public MVCEventTrigger closeJournal;


	public UILabel desInstru;

	//mail
	public Transform RedDotT;
	/// <summary>
	/// Mail section: a transform, a count label and the mail button.
	/// </summary>
	public UILabel HintNum;
	public MVCEventTrigger MailBtn;

}
