/*
 * Holds a type label and a nested grid, item template and scroll view.
 */
using UnityEngine;

public class V_CrossServerRewardItem : MonoBehaviour
{
	public UILabel RewardType;
	
	public UIGrid ItemGrid;
	
	public Transform Item;
	
	public UIScrollView scrollView;
}
