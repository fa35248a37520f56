/*
 * Holds one reward row's widgets: rank labels, an icon and a grid.
 */
using UnityEngine;

public class V_CampBattleRewardItem : MonoBehaviour 
{
    public UILabel RankingNum;
    public Transform IconItem;
    public UIGrid Grid;
    public UILabel Ranking;
}
