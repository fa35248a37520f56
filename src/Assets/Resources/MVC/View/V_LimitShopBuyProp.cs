/*
 * Scene references for the purchase-quantity dialog: close, confirm and cancel buttons, plus and
 * minus one or ten, and labels for quantity, price, name and owned count.
 */
using UnityEngine;

public class V_LimitShopBuyProp : MonoBehaviour
{
		public MVCEventTrigger BuyPropClose;
		public MVCEventTrigger PropConfirmBtn;
		public MVCEventTrigger PropCancelBtn;
		public MVCEventTrigger PropDecBtn;
		public MVCEventTrigger PropDecTenBtn;
		public MVCEventTrigger PropAddBtn;
		public MVCEventTrigger PropAddTenBtn;
    
		public UILabel BuyPropNums;
		public UILabel PropPrice;
		public UILabel PropName;
		public UILabel PropNums;
		public GameObject PropTipObj;
}
