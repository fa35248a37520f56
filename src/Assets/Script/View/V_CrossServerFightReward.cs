/*
 * Holds a close trigger, the grid, row template, scroll view and tip transform for a reward list.
 */
using UnityEngine;

public class V_CrossServerFightReward : MonoBehaviour
{
	public MVCEventTrigger CloseBtn;

	//让外部GRID重置
	//grid上挂belong列表ui中的FriendItem预设体，生成的item会按顺序排序
	public UIGrid rewardListGrid;

	//grid上挂belong列表ui中的FriendItem预设体，生成的item会按顺序排序
	public Transform rewarItem;

	public UIScrollView rewardScrollView;

	public Transform tip;
}
