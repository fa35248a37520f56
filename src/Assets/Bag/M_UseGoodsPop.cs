/*
 * Quantity popup for using a stack of bag items. setInfo stores the item's backend id and sets the
 * limit, and the four step buttons keep nowCount between 1 and that limit. Confirm hands the id
 * and count to M_Bag.UseGoodsConfirm and removes the popup; cancel and close only remove it.
 */
using UnityEngine;
using System.Collections.Generic;
public class M_UseGoodsPop: ModelBase
{
		public 	V_BuyProp Viewer;
		public 	C_UseGoodsPop Controler;
		private string backId;
		private int nowCount;	
		/// <summary>
		/// Upper bound for nowCount, set per item in setInfo and never above 50.
		/// </summary>
		private int maxusenums;
		public void init ()
		{
				maxusenums = 50;
				Viewer.BuyPropClose.onClick.Add (new EventDelegate (this, "on_prophide_click", new EventData (this)));
				Viewer.PropCancelBtn.onClick.Add (new EventDelegate (this, "on_prophide_click", new EventData (this)));
				Viewer.PropConfirmBtn.onClick.Add (new EventDelegate (this, "on_propbuy_click", new EventData (this)));
				// The step amount travels in EventData.Data and is added to nowCount by
				// on_propnumchange_click.
				Viewer.PropDecBtn.onClick.Add (new EventDelegate (this, "on_propnumchange_click", new EventData (this, null, -1)));
				Viewer.PropDecTenBtn.onClick.Add (new EventDelegate (this, "on_propnumchange_click", new EventData (this, null, -10)));
				Viewer.PropAddBtn.onClick.Add (new EventDelegate (this, "on_propnumchange_click", new EventData (this, null, 1)));
				Viewer.PropAddTenBtn.onClick.Add (new EventDelegate (this, "on_propnumchange_click", new EventData (this, null, 10)));
		}
		public void on_prophide_click (EventData e)
		{
				_root.MVCManagerInc.del_control ("C_UseGoodsPop");
		}
		public void on_propbuy_click (EventData e)
		{
				((object) _root.MVCManagerInc.get_model ("C_Bag") as M_Bag).UseGoodsConfirm(backId, nowCount);
				_root.MVCManagerInc.del_control ("C_UseGoodsPop");
		}
		public void setInfo (Goods info)
		{
				maxusenums = info.getCount ();
				backId = info.getBackId ();
				nowCount = 1;
				Viewer.BuyPropNums.text = "1";
				Viewer.PropName.text = string.Format ("{0}{1}", ColorBgUtil.getNameColorBgIndex (info.getColor ()), info.getName ());
				// For type 8 items with a consume id, the limit is also capped by the count of the
				// first bag entry holding that item. For example, 30 owned with 12 of the required
				// item gives 12.
				if (info.getType() == 8 && info.getConsume_id() > 0) { //选赠礼包 有可能依赖其他的物品使用。粗暴判断
						List<Goods> consumeG = _root.BagDataInc.getGoodsByItemId(info.getConsume_id());
						int consumeLen = consumeG[0].getCount(); //玩家还拥有的
						maxusenums = consumeLen > maxusenums ? maxusenums : consumeLen;
				}
				// Final cap of 50: a stack of 80 allows only 50.
				maxusenums = maxusenums > 50 ? 50 : maxusenums;
				Viewer.PropNums.text = string.Format ("{0}{1}{2}", _root.getLanguageByCode (10070), maxusenums, _root.getLanguageByCode (10069));
		}
		public void on_propnumchange_click (EventData e)
		{
				int num = (int)e.Data;
				nowCount += num;
				// The lower bound is applied before the upper one. For example, from 5, pressing
				// -10 yields 1; from 45 with a limit of 50, pressing +10 yields 50.
				if (nowCount < 1) {
						nowCount = 1;
				}		
				if (maxusenums < nowCount) {
						nowCount = maxusenums; 
				}
				Viewer.BuyPropNums.text = nowCount.ToString ();
		}
		public	void Destroy ()
		{
			
		}
}
