/*
 * Inspector references for a sign-in list screen and its item prefabs.
 */
using UnityEngine;

public class V_LoginDays:MonoBehaviour 
{

	public MVCEventTrigger CloseBtn;
	public UIScrollView ScrollView;
	public UIGrid Grid;
	public Transform SignInItemMC;
	public Transform SignInRewardMC;
}
