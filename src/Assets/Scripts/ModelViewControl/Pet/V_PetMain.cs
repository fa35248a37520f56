/*
 * Holds every reference of the main pet screen. These include the tab buttons and the panels they
 * switch between, each panel's return and action buttons, and the pet slots with their empty, add
 * and unlock markers. They also cover the selected pet's name, level, stars and fight state, the
 * eat, feed and skill-learning widgets with their grids and templates, the pet detail popup, and
 * the fight-point and currency labels. It has no logic of its own.
 */
using UnityEngine;

public class V_PetMain : MonoBehaviour
{

    public MVCEventTrigger EatBtn; //食用
    public MVCEventTrigger FeedBtn; //合成
    public MVCEventTrigger LearnSkillBtn; //技能
    public MVCEventTrigger PetBagBtn;//灵兽背包

    //生物个人头像
    public MVCEventTrigger AvatorBtn; //个人头像

    //用于面板切换控制
    public Transform BottomT;
    public Transform BasicT;
    public Transform EatT;
    public Transform feedT;
    public Transform LearnSkillT;//技能
    public Transform AvatorT;

    //BtnEvent
    public MVCEventTrigger CloseAvator;
    public MVCEventTrigger EatReturnBtn;
    public MVCEventTrigger EatExecuteBtn;
    public MVCEventTrigger FeedReturnBtn;
    public MVCEventTrigger OneKeyFeedBtn;
    public MVCEventTrigger SkillReturnBtn;
    public MVCEventTrigger ResettingBtn;
    public MVCEventTrigger LearnExecuteBtn;

    //宠物列表
    public Transform[] NullPetsT;
    public Transform[] PetbgsT;
    public Transform NullPetDesT;
    public Transform PetAvaliableT;
    /// <summary>
    /// NGUI helper that scrolls its panel so that a chosen child sits at the centre.
    /// </summary>
    public UICenterOnChild CenterOnChild;

    //无灵兽时添加灵兽按钮
    public MVCEventTrigger[] AddPets;

    public UILabel PetName;
    public UILabel PetFightPoint;
    public UILabel PetLevel;
    //出战数量
    public UILabel UplinePetCount;
    public MVCEventTrigger GoFightBtn;

    public Transform GoFightT;
    public Transform AlreadyFightT;

    public Transform ThreeStarT;
    public Transform FourStarT;
    public Transform FiveStarT;
    public Transform StarsT;

    //喂养动画
    public Transform Anima_Feed;

    //左下
    public MVCEventTrigger AddSacrifctBtn;
    public UISprite SacrificePetPic;
    public Transform PlusIconT;

    //左上
    public UIGrid FoodsGrid;
    public Transform FoodsItem;

    //右
    public UIGrid AllPetListGrid;
    public Transform PetItem;

    //详情
    public Transform PetDetailT;

    //详情内容
    public UILabel PetDetailName;
    public UILabel PetDetailDes;
    public UILabel PetDetailGotMethod;

    public UISprite PetDetailPic;
    public UISprite PetDetailBg;
    public MVCEventTrigger PetDetailCloseBtn;

    //所有激活技能（护符技能数量）
    public UILabel MaxSkillNum;
    //技能各等级上限
    public UILabel EachSkillMaxLevel;
    //技能点会因选择宠物发生变化
    public UILabel CurrentSkillPoint;
    //技能显示列表
    public UIGrid SkillListGrid;
    public Transform SkillItemT;

    public Transform ResetBtnT;
    public Transform ResetGrayBtnT;

    //附属信息
    public UILabel UserFightPoint;
    public UILabel Copper;
    public UILabel Coin;

    //阵容指示atlas用于装备数量变化切换Matirial
    public UIAtlas[] Atlas;
    public UISprite SelectedPetBg;//已选定点击icon附属背景

    public Transform[] Positions;//灵兽选定位置
    public Transform GoFightPlusT;//灵兽选定位置加号

    public UILabel EatSkillPoint;//食用时学习技能点选择宠物显示加
    public UILabel[] PlusTypeAndValues;//可能几种加成
    public UILabel PetLevelupLevel;//升级等级
    /// <summary>
    /// NGUI slider values run from 0 to 1. The text label below is a separate display of the
    /// percentage.
    /// </summary>
    public UISlider PetExpPercentValue;//升级百分比
    public UILabel PetExpPercentText;//升级百分数显示

    public UIScrollView FoodsScrollView;
    public Transform TipsPanelT;

    //按页解锁宠物数量 blue.green.red.rost.vip
    public Transform[] PageOpensT;

    //按页解锁对应宠物
    public UIGrid PetPageGrid;

    public Transform PetPageNullT;

    //解锁按钮
    public MVCEventTrigger[] Unlocks;

    public Transform SpSkillParent;
    public UILabel SpText;
    public Transform SpSkill;
}
