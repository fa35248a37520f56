/*
 * Widgets for one rank row: the reward icon template, grid, rank and name labels, head sprite and
 * head button.
 */
using UnityEngine;

public class V_ServiceListRankItem : ViewBase {

	public Transform serviceListRankChildItem;
	public UIGrid Grid;
	public UIScrollView ScrollView;
	public UILabel rank;
	public UILabel nickName;
	public UISprite HeadPic;
	public MVCEventTrigger headBtn;
}
