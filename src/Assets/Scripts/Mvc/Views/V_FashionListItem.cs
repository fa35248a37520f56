/*
 * UI references for one fashion list row, filled by M_FashionListItem; HasEquip and LoadEquipBtn
 * are toggled by equip state.
 */
using UnityEngine;

public class V_FashionListItem : MonoBehaviour {
    public UISprite FashionIcon;
    public UILabel FashionLevel;
    public UILabel FashionName;
    public UILabel FashionStart;
    public UILabel FashionAttr;
    public UILabel FashionQuality;
    public MVCEventTrigger StrengthBtn;
    public MVCEventTrigger LoadEquipBtn;
    public Transform HasEquip;
}
