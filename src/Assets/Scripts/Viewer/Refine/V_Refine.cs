/*
 * Inspector references for the refine screen. Tab, icon, type and explain widgets are grouped in
 * arrays, next to single fields for power, copper and gold. It also holds the reborn slot, an
 * effect object and a reward template. There are three icon atlases for heroes, equipment and
 * goods, plus the confirm, cancel and close buttons of a refine prompt.
 */
using UnityEngine;
using SimpleJSON;

public class V_Refine : MonoBehaviour 
{
    public UILabel Power;
    public UILabel Copper;
    public UILabel Gold;

    public MVCEventTrigger IntroBtn;
    public MVCEventTrigger MysticShopBtn;

    public MVCEventTrigger[] TabBtns;
    public UISprite[] TabSprites;
    public UILabel[] TabLabels;
    public GameObject[] TabObjs;

    public MVCEventTrigger[] IconBtns;
    public GameObject[] IconObjs;
    public GameObject[] IconAddObjs;
    public UISprite[] IconSprites;
    public UISprite[] IconBgSprites;
    public UILabel[] IconLabels;

    public MVCEventTrigger RefineBtn;
    public MVCEventTrigger[] TypeAddBtns;
    public UILabel[] TypeLabels;

    public MVCEventTrigger RebornBtn;
    public MVCEventTrigger RebornAddBtn;
    public GameObject RebornAddObj;
    public GameObject RebornIconObj;
    public UISprite RebornIcon;
    public UISprite RebornIconBg;
    public UILabel RebornName;
    public UILabel RebornCost;

    public GameObject EffectObj;

    public Transform RewardMC;

    public GameObject[] ExplainObjs;
    public MVCEventTrigger[] ExplainCloseBtns;

    public UIAtlas HeroAtlas;
    public UIAtlas EquipAtlas;
    public UIAtlas GoodAtlas;

    public GameObject FiveStarHeroTipObj;

    public MVCEventTrigger ConfirmRefineBtn;
    public MVCEventTrigger CancelRefineBtn;
    public MVCEventTrigger CloseRefineBtn;

}
