/*
 * Drives the growth-plan screen over one socket message code, 38-17, where the request type picks
 * the action. Type 1 is sent from init to load the plan, type 2 buys it after confirmation, and
 * type 3 claims one row's reward. Php_38_17 handles the reply: its tag decides whether rows are
 * built, only refreshed, or refreshed with a reward window. The price, VIP requirement and bought
 * flag cached from the reply gate the buy flow. orderForm and postOrder run an HTTP order request
 * that passes the order data to the SDK purchase call.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;
using System.Collections.Generic;

public class M_GrowthProject : ModelBase {
	
	public C_GrowthProject Controler;
	public V_GrowthProject Viewer;
	/// <summary>
	/// Row controllers kept in growthlist order, so refreshItemList can match reply entry i to row
	/// i.
	/// </summary>
	private ArrayList itemList = new ArrayList();
	/// <summary>
	/// Row transforms in creation order, read by the slide-in coroutine.
	/// </summary>
	private List<Transform> itemTransformList = new List<Transform>();
	private string _tag;

	private TipPanel tipPanel;
	
	private string isBuy;
	private string product_id;
	public string money;
	public string kc;
	private int goldCost;
	private int vipNeed;

	public void init()
	{
		// Subscribes before the first request goes out, so the type 1 reply has a handler; Destroy
		// removes the same name.
		EventCenter.instance().asyn_add(this, "Php_38_17");
		
		Viewer.RechargeBtn.onClick.Add(new EventDelegate(this, "recharge_on_click", new EventData(this, null)));
		sendMessage();
		
		// The texture is loaded under the GrowthProject group, which Destroy releases.
		SceneConfig.instance().LoadTexture("DialogHead/490", "GrowthProject");
	}
	
	public void Destroy()
	{
		EventCenter.instance().remove(this, "Php_38_17");
		SceneConfig.instance().ReleaseTexture("GrowthProject");
	}
	
	private void sendMessage()
	{
		JSONNode content = new JSONClass();
		content["code"] = "38-17";
		content["data"] ["type"] = "1";
		
		_root.NetProxyInc.send_to_socket_php(content, true);
	}
	
	private void Php_38_17(EventData e)
	{
		JSONNode content = new JSONClass();
		content = e.Data as JSONNode;
		
		// Reply values are cached for later steps: isBuy is compared with "true", product_id feeds
		// orderForm, and goldCost and vipNeed gate recharge_on_click.
		_tag = (string)content["content"]["tag"];
		isBuy = (string)content["content"]["isbuy"];
		product_id = content["content"] ["product_id"].Value;
		money = content["content"] ["price"].Value;
		kc = content["content"] ["returngold"].Value;
		goldCost = content["content"]["buycost"].AsInt;
		vipNeed = content["content"]["viplimit"].AsInt;
		
		// The price label shows buycost; the price field is only kept in money.
		Viewer.money.text = goldCost.ToString();
		Viewer.kc.text = kc + "Gems";
		
		// Once bought, the buy button gets a new caption and loses its collider, so it can no
		// longer be clicked.
		if(isBuy == "true")
		{
			Viewer.txt_buyBtn.text = _root.getLanguageByCode(10197);
			Viewer.BuyBtn.GetComponent<BoxCollider>().enabled = false;
		}
		
		JSONArray growthArray = new JSONArray();
		JSONNode purse = content["content"]["purse"];
		// The purse in each reply refreshes the player's currencies before any row changes.
		_root.RefreshPurse(purse);
		
		growthArray = content["content"]["growthlist"] as JSONArray;
		// Tag 1 creates rows, tag 2 only updates row buttons, and tag 3 updates them and also
		// shows the rewards from the same reply; any other tag leaves the rows alone.
		switch(_tag)
		{
		case "1":
			setItemList(growthArray);
			break;
		case "2":
			refreshItemList(growthArray);
			break;
		case "3":
			refreshItemList(growthArray);
			RewardData data = new RewardData();
			JSONNode dataContent = content["content"]["rewards"];
			data.init(_root, dataContent);
			
			// The reward view is a prefab copy centred on this screen, handed to a new reward
			// window controller together with the parsed rewards.
			Transform RewardMC = Object.Instantiate(Viewer.RewardMC) as Transform;
			RewardMC.parent = Viewer.transform;
			RewardMC.localPosition = Vector3.zero;
			RewardMC.localScale = Vector3.one;
			
			C_RewardWindow rewardWindow = new C_RewardWindow();
			_root.MVCManagerInc.add_control("C_RewardWindow", rewardWindow);
			rewardWindow.Build(RewardMC.gameObject, base.transform);
			rewardWindow.Modeler.setInfo(data);
			
			break;
		}
	}
	
	private void setItemList(JSONArray jsonArray)
	{
		for(var i=0;i<jsonArray.Count;i++)
		{
			JSONNode subNode = new JSONClass();
			subNode = jsonArray[i];
			// Each row reads level, gold and candraw as strings; its position i becomes the object
			// name and the index sent back when the reward is claimed.
			string level = (string)subNode["level"];
			string count = (string)subNode["gold"];
			string status = (string)subNode["candraw"];
			
			Transform item = Object.Instantiate(Viewer.Item) as Transform;
			itemTransformList.Add(item);
			item.parent = Viewer.Grid.transform;
			item.localScale = Vector3.one;
			item.gameObject.name = i.ToString();
			
			C_GrowthProjectItem itemControl = new C_GrowthProjectItem();
			_root.MVCManagerInc.add_control("C_GrowthProjectItem", itemControl);
			itemControl.Build(item.gameObject, base.transform);
			itemControl.Modeler.setInfo(level, count, status, i, isBuy);
			itemList.Add(itemControl);
			
		}
		
		// Layout and scroll reset run after all rows exist, so each row's y is settled before the
		// tween reads it.
		Viewer.Grid.Reposition();
		Viewer.ScrollView.ResetPosition();
		StartCoroutine(setItemTweeenPosition());
	}
	
	private IEnumerator setItemTweeenPosition()
	{
		for(var i= 0;i<itemTransformList.Count;i++)
		{
			// Slides each row to x 615 at its own y over 0.15 s and starts the next 0.15 s later;
			// with 4 rows the last starts at 0.45 s and all finish by 0.6 s.
			TweenPosition.Begin(itemTransformList[i].gameObject,0.15f,new Vector3(615,itemTransformList[i].localPosition.y,0));
			yield return new WaitForSeconds(0.15f);
		}
	}
	
	private void refreshItemList(JSONArray jsonArray)
	{
		for(var i=0;i<jsonArray.Count;i++)
		{
			// Relies on the reply listing entries in the same order as the rows that were built.
			C_GrowthProjectItem itemControl = itemList[i] as C_GrowthProjectItem;
			
			JSONNode subNode = jsonArray[i];
			
			string status = (string)subNode["candraw"];
			
			// Rows are forced into the bought state before refreshButton, so a refresh takes the
			// bought branches even if setInfo saw isbuy other than "true".
			itemControl.Modeler._isBuy = true;
			itemControl.Modeler.refreshButton(status);
			
		}
	}
	
	/// <summary>
	/// Sends request type 3 for the row index string, the value each row's claim button passes
	/// back.
	/// </summary>
	public void RecieveReward(string index)
	{
		JSONNode content = new JSONClass();
		content["code"] = "38-17";
		content["data"] ["type"] = "3";
		content["data"] ["index"] = index;
		
		_root.NetProxyInc.send_to_socket_php(content, true);
		
	}
	
	private TipPanel showTipPanel()
	{
		Transform RechargeTip = Object.Instantiate(Viewer.TipPanel) as Transform;
		RechargeTip.parent = SceneConfig.instance().NGUIRoot;
		RechargeTip.localPosition = Vector3.zero;
		RechargeTip.localScale = Vector3.one;
		
		return RechargeTip.GetComponent<TipPanel>();
	}
	
	/// <summary>
	/// Shows the loading overlay, then asks the main server to create an order for product_id;
	/// postOrder hides the overlay again.
	/// </summary>
	public void orderForm()
	{
		SceneConfig.instance().show_loading(true);
		string url =  (string)_root.Config["MainServerURL"] + "order/create?"+"code="+
			_root.NetDataPackInc.main_order_request(1, product_id); 
		StartCoroutine(postOrder(url));
	}
	
	
	
	public IEnumerator postOrder(string _url)
	{
		WWW www = new WWW(_url);
		yield return www;
		// Every path hides the overlay: a network error or a non-zero code shows the same failure
		// tip, and only code 0 passes the order content on as JSON text.
		if(string.IsNullOrEmpty(www.error))
		{
			JSONNode data = JSONNode.Parse(www.text);
			
			string code = data["code"].Value;
			if(code == "0")
			{
				JSONClass orderinfo = data["content"] as JSONClass;
				string json = orderinfo.ToString();//←获取订单数据
				TGameSDK.buyTGameSDK(json);
			}
			else
			{
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10547));
			}
			SceneConfig.instance().hide_loading();
		}
		else
		{
			SceneConfig.instance().hide_loading();
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10547));
		}
	}
	
	/// <summary>
	/// Formats the confirmation text with goldCost and sets confirmBuy as the confirm callback, so
	/// the buy request is sent only after the player confirms.
	/// </summary>
	private void showBuyConfirmPanel()
	{
		Transform RechargeTip = Object.Instantiate(Viewer.TipPanel) as Transform;
		RechargeTip.parent = SceneConfig.instance().NGUIRoot;
		RechargeTip.localPosition = Vector3.zero;
		RechargeTip.localScale = Vector3.one;
		TipPanel tip = RechargeTip.GetComponent<TipPanel>();
		string confirmTip = (string.Format(_root.getLanguageByCode(10198), goldCost));
		tip.init(_root.getLanguageByCode(10059), confirmTip);
		tip.confirm = new TipPanel.ConfirmCallBack(confirmBuy);
	}
	
	private void confirmBuy()
	{
		JSONNode content = new JSONClass();
		content["code"] = "38-17";
		content["data"] ["type"] = "2";
		
		_root.NetProxyInc.send_to_socket_php(content, true);
	}
	
	/// <summary>
	/// Checks run in order and stop at the first failure: recharge module off, then VIP below
	/// vipNeed, then gold below goldCost. For example, vipNeed 3 with VIP 2 shows the VIP tip and
	/// never reaches the gold check.
	/// </summary>
	private void recharge_on_click()
	{
		bool rechargeOpen = _root.Modules["recharge"].AsBool;
		if(!rechargeOpen)
		{
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
			return;
		}
		
		JSONNode userinfo = _root.UserInfo;
		if(userinfo["vip"].AsInt < vipNeed)
		{
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(1241));
			return;
		}
		
		if(userinfo["gold"].AsInt < goldCost)
		{
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(3803));
			return;
		}
		
		showBuyConfirmPanel();
	}
	
	private void confirm_on_click(EventData e)
	{
		JSONNode content = new JSONClass();
		content["code"] = "38-17";
		content["data"] ["type"] = "2";
		
		_root.NetProxyInc.send_to_socket_php(content, true);
	}
	
	private void cancel_on_click(EventData e)
	{
		tipPanel.on_Close_Click(e);
		tipPanel = null;
	}
	
}
