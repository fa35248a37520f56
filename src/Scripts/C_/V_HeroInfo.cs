/*
 * Inspector-assigned references for the hero detail view, with no logic of its own. They cover a
 * texture portrait with its background sprite and the action buttons, including unlock with its
 * label. There are labels for name, quality, levels, skill and hero intros, base and combat stats,
 * talent and bond. There are also section background sprites, star objects and grid, a nation
 * icon, and the evolution panel with its grid. Other code reads and writes these fields.
 */
using UnityEngine;

public class V_HeroInfo : MonoBehaviour {

    public UITexture RoleIcon;
    public UISprite RoleIconBg;

    public MVCEventTrigger CloseBtn;
    public MVCEventTrigger ReplaceBtn;
    public MVCEventTrigger AwakeBtn;
    public MVCEventTrigger ForwardBtn;
    public MVCEventTrigger StrengthBtn;
    public MVCEventTrigger ChangeSkillBtn;
    public MVCEventTrigger ConfirmBtn;
    public MVCEventTrigger ReplaceHuobanBtn;
    public MVCEventTrigger PutdownBtn;
    public MVCEventTrigger UnlockBtn;
    public UILabel UnlockBtnLabel;
    public GameObject[] stars;
    public UITable Table;
    public UISprite SkillBg;
    public UISprite JibanBg;
    public UISprite TalentBg;
    public UISprite AwakeBg;
    public UISprite IntroBg;

    public UILabel HeroName;
    public UILabel HeroQuality;
    public UILabel HeroLv;
    public UILabel StrengthLv;
    public UILabel NormalSkilIntro;
    public UILabel AngrySkilIntro;
    public UILabel HeroIntro;
    public UILabel Command;
    public UILabel Force;
    public UILabel Wisdom;
    public UILabel Heath;
    public UILabel Attack;
    public UILabel Physicaldefense;
    public UILabel Magicaldefense;
    public UILabel Talent;
    public UILabel Jiban;

    public GameObject StarHeroIconObj;
    public UISprite NationIcon;
    public GameObject HeroEvolutionPanel;
    public Transform HeroEvolutionTrsf;
    public UIGrid HeroEvoGrid;
    public UIGrid StarGrid;
}
