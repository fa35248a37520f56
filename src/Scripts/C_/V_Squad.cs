/*
 * Inspector references for the squad screen, with no code of its own. They cover the action
 * buttons, hero name and stat labels, star and background sprites, equipment slots and SoulInfo
 * slots, and the role icon scroll with its grid and centering. They also cover the bond icons and
 * text templates, panels, the other user's name, and power and currency labels. Each SoulInfo in
 * Souls uses its own Index to choose its level requirement.
 */
using UnityEngine;

public class V_Squad : MonoBehaviour {

    public MVCEventTrigger DoubtfulBtn;
    public MVCEventTrigger ZenSoulBtn;
    public MVCEventTrigger FetterBtn;
    public MVCEventTrigger HeroInfoBtn;
    public MVCEventTrigger OneKeyEquipBtn;
    public MVCEventTrigger FashionDressBtn;

    public UILabel[] BasePropertys;
    public UILabel HeroName;
    public UILabel HeroLevel;
    public UILabel HeroStrengthenLv;
    public UILabel QualityValue;
    public UILabel HeroIntro;
    public Transform IconGroup;
    public Transform IconCopyObj;
    public GameObject[] stars;
    public EquipInfo[] Equips;
    public SoulInfo[] Souls;
    public Transform TipsPanel;
    public UITexture[] RoleIcons;
    public UIScrollView RoleIconScroll;
    public UIGrid Grid;
    public Transform PropertyPanel;
    public Transform MainPanel;
    public Transform FetterPanel;
    public UICenterOnChild CenterChild;
    public UIGrid StarGrid;
    public UISprite[] SeniorHeroBg;
    public UISprite[] LowHeroBg;

    public UIScrollView JiBanScrollView;
    public JibanIconItem[] JibanIconsL;
    public JibanIconItem[] JibanIconsR;
    public UITable JibanTextTable;
    public Transform JibanTextItem;
    public Transform JibanNameItem;
    public Transform SquadJibanBg;
    public UILabel OtherUserName;
    public Transform EquipT;
    public Transform FightSoulT;
    public UILabel SoulOrEquip;
    public UISprite SoulOrEquipPic;
	public UILabel Power;
    public UILabel Coin;
    public UILabel Gold;
    public MVCEventTrigger TestBtn;
}
