/*
 * Fills one limited shop row from a shoplist entry and sends the buy request for it. setInfo
 * builds the reward icon, the labels, the cost sprites and the button state. on_click sends code
 * 38-24 with type "2" and the stored row index; M_LimitShop uses the same code for its list
 * request.
 */
using SimpleJSON;
using UnityEngine;

public class M_LimitShopItem : ModelBase
{
	public V_LimitShopItem Viewer;
	public C_LimitShopItem Controler;
	
	private int index;
	private JSONNode itemInfo;
	private C_CommonIcon iconControler;
	
	public void init ()
	{
		Viewer.buyBtn.onClick.Add (new EventDelegate (this, "on_click", new EventData (this)));
	}

	public void setInfo (JSONNode info, int _index)
	{
		index = _index;
		JSONNode iteminfo = info ["rewarddata"];
		// A new icon controller is built on the row's icon every time setInfo runs, including the
		// in-place refreshes from ResetInfo.
		iconControler = new C_CommonIcon ();
		iconControler.Build (Viewer.item.gameObject, transform);
		iconControler.Modeler.setRewardInfo ((string)iteminfo);
		
		// The title reads the icon's Name label after setRewardInfo has run.
		Viewer.titleName.text = Viewer.item.Name.text + _root.getLanguageByCode(10700);
		Viewer.description.text = info["desc"].Value;
		Viewer.previousPrice.text = info["cost"].Value;
		Viewer.NowPrice.text = info["discountcost"].Value;
		Viewer.num.text = info["counts"].Value;
		
		string spName = string.Empty;
		// Resource types other than 0, 1 and 4 leave both cost sprites with an empty name.
		switch(info["resourcetype"].AsInt){
		case 0:
			spName = "w_0212";
			break;
		case 1:
			spName = "w_0202";
			break;
		case 4:
			spName = "w_0310";
			break;
		}
		Viewer.previousCostType.spriteName = spName;
		Viewer.nowCostType.spriteName = spName;
		
		//控制是否可购买的标志
		if (!info ["status"].AsBool) {
			// A false status turns off the collider and the button and tints the sprite blue; the
			// else branch restores all three.
			Viewer.buyBtn.gameObject.GetComponent<BoxCollider> ().enabled = false;
			Viewer.buyBtn.gameObject.GetComponent<UIButton> ().enabled = false;
			Viewer.buyBtn.gameObject.GetComponent<UIButton> ().isEnabled = false;
			Viewer.buyBtn.gameObject.GetComponent<UISprite> ().color = Color.blue;
		} else {
			Viewer.buyBtn.gameObject.GetComponent<BoxCollider> ().enabled = true;
			Viewer.buyBtn.gameObject.GetComponent<UIButton>().enabled=true;
			Viewer.buyBtn.gameObject.GetComponent<UIButton> ().isEnabled = true;
			Viewer.buyBtn.gameObject.GetComponent<UISprite> ().color = Color.white;
		}
	}

	private void on_click ()
	{
		JSONNode param = new JSONClass ();
		param ["code"] = "38-24";
		param ["data"] ["type"] = "2";
		param ["data"] ["index"] = index + "";
		_root.NetProxyInc.send_to_socket_php (param, true);	
	}	
}
