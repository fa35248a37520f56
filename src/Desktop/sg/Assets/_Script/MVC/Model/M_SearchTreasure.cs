/*
 * Drives a treasure-search panel. init wires the buttons and asks the server for state with a
 * 38-10 message of type "1", and each 38-10 reply is handled by Php_38_10. A reply whose tag is
 * "1" fills seven slots grouped by star level and starts a one-second countdown from coolTime; any
 * other tag opens a reward window built from the reply's rewards node. The gold buttons send type
 * "2" requests whose counts come from the click data, so their results also come back through
 * Php_38_10.
 */
using System;
using System.Collections;
using SimpleJSON;
using UnityEngine;

public class M_SearchTreasure : ModelBase 
{
	public C_SearchTreasure Controler;
	public V_SearchTreasure Viewer;

	private int coolTime;
	private string tag;

	/// <summary>
	/// Both arrays hold seven entries; a slot index equals an item's star level minus one.
	/// </summary>
	private JSONNode[] itemInfo = new JSONClass[7];
	private C_SearchTreasureItem[] itemArray = new C_SearchTreasureItem[7];
	private ArrayList rewardItemList = new ArrayList();

	private string _findGoldType = "1";

	public void init()
	{
		// The handler is registered before the request sent at the end of init, so the first reply
		// already has a receiver.
		EventCenter.instance().asyn_add(this, "Php_38_10");
		// The third EventData argument becomes e.Data, which gold_one_time casts to int and sends
		// as counts, here 1.
		Viewer.GoldOneBtn.onClick.Add(new EventDelegate(this, "gold_one_time", new EventData(this, null, 1)));
		Viewer.GoldFiveBtn.onClick.Add(new EventDelegate(this, "gold_five_time", new EventData(this, null, 5)));
		Viewer.RewardConfirmBtn.onClick.Add(new EventDelegate(this, "reward_confirm", new EventData(this, null)));
		Viewer.PreviewOpenBtn.onClick.Add(new EventDelegate(this, "open_previewPanel", new EventData(this, null)));
		Viewer.PreviewCloseBtn.onClick.Add(new EventDelegate(this, "close_previewPanel", new EventData(this, null)));

		sendPhpMessage();
	}
	

	/*38-10*/
	private void sendPhpMessage()
	{
		JSONNode _t38_10 = new JSONClass();
		_t38_10["code"] = "38-10";
		_t38_10["data"]["type"] = "1";
		_root.NetProxyInc.send_to_socket_php(_t38_10);
	}
	
	private void Php_38_10(EventData e)
	{
		JSONNode jsonData = new JSONClass();
		jsonData = e.Data as JSONNode;
		JSONArray rlist = new JSONArray();
		rlist = jsonData["content"]["tomblist"] as JSONArray;
		// Start and end times are seconds since 1970, which getFormatDay turns into text.
		double starttime = Double.Parse(jsonData["content"]["starttime"]);
		double endtime = Double.Parse(jsonData["content"]["endtime"]);
		string purse = jsonData["content"]["purse"]["gold"];
		coolTime = Int32.Parse(jsonData["content"]["remaintime"]);
		string freenums = jsonData["content"]["freenums"];
		string remainTotalsearchTimes = jsonData["content"]["totalnums"];
		tag = jsonData["content"]["tag"];
		Viewer.GoldCount.text = purse;
		Viewer.ActivityDay.text = getFormatDay(starttime) + " -- " + getFormatDay(endtime);
		Viewer.RemainSearchTimes.text = remainTotalsearchTimes;
		setView_One_FreeTimes(freenums);
		
		if (tag == "1") {
			setItemList(rlist);
			// With a zero delay, the first tick shows the countdown at once, then repeats every
			// second.
			InvokeRepeating("TimerCount", 0f, 1f);
		} else {
			JSONArray itemList = new JSONArray();
			itemList = jsonData["content"]["rewards"]["itemlist"] as JSONArray;
			JSONNode rewardData = jsonData["content"]["rewards"];
			RewardData rData = new RewardData();
			rData.init(_root, rewardData);
			Transform rewardWindow = Instantiate(Viewer.RewardMC) as Transform;
			rewardWindow.parent = Viewer.transform;
			rewardWindow.localPosition = Vector3.zero;
			rewardWindow.localScale = Vector3.one;
			C_RewardWindow rw = new C_RewardWindow();
			_root.MVCManagerInc.add_control("C_RewardWindow", rw);
			rw.Build(rewardWindow.gameObject, this.transform);
			rw.Modeler.setInfo(rData);
		}
	}

	private void setView_One_FreeTimes(string freeTimes)
	{
		// The exact string "0" hides the free-search count and shows Gold20 instead; any other
		// value is shown as the number of free searches.
		if (freeTimes.Equals("0")) {
			Viewer.RemainSearch.active = false;
			Viewer.Gold20.active = true;
		} else {
			Viewer.Gold20.active = false;
			Viewer.RemainSearch.active = true;
			Viewer.FreeSearchText.text = freeTimes;
		}
	}

	private void gold_one_time(EventData e)
	{
		// Reads the value set when the button was wired: 1 here, 5 for the five-times button.
		int searchTimes = (int)e.Data;
		_findGoldType = "1";

		JSONNode _g38_10 = new JSONClass();
		_g38_10["code"] = "38-10";
		_g38_10["data"]["type"] = "2";
		_g38_10["data"]["counts"] = searchTimes.ToString();
		_root.NetProxyInc.send_to_socket_php(_g38_10);
	}

	private void gold_five_time(EventData e)
	{
		int searchTimes = (int)e.Data;
		_findGoldType = "5";

		JSONNode _g38_10 = new JSONClass();
		_g38_10["code"] = "38-10";
		_g38_10["data"]["type"] = "2";
		_g38_10["data"]["counts"] = searchTimes.ToString();
		_root.NetProxyInc.send_to_socket_php(_g38_10);
	}

	private void reward_confirm()
	{
		Viewer.RewardPanel.SetActive(false);
	}

	private void setItemArray()
	{
		for(int i = 0; i < itemArray.Length; i++)
		{
			Transform itemC = Instantiate(Viewer.Item) as Transform;
			itemC.parent = Viewer.Table.transform;
			itemC.localScale = Vector3.one;
			C_SearchTreasureItem item = new C_SearchTreasureItem();
			_root.MVCManagerInc.add_control("C_SearchTreasureItem", item);
			item.Build(itemC.gameObject, this.transform);
			// Slots are filled in reverse, so the first instance created (i = 0) lands in slot 6
			// and the last in slot 0.
			itemArray[6-i] = item;
		}
	}

	private void setItemList(JSONArray _jsonArray)
	{
		setItemArray();
		for(int i = 0; i < _jsonArray.Count; i++) 
		{
			string _item = _jsonArray[i].Value;
			string[] _itemArray = _item.Split(',');
			// The bag id is the text between the first and second '|'; for "a|17|x" it is "17".
			// Entries with no bag info are skipped.
			string _bagId = _item.Split('|')[1];
			JSONNode _itemInfo = _root.BagDataInc.getItemInfoById(_bagId);
			
			if(_itemInfo != null)
			{
				int stars = _itemInfo["stars"].AsInt;
				// An item with 3 stars goes to itemArray[2], so the star value must lie between 1
				// and 7.
				itemArray[stars-1].Modeler.addItemList(_bagId, _item);
			}
		}
		
		for (int j = itemArray.Length-1; j >= 0; j--) 
		{
			// Each slot learns its own star level, from slot 6 (7 stars) down to slot 0 (1 star).
			itemArray[j].Modeler.setItemInfo(j+1);
		}
		
		Viewer.Table.Reposition();
		Viewer.ScrollView.ResetPosition();
	}

	private string getFormatDay(double _time)
	{
		DateTime _time1970 = new DateTime(1970, 1, 1, 0, 0, 0, 0);
		// No time-zone conversion is applied; 86400 seconds gives "70-01-02 00:00:00".
		DateTime _shortTime = _time1970.AddSeconds(_time);
		return _shortTime.ToString("yy-MM-dd HH:mm:ss");
	}

	private void TimerCount()
	{
		// With coolTime 2, the text shows 2, then 1, and the third tick cancels, so the label
		// keeps its last shown value.
		if(coolTime <= 0) 
		{
			// CancelInvoke with no arguments stops every pending Invoke on this component, not
			// only TimerCount.
			this.CancelInvoke();
		} 
		else 
		{
			Viewer.CoolTime.text = StringUtil.getFormatTime(coolTime);
			coolTime--;
		}
	}

	private void setRewardInfo(JSONArray _jsonArray)
	{
		// Removes the previous batch first, so repeated calls do not stack reward entries in the
		// grid.
		destroyRewardItem();
		for (int i = 0; i < _jsonArray.Count; i++) {
			JSONNode _itemInfo = _jsonArray[i];
			Transform rewardItemTrans = Instantiate(Viewer.RewardItem) as Transform;
			rewardItemTrans.parent = Viewer.RewardGrid.transform;
			rewardItemTrans.localScale = Vector3.one;
			string _itemId = _itemInfo["item_id"];
			string _itemCount = _itemInfo["count"];
			SearchTreasureRewardItem rewardItem = rewardItemTrans.GetComponent<SearchTreasureRewardItem>();
			rewardItemList.Add(rewardItem);
			rewardItem.init();
			rewardItem.setInfo(_itemId, _itemCount);
		}
		
		Viewer.RewardGrid.Reposition ();
		Viewer.RewardScrollView.ResetPosition ();
	}
	
	private void destroyRewardItem()
	{
		if(rewardItemList == null)
		return;
		
		for(int i = 0; i < rewardItemList.Count; i ++)
		{
			SearchTreasureRewardItem rItem = rewardItemList[i] as SearchTreasureRewardItem;
			rItem.destroy();
		}

		// Clearing the list after destroying the entries keeps a later call from destroying them
		// again.
		rewardItemList.Clear();
	}

	private void open_previewPanel()
	{
		Viewer.PreviewPanel.SetActive(true);
	}

	private void close_previewPanel()
	{
		Viewer.PreviewPanel.SetActive(false);
	}
}
