/*
 * Scene references for the limited shop window, filled in by M_LimitShop.
 */
using UnityEngine;

public class V_LimitShop : MonoBehaviour
{
		public UILabel time;
		public UILabel restTime;
		public UIGrid grid;
		public UIScrollView scrollView;
		public Transform item;
		public Transform RewardMC;
}
