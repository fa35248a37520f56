/*
 * Holds the serialized references read by M_GuildVisitsGuangong. CanbaiPop and GetRewardPop are
 * templates that the model instantiates, and RewardPop is shown and hidden by the preview buttons.
 */
using UnityEngine;
using SimpleJSON;
	public class V_GuildVisitsGuangong : MonoBehaviour {
		public MVCEventTrigger CloseBtn;
		public MVCEventTrigger CanbBaiBtn;
		public MVCEventTrigger RewardsPrevBtn;
		public MVCEventTrigger RewardsPrevCloseBtn;
	
		public UILabel PersonalContribute;
		public UILabel Coin;
		public UILabel Gold;
		public MVCEventTrigger[] Btns;
		public UILabel Lv;
		public UILabel Exp;
		public UILabel NextLevelNeed;
		public UILabel LeftNum;
		public GameObject GoldIconObj;
		public UILabel GoldCost;
		public UILabel GoldCanbaiNum;
		public UILabel CanbaiBtnLabel;
		public GameObject CanbaiOver;
		public Transform CanbaiPop;
		public Transform GetRewardPop;
		public GameObject RewardPop;
	public void Start()
	{
		for(int i=0; i < 21; i++){
			Transform tran = this.transform.Find("reward/Scroll View/Grid/"+i);
		}
	}
}
