/*
 * Holds the pet detail panel's references: name, level, star groups, action buttons and model
 * texture, and the skill grids with their item template. It also holds four talent groups, each
 * with picture, activated-marker and text arrays.
 */
using UnityEngine;

public class V_PetDetailInfo : MonoBehaviour
{
    public MVCEventTrigger CloseBtn;

    //左1
    public UILabel PetName;
    public UILabel PetLevel;
    public Transform ThreeStarT;
    public Transform FourStarT;
    public Transform FiveStarT;
    public MVCEventTrigger ChangePetBtn;
    public MVCEventTrigger UnloadBtn;
    public MVCEventTrigger SkillPreviewBtn;
    public UITexture PetTexture;

    //左2
    public Transform SpeciallSkillT;
    public UIGrid SkillGrid;
    public Transform SkillItemT;
    public Transform NormalSkillT;

    //宠物技能列表
    public Transform NormalSkillT2;
    public UIGrid SkillGrid2;

    /// <summary>
    /// The Two, Three, Four and Six groups share one layout: a root transform plus three arrays.
    /// </summary>
    public Transform TwoTalentSkillT;
    public UISprite[] TwoPic;   //6个
    public UISprite[] TwoActived;
    public UILabel[] TwoWord;

    public Transform ThreeTalentSkillT;
    public UISprite[] ThreePic;   //6个
    public UISprite[] ThreeActived;
    public UILabel[] ThreeWord;

    public Transform FourTalentSkillT;
    public UISprite[] FourPic;   //6个
    public UISprite[] FourActived;
    public UILabel[] FourWord;

    public Transform SixTalentSkillT;
    public UISprite[] SixPic;   //6个
    public UISprite[] SixActived;
    public UILabel[] SixWord;
}
