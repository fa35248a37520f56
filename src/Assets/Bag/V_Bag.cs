/*
 * Holds inspector-assigned references for the bag screen: item and treasure grids with their row
 * templates, the capacity label, expand and sell buttons, parallel arrays for the menu tabs, and
 * popup prefabs.
 */
using UnityEngine;
public class V_Bag: MonoBehaviour
{
		public	UIGrid DaojuGrid;
		public	UIGrid TreasureGrid;
		public	Transform DaojuItem;
		public	Transform TreasureItem;
		public	Transform TipsPanel;
		public	UILabel Capacity;
		public	MVCEventTrigger ExpandBtn;
		public	MVCEventTrigger SellBtn;
		public	UISprite[] BtnMenuS;
		public	UIButton[] BtnMenuB;
		public	UILabel[] BtnMenuL;
		public	MVCEventTrigger[] BtnMenuM;
		public	Transform UseGoodPop;
		public	Transform UseGoodsReward;
		public	UIScrollView Scroll;
		public  Transform ChooseInReward;
}
