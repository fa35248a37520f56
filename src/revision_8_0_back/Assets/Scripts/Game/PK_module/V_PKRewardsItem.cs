using UnityEngine;

using SimpleJSON;

/// <summary>
/// Holds one rewards row: its type label, its item grid and scroll view, and the item template.
/// </summary>
public class V_PKRewardsItem :MonoBehaviour 
{
	public UILabel RewardType;

	public UIGrid ItemGrid;
	
	public UIScrollView scrollview;
	
	public Transform Item;
}
