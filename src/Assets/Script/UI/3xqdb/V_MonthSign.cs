/*
 * Widgets M_MonthSign reads: the tile template cloned into ItemGrid, the sign-in labels, the
 * RewardMC template, instruction panel widgets whose two-entry Atlas is picked by the tile's atlas
 * flag, and reward panel buttons wired in init.
 */
using UnityEngine;

public class V_MonthSign : ViewBase {

	public Transform item;
	public UIGrid ItemGrid;
	public UIScrollView ItemScrollView;

	public UILabel SigninDay;
	public UILabel Month;

	public Transform RewardMC;

		public GameObject GetRewardPanel;
		public MVCEventTrigger RewardCloseBtn;
		public MVCEventTrigger RewardConfirmBtn;
		public UISprite RewardItemIconBorder;
		public UILabel RewardItemName;
		public UILabel RewardItemCount;

		public GameObject InstructionPanel;
		public UISprite Icon;
		public UILabel InsName;
		public UILabel InsNum;
		public UILabel InsText;
		public UILabel InsVip;
		public UILabel InsDay;
		public UIAtlas[] Atlas;
		public MVCEventTrigger CloseInsPanelBtn;
		public UISprite IconBorder;
		public MVCEventTrigger ConfirmBtn;
		public UILabel ConfirmBtnText;

		public GameObject RewardTips;
		public UILabel RewardTipsVIP;
		public MVCEventTrigger CloseRewardTipsBtn;
	
}
