/*
 * Runs the shop screen: it asks the server for the shop data, draws three tabs from the reply, and
 * sends buy requests whose replies refresh the screen. init registers five async reply handlers,
 * sends request 12-1 and binds every button. Destroy removes those handlers. Each reply stores its
 * item, gift or hero array in a field. It then redraws the purse, the hero card prices, the free
 * countdowns and the red badge counts. shopList holds the row controls of the item or gift tab now
 * shown. timerCount runs once a second through InvokeRepeating and counts down the two free-timer
 * fields that setCardInfo fills.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using Holoville.HOTween;

/*
 * 商城页面
 */
public class M_Shop : ModelBase
{
	public V_Shop Viewer;
	public C_Shop Controler;
	/// <summary>
	/// Index into Viewer.BtnsBg and BtnsButton of the highlighted tab; setTab reads it as the old
	/// tab before overwriting it.
	/// </summary>
	private int currentTab;
	/// <summary>
	/// Row controls of the item or gift tab now shown; cleanControls destroys and empties it before
	/// a list is rebuilt.
	/// </summary>
	private ArrayList shopList;
	/// <summary>
	/// Replaced whole by the 12-1 and 12-3 replies; refreshPropList maps entry i onto shopList[i].
	/// </summary>
	private JSONArray propDatas;
	private JSONArray giftDatas;
	/// <summary>
	/// Hero card entries; index 1 drives the middle card and index 2 the god card panel.
	/// </summary>
	private JSONArray cardDatas;
	private int shopId;   // 礼包id
	/// <summary>
	/// Counted down by timerCount; a negative value means the free pull is shown as available.
	/// </summary>
	private int secondFreeseconds;   // 第二个默将免费剩余时间
	private int thirdFreeseconds;    // 第三个默将免费剩余时间
	private string tableText;    // 天：时：分：
	private string freeTips;   // 免费倒计时提示
    /// <summary>
    /// Set by on_card_click and read by Php_12_2 to pick the reply entry and the follow-up UI;
    /// on_god_click leaves it as set by on_card_click.
    /// </summary>
    private int currentIndex;  // 当前选择的默将索引
	
	public M_Shop ()
	{}

	/// <summary>
	/// Event handlers must be registered before get_shop_list sends 12-1, so its reply reaches
	/// Php_12_1. Each tab, card and god button passes its index or draw count as EventData.Data,
	/// which the click handlers cast back to int.
	/// </summary>
	public void init()
	{
		// Captured once, because timerCount later overwrites MidCardTips.text and needs the
		// original tip to restore it.
		tableText = _root.getLanguageByCode(10011);
		freeTips = Viewer.MidCardTips.text;
		currentTab = 0;
		shopList = new ArrayList();

		EventCenter.instance().asyn_add(this, "Php_12_1");
		EventCenter.instance().asyn_add(this, "Php_12_2");
		EventCenter.instance().asyn_add(this, "Php_12_3");
		EventCenter.instance().asyn_add(this, "Php_12_4");
        EventCenter.instance().asyn_add(this, "Php_12_2_error");

		get_shop_list();

		for(int i=0; i<Viewer.Btns.Length; i++)
		{
			Viewer.Btns[i].onClick.Add(new EventDelegate(this, "on_TabBtn_click", new EventData(this, null, i)));
		}

		for(int j=0; j<Viewer.CardBtns.Length; j++)
		{
			Viewer.CardBtns[j].onClick.Add(new EventDelegate(this, "on_card_click", new EventData(this, null, j)));
		}

		Viewer.RechargeBtn.onClick.Add(new EventDelegate(this, "on_recharge_click", new EventData(this, null)));
		Viewer.BuyPreviewBtn.onClick.Add(new EventDelegate(this, "on_preview_click", new EventData(this, null)));

		Viewer.GodCardClose.onClick.Add(new EventDelegate(this, "on_godhide_click", new EventData(this, null)));
		Viewer.OneGodCard.onClick.Add(new EventDelegate(this, "on_god_click", new EventData(this, null, 1)));
		Viewer.TenGodCard.onClick.Add(new EventDelegate(this, "on_god_click", new EventData(this, null, 10)));

		Viewer.BuyGiftClose.onClick.Add(new EventDelegate(this, "on_gifthide_click", new EventData(this, null)));
		Viewer.GiftCancelBtn.onClick.Add(new EventDelegate(this, "on_gifthide_click", new EventData(this, null)));
		Viewer.GiftConfirmBtn.onClick.Add(new EventDelegate(this, "on_giftbuy_click", new EventData(this, null)));
	}

	/// <summary>
	/// Unregisters the five handlers that init added; without it, replies could reach a destroyed
	/// model.
	/// </summary>
	public void Destroy()
	{
		EventCenter.instance().remove(this, "Php_12_1");
		EventCenter.instance().remove(this, "Php_12_2");
		EventCenter.instance().remove(this, "Php_12_3");
		EventCenter.instance().remove(this, "Php_12_4");
        EventCenter.instance().remove(this, "Php_12_2_error");
	}
	
	private void get_shop_list()
	{
		JSONNode socket_temp = new JSONClass();
		socket_temp["code"] = "12-1";
		socket_temp["data"]= "";
		_root.NetProxyInc.send_to_socket_php(socket_temp, true);
	}

	/// <summary>
	/// Scales the card and preview button heights only when the UI is taller than 960. Example:
	/// activeHeight 1136 gives a proportion of about 1.183, so y 100 becomes about 118.3. Heights
	/// of 960 or less leave the layout as it is.
	/// </summary>
	private void setCardPos()
	{
		int curHeight = _root.NGUIRoot.GetComponent<UIRoot>().activeHeight;
		float proportion = (float)curHeight / 960;
		if(proportion > 1)
		{
			for(int i=0; i<Viewer.CardBtns.Length; i++)
			{
				Vector3 temp = Viewer.CardBtns[i].transform.localPosition;
				temp.y = temp.y * proportion;
				Viewer.CardBtns[i].transform.localPosition = temp;
			}

			Vector3 buyPreviewPos = Viewer.BuyPreviewBtn.transform.localPosition;
			buyPreviewPos.y = buyPreviewPos.y * proportion;
			Viewer.BuyPreviewBtn.transform.localPosition = buyPreviewPos;
		}
	}

	// 获取商城信息
	public void Php_12_1(EventData e)
	{
		// Assumes every reply carries a content node; all later UI steps read the three arrays
		// stored here.
		JSONNode result = (e.Data as JSONNode)["content"];
		propDatas = result["itemlist"] as JSONArray;
		giftDatas = result["giftlist"] as JSONArray;
		cardDatas = result["herolist"] as JSONArray;

		// currentTab starts at 0, so setTab(0) swaps a sprite with itself and leaves the tab look
		// unchanged.
		setTab(0);
		setUserInfo();
		setCardInfo();
		setNeedGoodNum();
		setRedTips();
	}

	private void setNeedGoodNum()
	{
		// The shown count comes from the first stack of item 60001 only; with no stack the label
		// shows 0.
		List<Goods> temp = _root.BagDataInc.getGoodsByItemId(60001);
		if(temp.Count == 0)
		{
			Viewer.FirstCardTips.text = "0";
		}
		else
		{
			Viewer.FirstCardTips.text = temp[0].getCount().ToString();
		}
	}

	private void setCardInfo()
	{
		// Needs at least three hero entries. A free countdown above zero starts the shared
		// once-a-second timer, unless it is already running, and shows the gold price. Zero or
		// less hides the price.
		secondFreeseconds = cardDatas[1]["freeremainseconds"].AsInt;
		thirdFreeseconds = cardDatas[2]["freeremainseconds"].AsInt;

		int price = cardDatas[1]["gold"].AsInt;

		Viewer.MidCardPrice.text = price.ToString();

		if(secondFreeseconds > 0)
		{
			if(!IsInvoking("timerCount"))
			{
				InvokeRepeating("timerCount", 0, 1);
			}
			Viewer.MidCardPrice.gameObject.SetActive(true);
		}
		else
		{
			Viewer.MidCardPrice.gameObject.SetActive(false);
		}

		if(thirdFreeseconds > 0)
		{
			if(!IsInvoking("timerCount"))
			{
				InvokeRepeating("timerCount", 0, 1);
			}
			Viewer.GodCardPrice.gameObject.SetActive(true);
		}
		else
		{
			Viewer.GodCardPrice.gameObject.SetActive(false);
		}

		price = cardDatas[2]["gold"].AsInt;
		Viewer.GodCardPrice.text = price.ToString();

		bool firstgold = cardDatas[2]["firstgold"].AsBool;
		Viewer.FirstChargeTipsObj.SetActive(firstgold);
		Viewer.FirstChargeTipsObj_panel.SetActive(firstgold);
	}

	/// <summary>
	/// The card badge counts the free timers that have run out, 0 to 2. The gift badge counts gifts
	/// the player's VIP level allows that still have purchases left. Example: VIP 3, needvip 2,
	/// maxbuynums 5, buynums 5 leaves 0, so that gift is not counted.
	/// </summary>
	private void setRedTips()
	{
		// 默将招募
		int cardTipCount = 0;
		if(secondFreeseconds <= 0)
		{
			cardTipCount ++;
		}
		
		if(thirdFreeseconds <= 0)
		{
			cardTipCount ++;
		}

		if(cardTipCount > 0)
		{
			Viewer.RedTips1.text = cardTipCount.ToString();
			Viewer.RedTips1.gameObject.SetActive(true);
		}
		else
		{
			Viewer.RedTips1.gameObject.SetActive(false);
		}

		// 礼包
		int glen = giftDatas.Count;
		int giftNums = 0;
		int vipLevel = _root.UserInfo["vip"].AsInt;
		for(int i=0; i<glen; i++)
		{
			if(vipLevel >= giftDatas[i]["needvip"].AsInt && (giftDatas[i]["maxbuynums"].AsInt - giftDatas[i]["buynums"].AsInt) > 0)
			{
				giftNums ++;
			}
		}

		if(giftNums > 0)
		{
			Viewer.RedTips2.text = giftNums.ToString();
			Viewer.RedTips2.gameObject.SetActive(true);
		}
		else
		{
			Viewer.RedTips2.gameObject.SetActive(false);
		}
	}

	// 设置玩家金钱信息
	private void setUserInfo()
	{
		JSONNode userInfo = _root.UserInfo;
		Viewer.Copper.text = userInfo["copper"];
		Viewer.Gold.text = userInfo["gold"];
		Viewer.Power.text = userInfo["strength"];
	}

	/*
	 * 购买默将
	 * 参数说明：
	 * 	id：默将id
	 * 	count:购买次数
	 */
	private void get_card(int id, int count)
	{
		// The request is sent only when checkBagFull(true) returns 0; any other result sends
		// nothing.
		if(BagData.instance().checkBagFull(true) == 0){
			JSONNode sendNode = new JSONClass();
			sendNode["code"] = "12-2";
			sendNode["data"] = new JSONClass();
			sendNode["data"]["store_id"] = id.ToString();
			sendNode["data"]["count"] = count.ToString();
			_root.NetProxyInc.send_to_socket_php(sendNode, true);
		}
	}

	// 获取默将
	public void Php_12_2(EventData e)
	{
		JSONNode result = (e.Data as JSONNode)["content"];
		_root.RefreshPurse(result["purse"]);
		setUserInfo();
		RewardData reward_temp = new RewardData();
		reward_temp.init(_root, result["rewards"]);

		// Reuses the open card result view if there is one, or else creates and registers a new
		// one to show the rewarded heroes.
		M_ShopCard card = (object)_root.MVCManagerInc.get_model("C_ShopCard") as M_ShopCard;
		if(card == null)
		{
			C_ShopCard control = new C_ShopCard();
			_root.MVCManagerInc.add_control("C_ShopCard", control);
			card = control.Modeler;
		}
        // The reply's hero list replaces the local one before setCardInfo restarts or stops the
        // countdowns from the new free seconds.
        cardDatas = result["herolist"] as JSONArray;
		card.setInfo(reward_temp.getRewardHeros(), cardDatas[currentIndex], currentIndex);
		setCardInfo();

		// After a god card draw the god panel closes. After a draw on card 0 the item 60001 count
		// is read again.
		if(currentIndex == 2)
		{
			Viewer.GodCardObj.SetActive(false);
		}
		else if(currentIndex == 0)
		{
			setNeedGoodNum();
		}

		setRedTips();

		EventCenter.instance().asyn_send(this, "checkNextNode", null);
	}

    public void Php_12_2_error(EventData e)
    {
        // On a failed draw the card view, if open, is only made clickable again; no shop data
        // changes.
        M_ShopCard card = (object)_root.MVCManagerInc.get_model("C_ShopCard") as M_ShopCard;
        if (card != null)
        {
            card.setEnableClick();
        }
    }

	/*
	 * 购买道具
	 * 参数说明：
	 * 	shop_id：道具id
	 * 	nowCount:购买次数
	 */
	public void buy_prop(int shop_id, int nowCount)
	{
		JSONNode sendNode = new JSONClass();
		sendNode["code"] = "12-3";
		sendNode["data"] = new JSONClass();
		sendNode["data"]["store_id"] = shop_id.ToString();
		sendNode["data"]["count"] = nowCount.ToString();
		_root.NetProxyInc.send_to_socket_php(sendNode, true);
	}
	
	// 获取道具
	public void Php_12_3(EventData e)
	{
		SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10458));
		JSONNode result = (e.Data as JSONNode)["content"];
		propDatas = result["itemlist"] as JSONArray;
		// Reuses the existing rows rather than rebuilding them, so it relies on propDatas keeping
		// the order the rows were built from.
		refreshPropList();
		JSONNode rewards = result["rewards"];
		
		RewardData reward_temp = new RewardData();
		reward_temp.init(_root, rewards);
		
		_root.RefreshPurse(result["purse"]);
		setUserInfo();
	}
	
	// 发送购买礼包请求
	private void buy_gift()
	{
		JSONNode sendNode = new JSONClass();
		sendNode["code"] = "12-4";
		sendNode["data"] = new JSONClass();
		sendNode["data"]["store_id"] = shopId.ToString();
		_root.NetProxyInc.send_to_socket_php(sendNode, true);
	}
	
	// 购买礼包回调
	public void Php_12_4(EventData e)
	{
		// Closes the confirm dialog that giftBuyClick opened before the refreshed gift rows and
		// badges are drawn.
		Viewer.BuyGiftObj.SetActive(false);
		SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10458));
		JSONNode result = (e.Data as JSONNode)["content"];
		giftDatas = result["giftlist"] as JSONArray;
		refreshGiftList();
		JSONNode rewards = result["rewards"];
		
		RewardData reward_temp = new RewardData();
		reward_temp.init(_root, rewards);
		
		_root.RefreshPurse(result["purse"]);
		setUserInfo();

		setRedTips();
	}

	// 计算倒计时
	private void timerCount()
	{
		// The value shown first is the full count, because each counter drops by one after
		// display. Example: 2 shows 2, 1 and 0, then turns into the free tip at -1. Once both are
		// negative, CancelInvoke stops every pending Invoke on this component, including this
		// timer.
		if(secondFreeseconds < 0 && thirdFreeseconds < 0)
		{
			Viewer.MidCardTips.text = freeTips;
			Viewer.GodCardTips.text = freeTips;
			
			Viewer.MidCardPrice.gameObject.SetActive(false);
			Viewer.GodCardPrice.gameObject.SetActive(false);
			CancelInvoke();
		}
		else
		{
			if(secondFreeseconds >= 0)
			{
				Viewer.MidCardTips.text = "[00ff00]" + StringUtil.getFormatTime(secondFreeseconds) + "[ffffff]" + tableText;
				secondFreeseconds--;
			}
			else
			{
				Viewer.MidCardTips.text = freeTips;
				Viewer.MidCardPrice.gameObject.SetActive(false);
			}
			
			if(thirdFreeseconds >= 0)
			{
				Viewer.GodCardTips.text = "[00ff00]" + StringUtil.getFormatTime(thirdFreeseconds) + "[ffffff]" + tableText;
				thirdFreeseconds--;
			}
			else
			{
				Viewer.GodCardTips.text = freeTips;
				Viewer.GodCardPrice.gameObject.SetActive(false);
			}
		}
	}

	// 充值按钮回调
	public void on_recharge_click(EventData e)
	{
		// A false recharge flag in _root.Modules shows a language tip instead of opening the
		// recharge screen.
		if(_root.Modules["recharge"].AsBool == false)
		{
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
			return;
		}

		C_Recharge control = new C_Recharge();
		_root.MVCManagerInc.add_control("C_Recharge", control);
	}

	// 购买默将
	public void on_card_click(EventData e)
	{
		// Cards 0 and 1 buy one draw at once. Card 2 opens a panel instead, where on_god_click
		// picks 1 or 10.
		currentIndex = (int)e.Data;
		int cardId = cardDatas[currentIndex]["id"].AsInt;
		if(currentIndex == 2)
		{
			Viewer.GodCardObj.SetActive(true);
			int secondfree = cardDatas[2]["freeremainseconds"].AsInt;
			int price = cardDatas[2]["gold"].AsInt;
			Viewer.OneGodPrice.text = price.ToString();
			Viewer.TenGodPrice.text = cardDatas[2]["tengold"].Value;
			// The struck-out price is ten single draws. Example: a price of 280 shows 2800, next
			// to the server's tengold value.
			Viewer.TenGodOriginalPrice.text = (price * 10).ToString();
			if(secondfree > 0)
			{
				Viewer.GodFreeObj.SetActive(false);
				Viewer.OneGodPrice.gameObject.SetActive(true);
			}
			else
			{
				Viewer.GodFreeObj.SetActive(true);
				Viewer.OneGodPrice.gameObject.SetActive(false);
			}

			// Draws left before the next special draw. Example: rednums 10 and buynums 23 give 10
			// - 3 - 1 = 6.
			Viewer.GodNums.text = (cardDatas[2]["rednums"].AsInt - (cardDatas[2]["buynums"].AsInt % 10) - 1).ToString();
		}
		else
		{
			get_card(cardId, 1);
		}
	}

	public void on_god_click(EventData e)
	{
		int count = (int)e.Data;
		int cardId = cardDatas[2]["id"].AsInt;
		get_card(cardId, count);
	}

	// 购买礼包确认按钮回调
	public void on_giftbuy_click(EventData e)
	{
		buy_gift();
	}

	public void on_godhide_click(EventData e)
	{
		Viewer.GodCardObj.SetActive(false);
	}
	
	public void on_gifthide_click(EventData e)
	{
		Viewer.BuyGiftObj.SetActive(false);
	}

	public void on_preview_click(EventData e)
	{
		C_ShopPreview control = new C_ShopPreview();
		_root.MVCManagerInc.add_control("C_ShopPreview", control);
	}

	public void propBuyClick(JSONNode info)
	{
		// Each click builds a new buy dialog under BuyPropItemParent and hands it the item entry.
		Transform temp = Instantiate(Viewer.BuyPropItem) as Transform;
		temp.parent = Viewer.BuyPropItemParent;
		temp.localPosition = Vector3.zero;
		temp.localScale = Vector3.one;
		
		C_BuyProp tempControl = new C_BuyProp();
		_root.MVCManagerInc.add_control("C_BuyProp", tempControl);
		tempControl.Build(temp.gameObject, transform);
		tempControl.Modeler.setShopInfo(info);
	}

	public void giftBuyClick(JSONNode info)
	{
		// Stores the gift id that buy_gift sends when the confirm button is pressed.
		shopId = info["id"].AsInt;
		Viewer.GiftName.text = info["name"];
		Viewer.GiftIntro.text = info["intro"];
		Viewer.GiftPrice.text = info["gold"];
		Viewer.GiftVip.text = info["needvip"];
		Viewer.BuyGiftObj.SetActive(true);
	}

	// 切换tab按钮回调
	public void on_TabBtn_click(EventData e)
	{
		// Clicking the active tab rebuilds nothing, but checkNextNode is still sent. Tab 0 only
		// clears the rows and shows the card objects; tabs 1 and 2 hide them and build their rows
		// in a coroutine.
		int selectTab = (int)e.Data;
		if(selectTab != currentTab)
		{
			setTab(selectTab);

			switch(selectTab)
			{
			case 0:
				cleanControls();
				Viewer.CardObj.SetActive(true);
				Viewer.CardObj1.SetActive(true);
				break;
			case 1:
				Viewer.CardObj.SetActive(false);
				Viewer.CardObj1.SetActive(false);
				StartCoroutine(propListInit());
				break;
			case 2:
				Viewer.CardObj.SetActive(false);
				Viewer.CardObj1.SetActive(false);
				StartCoroutine(giftListInit());
				break;
			}
		}

		EventCenter.instance().asyn_send(this, "checkNextNode", null);
	}


	// 选中tab页面
	private void setTab(int selectTab)
	{
		// Swaps sprite names so the old tab takes the new tab's look. Example: tab 0 with sprite A
		// and tab 1 with B, selecting 1, leaves tab 0 with B and tab 1 with A.
		string oldBG = Viewer.BtnsBg[currentTab].spriteName;
		string newBG = Viewer.BtnsBg[selectTab].spriteName;
		
		Viewer.BtnsBg[currentTab].spriteName = newBG;
		Viewer.BtnsButton[currentTab].normalSprite = newBG;
		currentTab = selectTab;
		
		Viewer.BtnsBg[currentTab].spriteName = oldBG;
		Viewer.BtnsButton[currentTab].normalSprite = oldBG;
	}

	// 清理
	private void cleanControls()
	{
		// Expects every entry to be a ControlBase, as both list builders add.
		for(int i=0; i<shopList.Count; i++)
		{
			ControlBase control = shopList[i] as ControlBase;
			control.Destroy();
		}
		shopList.Clear();
	}

	private void refreshPropList()
	{
		int _len = shopList.Count;
		for(int i=0; i<_len; i++)
		{
			JSONNode _info = propDatas[i];
			C_ShopProp tempControl = shopList[i] as C_ShopProp;
			tempControl.Modeler.setInfo(_info, i);
		}
	}

	private void refreshGiftList()
	{
		int _len = shopList.Count;
		for(int i=0; i<_len; i++)
		{
			JSONNode _info = giftDatas[i];
			C_ShopGift tempControl = shopList[i] as C_ShopGift;
			tempControl.Modeler.setInfo(_info, i);
		}
		
	}

	// 道具初始化
	private IEnumerator propListInit()
	{
		cleanControls();

		int _len = propDatas.Count;
		for(int i=0; i<_len; i++)
		{
			JSONNode _info = propDatas[i];
			Transform temp = Instantiate(Viewer.PropItem) as Transform;
			temp.name = i.ToString();
			temp.parent = Viewer.Grid.transform;
			temp.localPosition = new Vector3(0f, 0f, 0f);
			temp.localScale = new Vector3(1f, 1f, 1f);
			
			C_ShopProp tempControl = new C_ShopProp();
			tempControl.Build(temp.gameObject, transform);
			tempControl.Modeler.setInfo(_info, i);
			shopList.Add(tempControl);
		}

		Viewer.Grid.cellHeight = 195;
		Viewer.Grid.Reposition();

		// Waits a frame so Reposition has taken effect. The grid then moves to x -640, and
		// palyAnimation slides rows back by 640.
		yield return new WaitForEndOfFrame();
		Viewer.Scrollview.ResetPosition();
		Viewer.Grid.transform.localPosition = new Vector3(-640f, 0f, 0f);
		yield return new WaitForEndOfFrame();
		palyAnimation();
	}

	/// <summary>
	/// Same flow as propListInit, but for gift rows with a 190 cell height.
	/// </summary>
	private IEnumerator giftListInit()
	{
		cleanControls();
		
		int _len = giftDatas.Count;
		for(int i = 0; i<_len; i++)
		{
			JSONNode _info = giftDatas[i];
			Transform temp = Instantiate(Viewer.GiftItem) as Transform;
			temp.name = i.ToString();
			temp.parent = Viewer.Grid.transform;
			temp.localPosition = new Vector3(0f, 0f, 0f);
			temp.localScale = new Vector3(1f, 1f, 1f);
			
			C_ShopGift tempControl = new C_ShopGift();
			tempControl.Build(temp.gameObject, transform);
			tempControl.Modeler.setInfo(_info, i);
			shopList.Add(tempControl);
		}
		
		Viewer.Grid.cellHeight = 190;
		Viewer.Grid.Reposition();
		
		yield return new WaitForEndOfFrame();
		Viewer.Scrollview.ResetPosition();
		Viewer.Grid.transform.localPosition = new Vector3(-640f, 0f, 0f);
		yield return new WaitForEndOfFrame();
		palyAnimation();
	}

	/// <summary>
	/// Rows 0 to 7 slide to x 640 over 0.3 seconds, each starting 0.08 seconds after the one
	/// before; row 3 starts at 0.24 and ends at 0.54. Rows from index 8 on are placed at x 640 at
	/// once.
	/// </summary>
	private void palyAnimation()
	{
		int len = shopList.Count;
		for(int i=0; i<len; i++)
		{
			Transform tempTransform = (shopList[i] as ControlBase).ViewerGameObj.transform;
			if(i < 8)
			{
				HOTween.To(tempTransform.transform, 0.3f,
				           new TweenParms().Prop("localPosition", new Vector3(640, tempTransform.localPosition.y, 0)).Ease(EaseType.EaseOutQuad).Delay(0.08f*i));
			}
			else
			{
				tempTransform.localPosition = new Vector3(640, tempTransform.localPosition.y, 0);
			}
		}
	}
}
