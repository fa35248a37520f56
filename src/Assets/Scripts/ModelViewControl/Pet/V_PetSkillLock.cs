/*
 * Holds the skill lock popup's buttons, level, icon, background, name and caption, plus four
 * description labels and a toggle for the second pair.
 */
using UnityEngine;

public class V_PetSkillLock : MonoBehaviour
{
    public MVCEventTrigger CloseBtn;
    public MVCEventTrigger CancelBtn;
    public MVCEventTrigger LockBtn;

    public UILabel SkillLevel;
    public UISprite SkillPic;
    public UISprite SkillBg;
    public UILabel SkillDesLevel;
    public Transform DesThreeT;
    public UILabel[] Des;
    public UILabel SkillName;
    public UILabel LockOrUnlock;
}
