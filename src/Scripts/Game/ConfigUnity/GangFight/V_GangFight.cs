/*
 * Holds references to the gang fight screen's labels, buttons, progress bar and panel roots, and
 * has no logic of its own. Public fields of a MonoBehaviour are serialized, so each one is set in
 * the inspector and must stay linked there. The fields are grouped by sub-panel: main view, ready,
 * revive, FAQ, over, reward, quit confirm, select enemy and battle info. Each panel has a
 * GameObject reference, so other code can show or hide it.
 */
using UnityEngine;

public class V_GangFight : MonoBehaviour
{
	public UILabel PlayerState;
	public UILabel GameLeftTime;
	public UILabel BossName;
	public UILabel HPValue;
	/// <summary>
	/// A UIProgressBar takes a value from 0 to 1, so HP has to be given as a fraction, shown next
	/// to the HPValue text.
	/// </summary>
	public UIProgressBar HPSpriteBar;
	public UILabel MyHitValue;
	
	public UILabel Copper;
	public UILabel Gold;
	
	public UILabel Power;
	public UILabel RankName;
	
	public GameObject GameOverTips;

	
	public MVCEventTrigger ChatBtn;
	public MVCEventTrigger HitBtn;
	public MVCEventTrigger CloseBtn;
	public MVCEventTrigger InfoBtn;
	public MVCEventTrigger BattleInfoBtn;
	/// <summary>
	/// There are separate tab arrays, one for the main panel and one for the battle info panel.
	/// </summary>
	public TabButton[] MainPanelTabBtn;
	public TabButton[] BIPanelTabBtn;
	public MVCEventTrigger FAQBtn;
	
	public UISprite PlayerStateIcon;
	
	public GameObject RobotObj;
	public GameObject HPBarObj;
	public GameObject FightBtnObj;
	public UILabel HandTitle;
	
	public Transform MainPanelNode;
	public Transform SEPanelNode;
	public Transform BIPanelNode;
	public Transform RewardPanelNode;
	public Transform OverPanelTopNode;
	public Transform OverPanelBottomNode;
	public Transform BgObj;
	
	//ready panel
	public GameObject ReadyPanel;
	public MVCEventTrigger ReadyCloseBtn;
	public MVCEventTrigger ReadyGoBtn;
	public GameObject ReadyGoBtnObj;
	public UILabel ReadyLeftTime;
	public UILabel ReadyDefName;
	public UILabel ReadyWelcomeText;
	//end
	
	//revive panel
	public GameObject RevivePanel;
	public UILabel CurStateText;
	public UILabel CurCoolingTime;
	public MVCEventTrigger ReviveBtn;
	public UILabel CostGoldNum;
	//end
	
	//faq panel
	public GameObject FAQPanel;
	public MVCEventTrigger FAQPanelQuitBtn;
	//end
	
	//over panel
	public GameObject OverPanel;
	public UILabel ResultTitle;
	public UILabel FinalWinner;
	public UILabel MyResult;
	public UILabel MyResultReward;
	public MVCEventTrigger MyResultComfirmBtn;
	public GameObject MyResultComfirmBtnObj;
	public MVCEventTrigger OverPanelCloseBtn;
	//end
	
	//reward panel
	public GameObject RewardPanel;
	public UILabel BoxNum;
	public UILabel RewardReleaseLeftTime;
	public MVCEventTrigger RewardCloseBtn;
	public UIScrollView RankScrollView;
	//end
	
	//quit confirm panel
	public GameObject QuitPanel;
	public MVCEventTrigger QuitConfirmBtn;
	public MVCEventTrigger QuitCancelBtn;
	//end
	//select enemy panel
	public GameObject SelectEnemyPanel;
	public MVCEventTrigger SECloseBtn;
	public UILabel SECurState;
	//end
	//battle info panel
	public GameObject BattleInfoPanel;
	public MVCEventTrigger BICloseBtn;
	public MVCEventTrigger BIAllBattleInfoBtn;
	public MVCEventTrigger BIMyBattleInfo;
	public UILabel BattleInfoText;
	
	/// <summary>
	/// These are five separate labels rather than an array, so code has to address each one by
	/// name.
	/// </summary>
	public UILabel FlyNoticeTextOne;
	public UILabel FlyNoticeTextTwo;
	public UILabel FlyNoticeTextThree;
	public UILabel FlyNoticeTextFour;
	public UILabel FlyNoticeTextFive;
	//end
	
}
