/*
 * Holds only serialized references to the labels, sprites, panels, buttons and atlases of the
 * astrology screen. It has no logic of its own, so all behaviour lives in the code that reads
 * these fields and wires their triggers.
 */
using UnityEngine;


public class V_Astrology : MonoBehaviour
{

    public UILabel Copper;
    public UILabel Gold;
    public UILabel Power;

    public MVCEventTrigger InstructionBtn;
    public MVCEventTrigger HideBtn;
    public MVCEventTrigger RewardBtn;
    public GameObject InstructionPanel;
    public GameObject RewardPanel;

    public MVCEventTrigger FreshBtn;
    public MVCEventTrigger CloseRewardBtn;

    public UILabel curStars;
    public UILabel RewardStars;
    public UILabel Free_refresh;
    public UILabel AstrologyNum;

    public UISprite [] starMap;
    public UISprite [] asterMap;
    public UIPanel Bar;
    //各星图的坐标 
    public UISprite [] tween;

    //三个主界面的星图 
    public UISprite [] tween2;
    //显示解开的星图 
    public MVCEventTrigger [] asterBtn;
    public UILabel label;


    public GameObject [] star_reward; 
    public UILabel [] reward_name;
    public UILabel [] reward_stars;
    public UILabel [] recive;
    public UILabel stars;
    public UILabel leaveNum;

    public UISprite [] Map;
    public UISprite [] Bg;
    public MVCEventTrigger [] IconBtn;
    public MVCEventTrigger acceptBtn;
    public MVCEventTrigger rewardrefreshBtn;
    public MVCEventTrigger promoteBtn;
    public MVCEventTrigger closeBtn;
    public GameObject windowInfo;
    public UILabel remainNum;
    public GameObject refreshObj;
    public GameObject promoteObj;
    public GameObject tankuang1;
    public GameObject tankuang2;
    public GameObject tankuang3;
    public GameObject tankuang4;
    public GameObject tankuang5;
    public MVCEventTrigger tankuang1btn;
    public MVCEventTrigger tankuang2btn;
    public MVCEventTrigger tankuang3btn;
    public MVCEventTrigger tankuang4btn;
    public MVCEventTrigger tankuang4certain;
    public MVCEventTrigger tankuang4cancel;
    public MVCEventTrigger tankuang5certain;
    public MVCEventTrigger tankuang5cancel;
    public MVCEventTrigger tankuang5close;
    public UILabel tankuang5label;
    public GameObject body;
    public MVCEventTrigger close_body_btn;
    public Transform ScrollView;
    public Transform Item;
    public MVCEventTrigger accept;
    public UIAtlas [] Atlas;
    public UIAtlas HeroBgAtlas;
    public UISprite[] shineKuang;
    public UILabel RefreshFee;
    public UILabel RefreshAstroFee;

    /// <summary>
    /// Unity constructs MonoBehaviours itself and fills these public fields from serialized scene
    /// or prefab data after construction, so this empty constructor sets nothing.
    /// </summary>
    public V_Astrology()
    {
    }
}
