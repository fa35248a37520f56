/*
 * Holds the fashion dress screen's references. These cover the top-bar values, the current item's
 * name, level and attribute labels, and a detail panel with its own copies of those labels. They
 * also cover the action buttons and the hero and item pictures. The class has only public fields,
 * which Unity serializes on the scene object, and no logic.
 */
using UnityEngine;

public class V_FashionDress : MonoBehaviour {
    public UILabel FightScore;
    public UILabel Copper;
    public UILabel Gold;
    public UILabel FashionDressName;
    public UILabel FashionLevel;
    public UILabel[] Attr;
    public UILabel FashionDressName_Panel;
    public UILabel FashionLevel_Panel;
    public UILabel Fashionintro;
    public UILabel[] Attr_Panel;
    public MVCEventTrigger FashionHouseBtn;
    public MVCEventTrigger CloseBtn;
    public MVCEventTrigger AddFashionDressBtn;
    public MVCEventTrigger ShowDressInfoView;
    public MVCEventTrigger FashionInfoCloseBtn;
    public MVCEventTrigger ChageFashionDressBtn;
    public MVCEventTrigger StrengthBtn;
    public MVCEventTrigger DisChargeBtn;
    public Transform MainPet;
    public Transform DressInfoView;
    public UITexture FashionDressPic_Big;
    public Transform UnDressIcon;
    public UITexture RoleHeroPic;
    public UISprite RoleHeroBgPic;
    public UISprite FashionDressPic_Small;
    public UISprite ZiSeBgPic;
    public UIAtlas ZiSeBgPic_Atlas;
}
