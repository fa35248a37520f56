/*
 * Runs the quantity and price dialog shared by the shop and the arena exchange. A setter fills the
 * dialog and records the caller in tag, and the step buttons clamp the count and recompute the
 * total. Confirming removes the dialog, then hands the id and count to M_Shop or M_Arena.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class M_BuyProp : ModelBase {
	public V_BuyProp Viewer = null;
	public C_BuyProp Controler = null;
	private int shopId;
	private int nowCount;
	private int maxbuynums;
	private int buynums;
	private float maxratio;

	private int price;

	/// <summary>
	/// 1 when filled by setShopInfo and 2 when filled by setArenaInfo; it decides which model
	/// receives the purchase.
	/// </summary>
	private int tag;

	public M_BuyProp(){

	}

	public void init(){
		Viewer.BuyPropClose.onClick.Add( new EventDelegate(this, "on_prophide_click", new EventData(this, null)));

		Viewer.PropCancelBtn.onClick.Add( new EventDelegate(this, "on_prophide_click", new EventData(this, null)));
		Viewer.PropConfirmBtn.onClick.Add( new EventDelegate(this, "on_propbuy_click", new EventData(this, null)));
		Viewer.PropDecBtn.onClick.Add( new EventDelegate(this, "on_propnumchange_click", new EventData(this, null,-1)));
		Viewer.PropDecTenBtn.onClick.Add( new EventDelegate(this, "on_propnumchange_click", new EventData(this, null,-10)));
		Viewer.PropAddBtn.onClick.Add( new EventDelegate(this, "on_propnumchange_click", new EventData(this, null,1)));
		Viewer.PropAddTenBtn.onClick.Add( new EventDelegate(this, "on_propnumchange_click", new EventData(this, null,10)));
	}

	public void on_prophide_click(EventData e){
		_root.MVCManagerInc.del_control("C_BuyProp");
	}

	//购买道具
	public void on_propbuy_click(EventData e){
		// The dialog is removed before the purchase call; a tag other than 1 or 2 just closes it.
		_root.MVCManagerInc.del_control("C_BuyProp");
		if(tag == 1){
			(_root.MVCManagerInc.get_model("C_Shop") as M_Shop).buy_prop(shopId,nowCount);
		}else if(tag == 2){
			(_root.MVCManagerInc.get_model("C_Arena") as M_Arena).getExchangeProp(shopId,nowCount);
		}

	}

	//商店
	public void setShopInfo(JSONNode info){
		tag = 1;
		shopId = info["id"].AsInt;
		maxratio = info["maxratio"].AsFloat;
		maxbuynums = info["maxbuynums"].AsInt;
		buynums = info["buynums"].AsInt;
		price = info["gold"].AsInt;
		nowCount = 1;
		Viewer.BuyPropNums.text = "1";
		if(maxratio> 0){
			// With a ratio, the first unit costs price times the smaller of maxratio and buynums +
			// 1.
			Viewer.PropPrice.text = (Mathf.Min(maxratio,buynums + 1) * price).ToString();
			Viewer.PropTipObj.SetActive(true);
		}else{
			Viewer.PropTipObj.SetActive(false);
			Viewer.PropPrice.text = price.ToString();
		}
		Viewer.PropName.text = info["name"];

		List<Goods> count = _root.BagDataInc.getGoodsByItemId(info["item_id"].AsInt);
		string tips = _root.getLanguageByCode(10048);
		string _s;
		// The owned amount is the count of the first matching bag entry, or 0 when there is none.
		if(count.Count == 0){
			_s = "0";
		}else{
			_s = count[0].getCount().ToString();
		}
		Viewer.PropNums.text = tips.Replace("$X$",_s);
	}

	/*竞技场兑换道具*/
	public void setArenaInfo(JSONNode info){
		tag = 2;
		shopId = info["id"].AsInt;
		price = info["cost"].AsInt;
		maxbuynums = info["counts"].AsInt;
		// Arena exchanges use a flat price and a cap of counts, with no earlier purchases counted.
		buynums = 0;
		maxratio = 0;
		nowCount = 1;
		Viewer.BuyPropNums.text = "1";

		Viewer.PropPrice.text = price.ToString();
		Viewer.PropName.text = info["name"];
		List<Goods> count = _root.BagDataInc.getGoodsByItemId(info["itemid"].AsInt);
		string tips = _root.getLanguageByCode(10048);
		string _s;
		if(count.Count == 0){
			_s = "0";
		}else{
			_s = count[0].getCount().ToString();
		}
		Viewer.PropNums.text = tips.Replace("$X$",_s);
	}

	/*修改道具购买数量*/
	public void on_propnumchange_click(EventData e){
		int num = (int)e.Data;
		// Keeps the count between 1 and the purchases left. When none are left, the upper clamp
		// runs last and can set it to 0.
		nowCount = nowCount + num;
		if(nowCount < 1){
			nowCount = 1;
		}else if(nowCount > maxbuynums - buynums){
			nowCount = maxbuynums - buynums;
		}

		// The local price hides the field, hence this.price. With a ratio, each further unit costs
		// more until maxratio is reached: price 10, ratio 3, buynums 1 and three units give 20 +
		// 30 + 30 = 80.
		float price = 0f;
		int priceId = buynums;
		if(maxratio > 0){
			for(var i=1;i<=nowCount;i++){
				price = price + Mathf.Min(maxratio,priceId + 1)*this.price;
				priceId++;
			}
		}else{
			price = nowCount * this.price;
		}

		Viewer.BuyPropNums.text = nowCount.ToString();
		Viewer.PropPrice.text = price.ToString();
	}
}
