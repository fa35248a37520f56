/*
 * Holds the pet selection list's return button, grid and item template, and a bottom bar with
 * count, skill-point, confirm and empty-list labels.
 */
using UnityEngine;

public class V_PetList : MonoBehaviour
{

    public MVCEventTrigger ReturnBtn;

    public UIGrid PetListGrid;  //宠物孵育列表

    public Transform PetItemT;

    public Transform BottomT;

    //底部
    public UILabel SelectNum;
    public UILabel GotSkillPoint;
    public MVCEventTrigger ConfirmBtn;
    public UILabel NoPetDec;

}
