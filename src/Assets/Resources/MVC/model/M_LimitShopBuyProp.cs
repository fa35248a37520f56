/*
 * Drives the quantity-and-price dialog for two sources. setShopInfo or setArenaInfo fills the
 * fields and sets tag to 1 or 2. Confirming closes the dialog, then hands shopId and nowCount to
 * the shop's buy_prop or the arena's getExchangeProp, chosen by that tag. Both close paths remove
 * the "C_BuyProp" control.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class M_LimitShopBuyProp : ModelBase
{
		public V_LimitShopBuyProp Viewer;
		public C_LimitShopBuyProp Controler;

		//道具价格系数
		private int shopId, nowCount, maxbuynums, buynums, price, tag;
		/// <summary>
		/// maxratio caps the multiplier applied to price in setShopInfo; tag, set to 1 or 2 by the
		/// two setters, picks where on_propbuy_click sends the order.
		/// </summary>
		private float maxratio;

		public void init ()
		{
				Viewer.BuyPropClose.onClick.Add (new EventDelegate (this, "on_prophide_click", new EventData (this)));
				Viewer.PropCancelBtn.onClick.Add (new EventDelegate (this, "on_prophide_click", new EventData (this)));
				Viewer.PropConfirmBtn.onClick.Add (new EventDelegate (this, "on_propbuy_click", new EventData (this)));
				// Each step button passes its delta (-1, -10, 1 or 10) as the EventData value to
				// on_propnumchange_click.
				Viewer.PropDecBtn.onClick.Add (new EventDelegate (this, "on_propnumchange_click", new EventData (this, null, -1)));
				Viewer.PropDecTenBtn.onClick.Add (new EventDelegate (this, "on_propnumchange_click", new EventData (this, null, -10)));
				Viewer.PropAddBtn.onClick.Add (new EventDelegate (this, "on_propnumchange_click", new EventData (this, null, 1)));
				Viewer.PropAddTenBtn.onClick.Add (new EventDelegate (this, "on_propnumchange_click", new EventData (this, null, 10)));
		}

		public void on_prophide_click (EventData e)
		{
				_root.MVCManagerInc.del_control ("C_BuyProp");
		}

		public void on_propbuy_click (EventData e)
		{
				// The dialog is removed first; if tag is still 0, neither setter ran and nothing
				// is sent.
				_root.MVCManagerInc.del_control ("C_BuyProp");

				if (tag == 1) {
						(_root.MVCManagerInc.get_model ("C_Shop") as M_Shop).buy_prop (shopId, nowCount);
				} else if (tag == 2) {
						(_root.MVCManagerInc.get_model ("C_Arena") as M_Arena).getExchangeProp (shopId, nowCount);
				}
		}

		//设置商店购买信息
		public void setShopInfo (JSONNode info)
		{
				tag = 1;
				shopId = info ["id"].AsInt;
				maxratio = info ["maxratio"].AsFloat;                   //倍率上限
				maxbuynums = info ["maxbuynums"].AsInt;                 //限购数量，刷新价格用
				buynums = info ["buynums"].AsInt;                       //已购买次数
                
				price = info ["gold"].AsInt;
                
				// Every open starts at a quantity of one.
				nowCount = 1;
				Viewer.BuyPropNums.text = "1";

				// With a positive cap, the shown price is the unit price times min(maxratio,
				// buynums + 1): maxratio 3, buynums 1 and gold 50 give 100, and buynums 5 gives
				// 150. Otherwise the plain price shows and the tip is hidden.
				if (maxratio > 0) {
						Viewer.PropPrice.text = (Mathf.Min (maxratio, buynums + 1) * price).ToString ();
						Viewer.PropTipObj.SetActive (true);
				} else {
						Viewer.PropTipObj.SetActive (false);
						Viewer.PropPrice.text = price.ToString ();
				}
                
				Viewer.PropName.text = (string)info ["name"];
                
				List<Goods> goodsInfoArray = _root.BagDataInc.getGoodsByItemId (info ["item_id"].AsInt);
				string temp = _root.getLanguageByCode (10048);                  //拥有：$X$个
				string nums;
				// Only the first matching goods entry is counted, and no entry shows 0.
				if (goodsInfoArray.Count == 0) {
						nums = "0";
				} else {
						nums = goodsInfoArray [0].getCount ().ToString ();
				}
				Viewer.PropNums.text = temp.Replace ("$X$", nums);
		}
        
		//设置竞技场兑换信息
		public void setArenaInfo (JSONNode info)
		{
				tag = 2;
				shopId = info ["id"].AsInt;
                
				price = info ["cost"].AsInt;
				maxbuynums = info ["counts"].AsInt;
				buynums = 0;
				// Zeroing maxratio and buynums clears the values left by an earlier setShopInfo
				// call.
				maxratio = 0f;
                
				nowCount = 1;
				Viewer.BuyPropNums.text = "1";
				Viewer.PropPrice.text = price.ToString ();
				Viewer.PropName.text = (string)info ["name"];
                
				List<Goods> goodsInfoArray = _root.BagDataInc.getGoodsByItemId (info ["itemid"].AsInt);
				string temp = _root.getLanguageByCode (10048);                  //拥有：$X$个
				string nums;
				if (goodsInfoArray.Count == 0) {
						nums = "0";
				} else {
						nums = goodsInfoArray [0].getCount ().ToString ();
				}
				Viewer.PropNums.text = temp.Replace ("$X$", nums);
		}        
}
