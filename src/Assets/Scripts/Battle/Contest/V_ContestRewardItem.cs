/*
 * Scene references for one reward row and its icon grid.
 */
using UnityEngine;

public class V_ContestRewardItem : ViewBase
{
	public UILabel RankingNum;
	public Transform IconItem;
	public UIGrid Grid;

	public UILabel Ranking;
}
