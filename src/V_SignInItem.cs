/*
 * Inspector references for one sign-in row, read by M_SignInItem.
 */
using UnityEngine;

public class V_SignInItem : MonoBehaviour 
{

	public MVCEventTrigger ReceiveBtn;
	public UILabel Name;
	public GameObject Tag;
	public GrayColor Gray;
	public UIGrid Grid;
	public Transform RewardMC;
}
