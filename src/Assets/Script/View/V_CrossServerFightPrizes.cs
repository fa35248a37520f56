/*
 * Holds a title, close trigger, grid, item template, scroll view and tip label.
 */
using UnityEngine;

public class V_CrossServerFightPrizes : MonoBehaviour
{
	public UILabel title;
	public MVCEventTrigger CloseBtn;
	public UIGrid rewardListGrid;
	//grid上挂belong列表ui中的FriendItem预设体，生成的item会按顺序排序
	public Transform rewarItem;
	
	public UIScrollView rewardScrollView;
	
	public UILabel tip;
}
