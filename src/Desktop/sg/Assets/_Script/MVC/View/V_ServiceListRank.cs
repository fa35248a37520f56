/*
 * Widgets M_ServiceListRank fills: the row template, its grid and scroll view, and three labels.
 */
using UnityEngine;

public class V_ServiceListRank : ViewBase
{
	public Transform serviceListRankItem;
	public UIGrid Grid;
	public UIScrollView ScrollView;
	public UILabel timeRest;
	public UILabel downInfoTip;
	public UILabel upInfoTip;
}
