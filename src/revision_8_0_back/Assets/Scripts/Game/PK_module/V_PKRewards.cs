using UnityEngine;


/// <summary>
/// Holds the rewards panel's close trigger, the grid and scroll view for its list, and the row
/// template.
/// </summary>
public class V_PKRewards : MonoBehaviour 
{
	public MVCEventTrigger CloseBtn;

	public UIGrid RewardsListGrid;

	public UIScrollView scrollview;
	
	public Transform RewardsItem;
}
