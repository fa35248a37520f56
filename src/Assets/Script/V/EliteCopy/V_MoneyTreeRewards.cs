/*
 * Holds the money tree reward labels and the confirm button.
 */
using UnityEngine;

public class V_MoneyTreeRewards : MonoBehaviour {
	public UILabel Damage;
	public UILabel Silver;
	public MVCEventTrigger ConfirmBtn;
}
