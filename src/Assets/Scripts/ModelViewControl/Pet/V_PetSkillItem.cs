/*
 * Holds one skill tile's references, which M_PetSkillItem fills and listens to.
 */
using UnityEngine;

    public class V_PetSkillItem : MonoBehaviour {
    public Transform TextT;
    public UISprite SkillBg;
    /// <summary>
    /// Four labels: first affix name, its value, second affix name, its value.
    /// </summary>
    public UILabel[] PlusData;
    public UILabel SkillName;
    public UILabel SkillLevel;

    // 0侍神技能,1灵兽背包技能,2符文背包技能
    public UIAtlas[] PetAtlas;
    public UISprite SkillPic;

    public MVCEventTrigger PicClick;

    //我的灵兽技能列表
    public UISprite Lock;
}
