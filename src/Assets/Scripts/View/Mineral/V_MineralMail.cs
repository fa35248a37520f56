/*
 * References read by M_MineralMail: the row template and its parent, buttons, the scroll view, the
 * reward window prefab and the more row.
 */
using UnityEngine;

public class V_MineralMail : MonoBehaviour {
	public MVCEventTrigger closeBtn;
	public Transform ScrollView;
	public Transform Item;
	public MVCEventTrigger moreBtn;
	public UIScrollView view;
	public MVCEventTrigger recieveBtn;
	public Transform SignInRewardMC;
	public GameObject moreGameObject;
}
