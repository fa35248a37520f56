/*
 * Holds references to a close trigger, a scroll view, its grid and two template transforms.
 */
using UnityEngine;

public class V_SignIn:MonoBehaviour 
{

	public MVCEventTrigger CloseBtn;
	public UIScrollView ScrollView;
	public UIGrid Grid;
	public Transform SignInItemMC;
	public Transform SignInRewardMC;
}
