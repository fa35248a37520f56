/*
 * Holds the scene references for the advancement screen, one hero list card and one hero soul
 * card. The models fill them directly.
 */
using SimpleJSON;
using UnityEngine;
public class V_GeneralsAdvanced : MonoBehaviour {
    /// <summary>
    /// Index 0 shows the current hero and index 1 the next stage. The same pairing holds for Name,
    /// Level, Hp, Attack, Def, MDef, ForwardLevel, QuatityLevel, NationIcons, StarGrids,
    /// SeniorHeroBg and LowHeroBg.
    /// </summary>
    public UITexture[] Icon;
    public UILabel[] Name;
    public UILabel[] Level;
    public UILabel[] Hp;
    public UILabel[] Attack;
    public UILabel[] Def;
    public UILabel[] MDef;
    public UILabel[] ForwardLevel;
    public UILabel[] QuatityLevel;
    public UILabel CostMoney;
    public UISprite[] Item;
    public UILabel[] ItemNum;
    public GameObject[] LStars;
    public GameObject[] RStars;
    public GameObject RightPart;
    /// <summary>
    /// Parallel slot arrays with ItemNums, ItemIcons and ItemIconBgs: slot z in each belongs to the
    /// same cost entry, items first and then cards.
    /// </summary>
    public GameObject[] Items;
    public UILabel[] ItemNums;
    public UISprite[] ItemIcons;
    public UISprite[] ItemIconBgs;
    public UISprite[] NationIcons;
    public MVCEventTrigger ReturnBtn;
    public MVCEventTrigger AdvancedBtn;
    public MVCEventTrigger SelectHeroBtn;
    public UIAtlas ItemIconAtlas;
    public UIAtlas HeroIconAtlas;
    public Transform AdvanceSuccessPanel;
    public Transform zhuangchangMC;
    public GameObject RightBody;
    public GameObject ToTop;
    public UISprite[] SeniorHeroBg;
    public UISprite[] LowHeroBg;
    public UIGrid[] StarGrids;

}

public class V_GeneralsItem : MonoBehaviour {
    public UILabel Lv;
    public UILabel Name;
    public UILabel ForwardLv;
    public UILabel Quanlity;
    public UISprite Profession;
    public UISprite QuanlityIcon;
    public UISprite Icon;
    public GameObject[] Stars;
    public GameObject OnStageLabelObj;
    public GameObject StrengthBtnObj;
    public GameObject FashionClothBtnObj;
    public MVCEventTrigger LvUpBtn;
    public MVCEventTrigger FashionClothBtn;
    public MVCEventTrigger StrengthBtn;
    public MVCEventTrigger IconBtn;
    public UIGrid StarGrid;
}

public class V_GeneralsSoulItem : MonoBehaviour {
    public UILabel Lv;
    public UILabel Name;
    public UILabel ProgressNum;
    public UISprite QuanlityIcon;
    public UISprite Icon;
    public UISprite Nation;
    public GameObject[] Stars;
    public GameObject UnableSignObj;
    public MVCEventTrigger IconBtn;
    public MVCEventTrigger MixupBtn;
    public GameObject MixupBtnObj;
    public UIGrid StarGrid;
}
