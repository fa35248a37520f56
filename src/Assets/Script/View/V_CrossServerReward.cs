/*
 * Holds a close trigger, the grid, row template and scroll view.
 */
using UnityEngine;

public class V_CrossServerReward : MonoBehaviour
{
	public MVCEventTrigger CloseBtn;

	public UIGrid RewardsListGrid;
	public Transform RewardsItem;
	public UIScrollView scrollView;
}
