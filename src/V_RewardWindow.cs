/*
 * Inspector references for a reward window: two buttons, title, grid, reward prefab and two
 * labels.
 */
using UnityEngine;

public class V_RewardWindow:MonoBehaviour 
{

	public MVCEventTrigger CloseBtn;
	public MVCEventTrigger ConfirmBtn;

	public UIGrid Grid;
	public Transform RewardMC;
	public UILabel Title;
	public UILabel OldTili;
	public UILabel NewTili;
}
