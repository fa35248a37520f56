/*
 * Holds references for the fight soul upgrade panel. These are five hole buttons with matching
 * gate objects, the upgrade button with its label, and level, star and crit displays. They also
 * cover the skill's name, icon, power and effect. Several rows are stored as Transforms along with
 * begin and end markers, so other code can place or hide them. The class has only public fields
 * and no logic.
 */
using UnityEngine;

public class V_UpgradeFightSoul : MonoBehaviour {
    public MVCEventTrigger CloseBtn;
    //战魂孔位置  5个
    public MVCEventTrigger[] FightSoulHoles;
    //对应5个战魂孔位上的opengate  当孔位未开启是显示该物体
	public UnityEngine.GameObject[] OpenGate;
    public MVCEventTrigger UpgradeButton;//升级按钮
    public UILabel UpgradeButtonLabel;
    public UILabel DouDianValue;//斗点
    public UILabel FightSoulLevel;//战魂等级
    public UILabel FightSoulStar;//战魂星级
    public UIGrid FightSoulStarGrid;//战魂星级列表排列框
    public UIGrid FightSoulStarCrit;//战魂暴击列表
    public UILabel FightSoulStarCritNum;//战魂暴击数
    public UISprite BottomRightSprite;
    public UITexture FightSoulStarCritIcon;
    public UILabel FightSoulArtistryLevel;//战魂才艺等级
    public UISprite FightSoulArtistryImage;//战魂才艺图片显示
    public UILabel ComputedValue;//评分
    public UILabel ComputedValueAdd;//评分加值
    public UILabel FightSoulSkillName;//战魂技能名
    public UITexture FightSoulSkillPic;//战魂技能图标
    public UILabel FightSoulSkillPower;//战魂技能发动耗费战功
    public UILabel CurFightSoulSkillEffect;//战魂技能发动效果
    public Transform ComputedValueBeginning;//评分起点
    public Transform ComputedValueEnd;
    public Transform NextNeedingPowerBegining;//下阶战魂攻击需求起点
    public Transform NextNeedingPowerEnd;
    public Transform EmotionPointEnd;//情绪值评分终点
    public Transform EmotionValueLabel;//情绪值
    public Transform FightSoulTopSelected;//战魂选中图片
    public Transform CurFightSoulSkillEffectRow;//战魂发动效果部分的行
    public Transform ComputedValueRow;//评分行
    public Transform EmotionValueRow;//情绪值行
    public Transform NextNeedingPowerRow;// 下阶战魂发动需求
}
