/*
 * Scene references of one recharge row: buy button, name and amount labels, and a first-recharge
 * marker.
 */
using UnityEngine;

public class V_RechargeItem : MonoBehaviour {

    public MVCEventTrigger RechargeBtn;
    public UILabel Name;
    public UILabel GoldNum;
    public UILabel IconNum;
    public GameObject FirstRechargeObj;
}
