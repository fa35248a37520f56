/*
 * Holds the scene references for the copy stage screen: navigation buttons, copy name and star
 * totals, player level, experience and stamina, reward box widgets, the box reward popup,
 * containers for stage nodes and the difficulty panel, and a level turntable entry. It has no
 * logic of its own; other code reads and sets these fields.
 */
using UnityEngine;

public class V_CopyPoint : MonoBehaviour
{    
    public MVCEventTrigger BackBtn;
    public MVCEventTrigger RankBtn;
    public MVCEventTrigger LineupBtn;
    public MVCEventTrigger LevelTurntableBtn;

    public UILabel CopyName;
    public UILabel CurrentStars;
    public UILabel MaxStars;

    public UILabel Level;
    public UILabel Exp;
    public UILabel Physical;
    public UIProgressBar ExpProgress;

    public MVCEventTrigger NextChapterBtn;
    /// <summary>
    /// Box widgets come as separate arrays, so code that indexes them by box needs their lengths to
    /// match.
    /// </summary>
    public GameObject[] BoxObjs;
    public UILabel[] BoxStars;
    public UISprite[] BoxBgs;
    public UIButton[] BoxBgButtons;
    public MVCEventTrigger[] BoxBtns;
    public GameObject[] BoxCompleteEffects;
    public Transform PointObj;
    //节点父级
    public Transform PointParent;


    public GameObject BoxRewardObj;
    public UILabel BoxNeedStars;
    public MVCEventTrigger BoxRewardClose;
    public UIGrid RewardGrid;
    public Transform RewardItem;
    public MVCEventTrigger BoxRewardBtn;

    public GrayColor Gray;
    public UISprite Bg;
    
    public Transform PointDiffObj;

    public Transform TipsPanel;
    public Transform RewardMC;

    public GameObject LevelTurntableObj;
    public TweenScale LevelTurntableEffect;
    public UIAtlas BgAtlas;
    
}
