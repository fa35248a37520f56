/*
 * Holds the pet bag screen's references: the return, expand and tab buttons, the pet and fragment
 * grids with their item templates and scroll views, the two tab panels, and the fight-point and
 * currency labels.
 */
using UnityEngine;

public class V_PetBag : MonoBehaviour
{
    public MVCEventTrigger ReturnBtn;
    public UILabel BagContent;
    public UIGrid PetListGrid;
    public UIGrid PatchListGrid;
    public Transform PetListItemT;
    public Transform PatchListItemT;
    public MVCEventTrigger ExpandBag;
    public MVCEventTrigger BagBtn;
    public MVCEventTrigger PatchBtn;
    public MVCEventTrigger ExpandBtn;
    public Transform BagT;
    public Transform PatchT;
    public Transform TipsPanelT;
    public UIScrollView PetScrollView;
    public UIScrollView PatchScrollView;
    //附属信息
    public UILabel UserFightPoint;
    public UILabel Copper;
    public UILabel Coin;
    
}
