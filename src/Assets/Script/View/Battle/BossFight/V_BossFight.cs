/*
 * Holds only public references, which Unity can assign in the inspector, for a boss fight screen,
 * and has no methods of its own. In declaration order the fields form a pre-fight block of prepare
 * time, monster level, boss name, latest winner and start labels with the LatestRang and
 * StartFight triggers; a DuringFight block with the boss HP label and sprite, timers, fight stats
 * and the coin, gold, auto, relive and fight triggers; a finish panel; player power, coins and
 * gold; a rank panel with its row template; and the exit confirmation triggers.
 */
using UnityEngine;

public class V_BossFight : MonoBehaviour {
	
	public Transform PrepareTime;
	
	public UILabel NextMonsterLevel;
	
	public UILabel BossName;
	public UILabel BossNameBottom;
	
	public UILabel BossNameSmallOne;
	public UILabel BossNameSmallTwo;
	
	public UILabel LatestWinner;
	
	public UILabel BeforTime;
	public MVCEventTrigger LatestRang;
	public UILabel LatestBlood;
	public UILabel StartTime;
	public MVCEventTrigger StartFight;
	
	public Transform DuringFight;
	public MVCEventTrigger Return;
	public UILabel CampName;
	public UILabel CampLevel;
	public UILabel BossHp;
	public UILabel RemainTime;
	public UISprite BossHpSprite;
	public UILabel CoinTime;
	public MVCEventTrigger CoinBtn;
	public MVCEventTrigger GoldBtn;
	public UILabel FightCount;
	public UILabel FightScore;
	public UILabel FightAddition;
	public UILabel NowRank;
	public MVCEventTrigger FightAutoBtn;
	public UILabel FightAutoBtnText;
	public UILabel ReliveCost;
	public MVCEventTrigger ReliveBtn;
	public MVCEventTrigger FightBtn;
	public UILabel FightBtnText;
	public Transform BossDrop;
	public Transform BossDropParent;
	
	public Transform FinishPanel;
	public UILabel FinishName;
	public UILabel FinishAttack;
	public UILabel FinishRank;
	public UILabel FinishCoins;
	public UILabel FinishPrestige;
	public MVCEventTrigger FinishComfirm;
	
	public UILabel PlayerPower;
	public UILabel PlayerCoins;
	public UILabel PlayerGold;
	
	public Transform RankPanel;
	public MVCEventTrigger RankClose;
	public Transform BossFightRank;
	public Transform FightRankScroll;
	
	public Transform ExitFight;
	public MVCEventTrigger ComfirmExit;
	public MVCEventTrigger CancleExit;

	public MVCEventTrigger ExitClose;
	
	
}
