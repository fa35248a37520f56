/*
 * Sets up one mystical shop row: it builds a reward icon, shows the cost and currency sprite, and
 * sends request 38-4 with sl 2 and the row index when its button is pressed. M_MysticalShop
 * creates the rows and later calls refreshButton with the server's new remaining count.
 */
using UnityEngine;
using SimpleJSON;

public class M_MysticalShopItem : ModelBase {

	public C_MysticalShopItem Controler;
	public V_MysticalShopItem Viewer;
	private int index;
	private int exchangeCount; 

	public void init(string info, string _costType, string _needCost, string _exchangeCount, int _index) {
		Viewer.ExchangeBtn.onClick.Add(new EventDelegate(this, "on_click_exchange"));
	 	index = _index;
		// int.Parse throws on a non-numeric count, after the listener and index are already set
		// but before any text is filled.
		exchangeCount = int.Parse(_exchangeCount);
		Viewer.NeedCost.text = _needCost;
		setItemList (info);
		setResouceType(int.Parse(_costType));
		refreshButton(_exchangeCount);
	}

	private void on_click_exchange() {
		//单击兑换设置兑换是否删除物品的标志符
		_root.MVCManagerInc.send ("C_MysticalShop", "setIsExchangeInit", null);
		JSONNode reqJson = new JSONClass ();
		reqJson ["code"] = "38-4";
		reqJson ["data"] ["sl"] = "2";
		reqJson ["data"] ["index"] = index + string.Empty;
		_root.NetProxyInc.send_to_socket_php (reqJson);
		// Only the local counter drops; the button is greyed when the shop's reply passes the new
		// max back to refreshButton.
		exchangeCount--;
	}

	public void refreshButton(string max) {
		if (max == "0") {
			Viewer.GrayColor.ChangeGrey();
			Viewer.ExchangeBtn.transform.parent.Find("text1").GetComponent<UILabel>().text = _root.getLanguageByCode(10347);
			Viewer.ExchangeBtn.transform.GetComponent<BoxCollider>().enabled = false;
		}
	}

	private void setItemList(string info) {
		Transform _itemInfo = Instantiate(Viewer.Item) as Transform;
		_itemInfo.parent = Viewer.transform;
		_itemInfo.localScale = Vector3.one;
		_itemInfo.localPosition = new Vector3(-85f,20f,0f);
		C_CommonIcon _item = new C_CommonIcon();
		_item.Build(_itemInfo.gameObject, transform);
		_item.Modeler.setRewardInfo(info);
		// The icon's own name label is copied into the row's Name and then hidden, so the name
		// shows once.
		Viewer.Name.text = _item.Viewer.Name.text;
		_item.Viewer.Name.gameObject.SetActive(false);
	}

	//根据金币类型设置UISprite的图片
	private void setResouceType(int costType) {
		string _spriteName = string.Empty;
		string _typeInfo = string.Empty;
		// Cost types other than 0, 1, 4 and 8 leave the sprite name empty.
		switch (costType) {
		case 0 :
			_spriteName = "w_0212";
			_typeInfo = _root.getLanguageByCode(10014);
			break;
		case 1 :
			_spriteName = "w_0202";
			_typeInfo = _root.getLanguageByCode(10015);
			break;
		case 4 :
			_spriteName = "w_0310";
			_typeInfo = _root.getLanguageByCode(10337);
			break;
		case 8 :
			_spriteName = "w_0213";
			_typeInfo = _root.getLanguageByCode(10349);
			break;
		}
		Viewer.CostType.spriteName = _spriteName;
	}
}
