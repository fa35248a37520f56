/*
 * Scene references for the equipment change view: return button, item template, grid and title.
 */
using UnityEngine;

public class V_ChangeEquip : MonoBehaviour {

    public MVCEventTrigger ReturnBtn;
    public Transform EquipItem;
    public UIGrid Grid;
    public UILabel Title;
	
}
