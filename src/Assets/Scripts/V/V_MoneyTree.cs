/*
 * Holds the money tree close and start buttons.
 */
using UnityEngine;

public class V_MoneyTree : MonoBehaviour {
	public MVCEventTrigger CloseBtn;
	public MVCEventTrigger StartBtn;
}
