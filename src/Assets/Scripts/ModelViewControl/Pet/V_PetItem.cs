/*
 * Holds one pet list entry's references, used across several screens. These cover level, name,
 * stars, points and picture, plus the selection, feed, skill-learning, fragment and combine
 * controls that a screen shows as needed.
 */
using UnityEngine;

public class V_PetItem : MonoBehaviour
{
    public UILabel PetLevel;
    public UILabel PetName;
    public Transform[] Stars;
    public UILabel SkillPoint;
    public UILabel Quality;
    public UILabel BattlePoint;
    public UISprite PetPic;
    public MVCEventTrigger SelectBtn;
    public MVCEventTrigger IconBtn;
    public Transform GouT;//打钩

    public Transform SelectT; //忘记技能、宠物重生被放大的操作
    public Transform SelectStateT;//选中时放大与取消放大位置不一样
    public MVCEventTrigger ChooseBtn;

    public Transform FeedStateT;//宠物合成时需要取消放大位置不一样
    public MVCEventTrigger FeedBtn;

    //foodsBack
    public MVCEventTrigger LearnSkillBtn;

    //petBack
    public Transform PetInfoT;
    public Transform PatchT;
    public UILabel PatchNum;

    //符合条件显示
    public UISprite PetBg;

    //碎片合成
    public Transform CompleteT;
    public Transform UncompleteT;
    public MVCEventTrigger CombineBtn;

}
