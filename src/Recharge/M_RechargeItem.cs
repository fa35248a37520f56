/*
 * Model for one recharge-list row: it shows one product row's fields and remembers its position. A
 * click asks the "C_Recharge" model to start an order for that position.
 */
using SimpleJSON;
using UnityEngine;

public class M_RechargeItem : ModelBase
{
	public V_RechargeItem Viewer;
	public C_RechargeItem Controler;

	private int index;

	public M_RechargeItem()
	{
	}

	public void init()
	{
		Viewer.RechargeBtn.onClick.Add (new EventDelegate (this, "on_click", new EventData(this)));
	}
	
	public void on_click(EventData e)
	{
		M_Recharge rechargeModeler = _root.MVCManagerInc.get_model("C_Recharge") as M_Recharge;
		rechargeModeler.RechargeClick(index);
	}

	public void setInfo(JSONNode info,int mIndex)
	{
		index = mIndex;
		Viewer.GoldNum.text = (string)info[1];
		string temp;
		// Element 6 flags a first-recharge row. That row's name is element 2; otherwise the name
		// is element 4 wrapped in language strings 11041 and 10015. The flag also shows or hides
		// the first-recharge badge.
		bool isFirst = info[6].AsBool;
		if( isFirst ){
			temp = info[2].Value;
		}else{
			temp = _root.getLanguageByCode(11041) + info[4].Value + _root.getLanguageByCode(10015);
		}
		Viewer.Name.text = temp;
		// Element 5 is shown after a "$" prefix.
		Viewer.IconNum.text = "$" + (string)info[5];
		Viewer.FirstRechargeObj.SetActive(isFirst);
	}
}
