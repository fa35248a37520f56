/*
 * Holds the hunter soul screen's references. These are grouped into an information board, an
 * upgrade board, unlock hints, currency labels, hunt and add buttons, and a tips row. The
 * information board switches between a normal-state group and a full-state group. The class has
 * only public fields and no logic.
 */
using UnityEngine;

public class V_HunterSoul : MonoBehaviour {
    public MVCEventTrigger ReturnBtn;
    public MVCEventTrigger IntroduceBtn;
    public UnityEngine.Transform InformationBoard;
    public UnityEngine.Transform UpgradeFightSoulBoard;
    /// <summary>
    /// The two state transforms are parents of the field groups listed under the section comments
    /// below.
    /// </summary>
    public UnityEngine.Transform InformationNormalState;//基本正常状态显示
    public UnityEngine.Transform InformationFullState;//法术满状态显示
    public UILabel UnOpenTips;//未解锁提示
    public UITexture UnOpenDragon;
    public UITexture OpenDragon;
    public UITexture[] DragonPaths;
    public UILabel NoOpen;
    public UILabel DouDianValue;
    public UILabel GoldValue;
    public MVCEventTrigger UnOpenDragonAddBtn;
    public MVCEventTrigger AddGoldBtn;
    public MVCEventTrigger HunterBtn;
    public MVCEventTrigger SoulValorOverBtn;
    public UnityEngine.Transform HunterIcon;
    public UnityEngine.Transform GoldTips;
    public TipsBtn[] TipsBtns;//属性Tips：共5个
    //信息状态基本类型显示
    public UILabel DragonLevel;//龙魂等级
	public UILabel DragonStar;//龙魂星级
	public UIGrid DragonStarGrid;//龙魂星级
	public UIGrid StarCrit;//星暴等级
	public UILabel StarCritNum;//星暴等级
	public UISprite DragonAttribute;//属性成长等级
	public UILabel DragonNum;//属性成长
    public MVCEventTrigger UpGradeSpecialAttributeBtn;//升级加成
    public UILabel WarSoulValor;//战魂之勇
    public MVCEventTrigger ReWorkBtn;//炼化龙魂
    //信息状态满怒气显示
    public UILabel FightSoulLevel;//关联法术等级
	public UILabel FightSoulStar;//关联法术星级
	public UIGrid FightSoulStarGrid;//关联法术星级
	public UIGrid FightSoulStarCrit;//关联法术星暴等级
	public UILabel FightSoulStarCritNum;//关联法术星暴等级
	public UISprite FightSoulAttribute;//关联法术属性成长等级
	public UILabel FightSoulNum;//关联法术属性成长
	public UISprite FightSoulSkillSprite;//关联法术图标
	public UILabel FightSoulSkillName;//关联法术名称
	public UILabel FightSoulSkillPower;//发动战功要求
	public UILabel CurFightSoulSkillEffect;//发动效果
	public Transform ComputedValue;//评分
	public Transform CurFightSoulSkillEffectRow;//当前发动效果部分的行
	public UnityEngine.Transform SoulFullBoard;
	public MVCEventTrigger FightSoulAdvenceBtn;
	public MVCEventTrigger FightSoulAttributeAdvenceBtn;
}
