/*
 * Holds the camp battle screen's scene-assigned widgets: the activity time, Sprite and Rocket
 * score labels with top-three label arrays, the buttons, the player's own status labels, the
 * joiner and fight-info lists, and the reward list.
 */
using UnityEngine;

public class V_CampBattle : MonoBehaviour 
{
    public UILabel ActivityFinishTime;
    public UILabel SpriteScore;
    public UILabel SpriteFightScore;
    public UILabel RocketScore;
    public UILabel RocketFightScore;

    public GameObject RewardIntroView;
    public GameObject JoinerBattleView;

    /// <summary>
    /// SpriteTop3 and RocketTop3 are label arrays whose lengths are set in the scene, not in code.
    /// </summary>
    public UILabel[] SpriteTop3;
    public UILabel[] RocketTop3;
    public UILabel   StateContent;

//按钮管理
    public MVCEventTrigger Return;
    public MVCEventTrigger AllBattleStateBtn;
    public MVCEventTrigger PersonalBattleStateBtn;
    public MVCEventTrigger SpriteJoinerBtn;
    public MVCEventTrigger RocketJoinerBtn;
    public MVCEventTrigger JoinerCloseBtn;
    public MVCEventTrigger RewardIntroBtn;
    public MVCEventTrigger AttackAddBtn;
    public MVCEventTrigger RewardIntroCloseBtn;
    public MVCEventTrigger LessThan60Btn;
    public MVCEventTrigger MoreThan60Btn;

//人物状态信息
    public UIButton AllBattleStateBtn_Btn;
    public UIButton PersonalBattleStateBtn_Btn;
    public UIButton LessThan60Btn_Btn;
    public UIButton MoreThan60Btn_Btn;

    public UILabel  UserCamp;
    public UILabel  UserScore;
    public UILabel  Copper;
    public UILabel  Gold;
    public UILabel  FightScore;

    public UILabel  HighestContinueWin;
    public UILabel  CurrentContinueWin;
    public UILabel  HasGetExp;
    public UILabel  HasGetRep;

    public UILabel  AttackAdd;
    public UILabel  CurrentCost;

//战斗列表
    public Transform CampBattleWinList;
    public UIGrid    JoinerGrid;
    public UIScrollView JoinerScrollView;

    public UIScrollView FightInfoScrollView;

    public Transform TipsPanel;

//奖励
    public Transform CampRewardItem;
    public UIScrollView RewardScrollView;
    public UIGrid RewardGrid;
    
}
