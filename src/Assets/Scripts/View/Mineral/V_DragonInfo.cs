/*
 * Holds inspector-assigned references for a detail panel: labels for production, profit, time and
 * occupier, an array of helper labels, five action buttons each paired with a sprite, and a
 * confirm prompt. Renaming a field drops the reference Unity stored for it.
 */
using UnityEngine;

public class V_DragonInfo : MonoBehaviour {
	public MVCEventTrigger closeBtn;
	public MVCEventTrigger chooseBtn;
	
	public UILabel styleFly;
	public UILabel production;
	public UILabel profit;
	public UILabel profit_time;	
	public UILabel time;
	public UILabel extend;
	public UILabel occupier_name;
	public UILabel occupier_lev;
	public UILabel[] helpers;
	public UILabel num;
	public MVCEventTrigger button1;
	public MVCEventTrigger button2;
	public MVCEventTrigger button3;
	public MVCEventTrigger button4;
	public MVCEventTrigger button5;
	public MVCEventTrigger grabHelper;
	public GameObject grabWin;
	public UISprite button1Spr;
	public UISprite button2Spr;
	public UISprite button3Spr;
	public UISprite button4Spr;
	public UISprite button5Spr;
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

	/// <summary>
	/// Item is the row template and ScrollView the transform meant to hold its clones.
	/// </summary>
	public Transform Item;
	public Transform ScrollView;

	/*fly confirm*/
	public GameObject promot;
	/// <summary>
	/// Triggers that belong with the promot object above.
	/// </summary>
	public MVCEventTrigger certainCede;
	public MVCEventTrigger cancelCede;
	public MVCEventTrigger closeCede;
}
