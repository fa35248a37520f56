/*
 * Runs a monthly card panel. init registers for the "Php_38_7" and "Php_11_7" replies, wires four
 * buttons, sends both requests and loads a texture, and Destroy undoes all three. The 11-7 reply
 * fills the title and reward slots and stores product_id. Each 38-7 reply first greys buttons from
 * its flags and then branches on its tag: it animates the delivery list or refreshes the purse and
 * opens a reward window. Buying goes from the buy button to the confirm window, a recharge-module
 * check, an HTTP order request, and finally the payment SDK with the returned order content.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class M_MonthGift : ModelBase
{
	public C_MonthGift Controler;
	public V_MonthGift Viewer;

	/// <summary>
	/// Filled from the 11-7 reply and sent with the order request, so it is still null if a
	/// purchase is confirmed before that reply arrives.
	/// </summary>
	private string product_id;
	private static Dictionary<string,int> jg;

	private string[] names = new string[6]{
		SceneConfig.instance()._root.getLanguageByCode(10015),SceneConfig.instance()._root.getLanguageByCode(10639),SceneConfig.instance()._root.getLanguageByCode(10640),
		SceneConfig.instance()._root.getLanguageByCode(10641),SceneConfig.instance()._root.getLanguageByCode(10642),SceneConfig.instance()._root.getLanguageByCode(10643)
	};

	public M_MonthGift()
	{
	}

	public void init()
	{
		EventCenter.instance().asyn_add(this, "Php_38_7");
		EventCenter.instance().asyn_add(this, "Php_11_7");

		Viewer.BuyBtn.onClick.Add(new EventDelegate(this,"buy_on_click"));
		Viewer.RecieveBtn.onClick.Add(new EventDelegate(this,"receive_on_click"));
		Viewer.BuyConfirmBtn.onClick.Add(new EventDelegate(this, "on_buy_confirm"));
		Viewer.BuyCancelBtn.onClick.Add(new EventDelegate(this, "on_buy_cancel"));

		sendPhp();
		sendPhp2();
		SceneConfig.instance().LoadTexture("DialogHead/150", "MonthGift");
	}

	public void Destroy()
	{
		// Removes both registrations made in init and releases the texture under the same
		// "MonthGift" key.
		EventCenter.instance().remove(this, "Php_38_7");
		EventCenter.instance().remove(this, "Php_11_7");
		SceneConfig.instance().ReleaseTexture("MonthGift");
	}

	private void sendPhp()
	{
		JSONNode _jsonNode = new JSONClass();
		_jsonNode["code"] = "38-7";
		_jsonNode["data"]["type"] = "1";
		_root.NetProxyInc.send_to_socket_php (_jsonNode);
	}

	private void sendPhp2()
	{
		JSONNode _jsonNode = new JSONClass();
		_jsonNode["code"] = "11-7";
		_jsonNode["data"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php (_jsonNode);
	}

	private void Php_11_7(EventData e)
	{
		JSONNode _data = e.Data as JSONNode;
		// All card fields (title, product_id, rewarddata) come from
		// content.activitylist.monthcard.
		JSONNode _monthCard = _data["content"] ["activitylist"] ["monthcard"];

		product_id = _monthCard["product_id"].Value;

		string _title = _monthCard["title"];
		Viewer.Title.text = _title;
		
		string _rewards = _monthCard["rewarddata"];
		// Each comma-separated reward fills the slot with the same index, e.g. "a,b,c" fills slots
		// 0 to 2, so ItemIcon and ItemCount need at least that many entries.
		string[] _rewardArr = _rewards.Split(',');
		for( int i = 0; i < _rewardArr.Length; i++ )
		{
			setUIInfo(_rewardArr[i],i);
		}

	}

	/// <summary>
	/// Resolves one reward string through StringUtil.getRewardInfo, picks the icon atlas from the
	/// top-level type (and the nested mInfo type for type 3), then writes "name Xcount" with a
	/// color prefix.
	/// </summary>
	public void setUIInfo(string rewards,int index)
	{
		JSONNode _json = StringUtil.getRewardInfo(_root,rewards);

		int type = 0;
		int color = -1;
		// Without mInfo, type stays 0 and color stays -1, so a type-3 reward falls to Atlas[0] and
		// the label uses the color for index -1.
		if( _json["mInfo"] != null && _json["mInfo"]["type"] != null )
		{
			type = _json["mInfo"]["type"].AsInt;
			color = _json["mInfo"]["color"].AsInt;
		}

		int dataType = _json["type"].AsInt;
		
		// Types 1 and 5 use Atlas[0] and type 4 uses Atlas[1]. Type 3 splits by mInfo type: 1, 5
		// or 14 go to Atlas[2], 7 to Atlas[1], 12 to Atlas[3], 13 to Atlas[4], anything else to
		// Atlas[0]. Any other top-level type leaves the sprite's atlas unchanged.
		switch(dataType)
		{
		case 1:
			Viewer.ItemIcon[index].atlas = Viewer.Atlas[0];
			break;
		case 3:
			if( type == 1 || type == 5 || type == 14 )
			{
				Viewer.ItemIcon[index].atlas = Viewer.Atlas[2];
			}
			else if( type == 7)
			{
				Viewer.ItemIcon[index].atlas = Viewer.Atlas[1];
			}
			else if( type == 12 ) //打造材料
			{
				Viewer.ItemIcon[index].atlas = Viewer.Atlas[3];
			}
			else if( type == 13 ) //宝石
			{
				Viewer.ItemIcon[index].atlas = Viewer.Atlas[4];
			}
			else
			{
				Viewer.ItemIcon[index].atlas = Viewer.Atlas[0];
			}
			break;
		case 4:
			Viewer.ItemIcon[index].atlas = Viewer.Atlas[1];
			break;
		case 5:
			Viewer.ItemIcon[index].atlas = Viewer.Atlas[0];
			break;
		}
		
		// Type 1 takes the fixed resource color and the rest take the mInfo color; e.g. name N
		// with count 3 shows as the prefix followed by "N X3".
		if( dataType == 1 )
		{
			Viewer.ItemCount[index].text = ColorBgUtil.NameColor_Resource + _json["name"].Value + " X" + _json["count"].Value;
		}
		else
		{
			Viewer.ItemCount[index].text = ColorBgUtil.getNameColorBgIndex(color) +  _json["name"].Value + " X" + _json["count"].Value;
		}
		Viewer.ItemIcon[index].spriteName = _json["icon"].Value;
		
	}

	/// <summary>
	/// Handles both the status answer to init's request and the answer to receive_on_click; the
	/// grey-out checks run on every reply before the tag decides the rest.
	/// </summary>
	private void Php_38_7(EventData e)
	{
		JSONNode _data = e.Data as JSONNode;
		string _tag = _data["content"]["tag"];

		string _status = _data["content"]["status"];
		
		string _isCard = _data["content"]["iscard"];

		bool canBuy = _data["content"]["canbuy"].AsBool;

		// Flags are compared as exact strings. The receive button is greyed when iscard is
		// "false", or when it is "true" and status is "false"; other combinations leave it active.
		if (_isCard == "true" && _status == "false") {
			//月卡时间到 变灰
				buttonChangeGray ();


		}
		if (_isCard == "false") {
						buttonChangeGray ();
				}

		if (!canBuy) {
			buyBtnChangeGray ();
				}

		switch(_tag)
		{

		// Tag 1 fills the remaining and total day labels and starts the animated delivery list.
		case "1":Viewer.Residue.text = _data["content"]["residue"];
				Viewer.TotalDay.text = _data["content"]["total"];

				string _deliverylist = _data["content"]["deliverylist"];
				StartCoroutine(setItemList(_deliverylist));


			break;

		case "2":
			break;

		case "3":
			// Tag 3 refreshes the purse, then builds a reward window on a fresh copy of RewardMC
			// at the view's origin. The window is registered with the MVC manager before Build and
			// setInfo.
			JSONNode _purse = _data["content"]["purse"];
			_root.RefreshPurse (_purse);

			JSONNode _reward = _data["content"]["rewards"];
			RewardData _rewardData = new RewardData();
			_rewardData.init(_root,_reward);
			
			Transform _rewardObj = Instantiate(Viewer.RewardMC.transform) as Transform;
			_rewardObj.parent = Viewer.transform;
			_rewardObj.localScale = Vector3.one;
			_rewardObj.localPosition = Vector3.zero;
			
			C_RewardWindow _rewardController = new C_RewardWindow();
			_root.MVCManagerInc.add_control("C_RewardWindow",_rewardController);
			_rewardController.Build(_rewardObj.gameObject,transform);
			_rewardController.Modeler.setInfo(_rewardData);
		
			break;
		}

	}
	
	private void buy_on_click()
	{
		Viewer.BuyWindow.SetActive (true);
	}
	//月卡请求
	private void on_buy_confirm()
	{
		// With the recharge module flag off, a tip is shown and the confirm window stays open.
		if( !_root.Modules["recharge"].AsBool )
		{
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
			return;
		}

		orderForm ();
	}

	public void orderForm()
	{
		SceneConfig.instance ().show_loading (true);
		// The URL is MainServerURL + "order/create?code=" + the packed request for product_id.
		// postOrder hides the loading overlay shown here in both its success and error branches.
		string _url = (string)_root.Config ["MainServerURL"] + "order/create?code=" + _root.NetDataPackInc.main_order_request (1, product_id);
		
		StartCoroutine (postOrder (_url));
	}

	/// <summary>
	/// Only a response with no transport error and a JSON code of "0" has its content object
	/// serialized and passed to the SDK; the other outcomes show the same language tip.
	/// </summary>
	public IEnumerator postOrder(string _url)
	{
		
		WWW www = new WWW(_url);
		
		yield return www;
		
		if(string.IsNullOrEmpty(www.error)){

			JSONNode data = JSONNode.Parse(www.text);
			
			string code = data["code"].Value;
			
			if( code == "0")
			{
				
				JSONClass orderinfo = data["content"].AsObject;
				
				string json = orderinfo.ToString();
				
				EldaRaSDK.buyEldaRaSDK (json);
			}
			else
			{
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10547));
			}
			
			SceneConfig.instance().hide_loading();
			
		}else{
			
			SceneConfig.instance().hide_loading();
			
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10547));
		}

	}
	//取消
	private void on_buy_cancel()
	{
		Viewer.BuyWindow.SetActive (false);
	}
	//领取
	private void receive_on_click()
	{
		// Same request code as init but with type "3"; the reply returns through Php_38_7.
		JSONNode _jsonNode = new JSONClass();
		_jsonNode["code"] = "38-7";
		_jsonNode["data"]["type"] = "3";
		_root.NetProxyInc.send_to_socket_php (_jsonNode);
	}

	private IEnumerator setItemList(string itemsInfo)
	{

		// ","[0] is the char ','; an empty list still yields one empty entry and so one icon.
		string[] itemArray = itemsInfo.Split(","[0]);

		for (int i = 0; i < itemArray.Length; i++) {
			
			// Each clone starts at (-300,150) and is tweened to x = -265 + 105*i over 0.15 s, with
			// a 0.15 s wait before the next; e.g. item 2 lands at x = -55.
			Transform item = Instantiate(Viewer.Item.transform) as Transform;
			Viewer.ScrollView.ResetPosition();
			item.parent = Viewer.ScrollView.transform;
			item.localPosition = new Vector3(-300f,150f,0f);
			item.localScale = Vector3.one;
			
			C_CommonIcon tempControler = new C_CommonIcon();
			tempControler.Build(item.gameObject,transform);
			tempControler.Modeler.setRewardInfo(itemArray[i]);
			
			TweenPosition.Begin (item.gameObject, 0.15f,new Vector3((-265+105*i),0f,0f));

			yield return new WaitForSeconds(.15f); 
			
		}

	}

	private void buttonChangeGray()
	{
		//领取奖励按钮变灰
		Viewer.RecieveBtn.GetComponent<UISprite> ().color = Color.blue;
		// Disabling the BoxCollider stops clicks; the tint and label colors only change the look,
		// and the button needs a child named "text1".
		Viewer.RecieveBtn.GetComponent<BoxCollider> ().enabled = false;
		
		//领取奖励字体变灰
		Viewer.RecieveBtn.transform.Find ("text1").GetComponent<UILabel> ().color = Color.gray;
		Viewer.RecieveBtn.transform.Find ("text1").GetComponent<UILabel> ().effectColor = Color.white;
	}

	private void buyBtnChangeGray()
	{
		//购买按钮变灰
		Viewer.BuyBtn.GetComponent<UISprite> ().color = Color.blue;
		// Same treatment as buttonChangeGray, applied to the buy button.
		Viewer.BuyBtn.GetComponent<BoxCollider> ().enabled = false;
		
		//购买字体变灰
		Viewer.BuyBtn.transform.Find ("text1").GetComponent<UILabel> ().color = Color.gray;
		Viewer.BuyBtn.transform.Find ("text1").GetComponent<UILabel> ().effectColor = Color.white;
	}
		
}
