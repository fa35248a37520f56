/*
 * References for the strengthen material picker: return and confirm buttons, a grid with hero and
 * goods templates, and labels.
 */
using UnityEngine;

public class V_StrengthChoose : MonoBehaviour {

    public MVCEventTrigger ReturnBtn;
    public MVCEventTrigger ConfirmBtn;
    public UIGrid Grid;
    public Transform HeroItem;
    public Transform GoodsItem;//物品条目
    public UILabel SelectNum;
    public UILabel GetExp;
    public UILabel Title;
    public UILabel Des1;
}
