/*
 * Holds the settlement screen's references; M_FightSettlement clones FightSettlementItem into
 * Table once per reward row.
 */
using UnityEngine;

public class V_FightSettlement : MonoBehaviour
{
    public MVCEventTrigger ConfirmBtn;
    public UILabel PointName;
    public UIScrollView ScrollView;
    public UITable Table;
    public Transform FightSettlementItem;
}
