/*
 * Widget references for a reward-choice popup: close and claim buttons, an icon template, and the
 * scroll view and grid that hold the choices.
 */
using UnityEngine;
public class V_ChooseInReward : MonoBehaviour
{
		public	MVCEventTrigger CloseBtn;
		public	MVCEventTrigger GetTheRewardBtn;
		public	Transform	CommonIconSelect;
		public	UIScrollView ScrollView;
		public	UIGrid	Grid;
}
