/*
 * Holds the avoid-war popup's close, card and gold buttons and its item count label.
 */
using UnityEngine;

public class V_TreasureAvoidWar : MonoBehaviour
{
	public MVCEventTrigger CloseBtn;
	public MVCEventTrigger AvoidWarCardBtn;
	public MVCEventTrigger GoldBtn;

	public UILabel PropNum;
}
