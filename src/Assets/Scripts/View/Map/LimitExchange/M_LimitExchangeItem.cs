/*
 * Drives one exchange slot of the limit-exchange panel. setInfo fills the slot from a JSON entry,
 * the two buttons send a 38-12 request, and Php_38_12 applies the reply. Every slot listens to the
 * same reply event, so the mark field decides which slot handles it. A click first resets mark on
 * every slot of limitExchange and then sets its own.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class M_LimitExchangeItem : ModelBase
{
	public V_LimitExchangeItem Viewer;
	public C_LimitExchangeItem Controler ;
	public M_LimitExchange limitExchange;

	private JSONNode itemInfo;
	private int requestType ;
	private int requestIndex;
	/// <summary>
	/// 0 ignores replies, 2 means a refresh is pending and 3 means an exchange is pending; it goes
	/// back to 0 once a reply has been handled.
	/// </summary>
	public int mark;
	private int mIndex;
	private List<C_CommonIcon> goodsItemCs;
	private C_CommonIcon rightItemC;
	private string rightStr;
	private string exchangeType = "";
	/// <summary>
	/// Must run before setInfo, because setLeftShow reads goodsItemCs.
	/// </summary>
	public void init ()
	{
		Viewer.RefreshBtn.onClick.Add(new EventDelegate (this, "on_RefreshBtn_click" ,new EventData(this)));;
		Viewer.ExchangeBtn.onClick.Add(new EventDelegate (this, "on_ExchangeBtn_click" ,new EventData(this)));;
		EventCenter.instance().asyn_add(this, "Php_38_12");
		goodsItemCs = new List<C_CommonIcon>();
	}
	public void Destroy ()
	{
		EventCenter.instance ().remove(this, "Php_38_12");
	}

	/// <summary>
	/// requestType is 2 for a refresh and 3 for an exchange, while exchangeType and requestIndex
	/// come from the last setInfo call.
	/// </summary>
	public void phpRequest ()
	{
		JSONClass sendclass = new JSONClass();
		sendclass["code"] = "38-12";
		sendclass["data"] = new JSONClass();
		sendclass["data"]["type"].AsInt = requestType;
		sendclass["data"]["exchangetype"] = exchangeType;
		sendclass["data"]["index"].AsInt = requestIndex;
		_root.NetProxyInc.send_to_socket_php(sendclass, true);
	}

	public  void Php_38_12(EventData e)
	{
		// Slots that did not send the request stop here, so only one slot reacts to the shared
		// reply.
		if(mark == 0)
		{
			return;
		}
		var jsonContent = (e.Data as JSONNode)["content"];
		if(mark == 3)
		{
			C_OnlineRewardPopup pRewardPopup = new C_OnlineRewardPopup();	
			_root.MVCManagerInc.add_control("C_OnlineRewardPopup",pRewardPopup);
			pRewardPopup.Modeler.LimitExchangeCome(rightStr,2);
			var getRewardData = jsonContent["rewards"];
			RewardData tData = new RewardData();
			tData.init(_root,getRewardData);
			// Hero and bag data are refreshed only when the reply carries a non-empty list.
			if(jsonContent["herolist"] != null &&jsonContent["herolist"]!= "" && jsonContent["herolist"].Count>0)
			{
				_root.heroService.refreshHeroList(jsonContent["herolist"] as JSONArray);
			}
			if(jsonContent["itemlist"] != null && jsonContent["itemlist"] != "" && jsonContent["itemlist"].Count>0)
			{
				_root.BagDataInc.analyseArrayDatas(jsonContent["itemlist"] as JSONArray,false);
			}
			var tJsonHerosoul = jsonContent["exchangelist"]["herosoul"];
			var tJsonTreasure = jsonContent["exchangelist"]["treasure"];
			// After an exchange, the whole panel is rebuilt from the new herosoul and treasure
			// lists.
			StartCoroutine(limitExchange.setItemList(tJsonHerosoul,tJsonTreasure));
		}
		if(mark == 2)
		{
			// A refresh redraws only this slot, picking the same entry again and keeping its slot
			// index.
			var tChangeList = jsonContent["exchangelist"][exchangeType];
			setInfo(tChangeList[requestIndex],mIndex);

		}

		_root.RefreshPurse(jsonContent["purse"]);

		mark = 0;
	}

	public void setInfo (JSONNode _info , int _index)
	{
		itemInfo = _info;
		mIndex = _index;
		// Slots 0 and 1 are herosoul and every other index is treasure; the parity of the index
		// picks the entry within its type, so slot 3 requests treasure entry 1.
		if(_index == 0 || _index == 1)
		{
			Viewer.Title.text = _root.getLanguageByCode(10262);
			exchangeType = "herosoul";
		}else
		{
			Viewer.Title.text = _root.getLanguageByCode(10263);
			exchangeType = "treasure";
		}

		if(_index%2 == 0)
		{
			requestIndex = 0;
		}else
		{
			requestIndex = 1;
		}
		int cost = itemInfo["cost"].AsInt ;
		int total = itemInfo["count"].AsInt ;
		int days = itemInfo["per"].AsInt ;
		Viewer.RefreshCost.text = cost.ToString();
		Viewer.ExchangeTimes.text = days.ToString();
		Viewer.TotalTimes.text = total.ToString();
		string tMaterial = (string)itemInfo["material"];
		rightStr = (string)itemInfo["target"]; 

		setLeftShow(tMaterial);
		setRightShow(rightStr);
		Viewer.itemObj.SetActive(true);
	}

	public void on_RefreshBtn_click(EventData e)
	{
		// Clearing every slot's mark first means the reply is handled by this slot alone.
		for(int i =0 ; i< limitExchange.limitExchangeItems.Count ; i++)
		{
			limitExchange.limitExchangeItems[i].Modeler.mark = 0;
		}
		mark = 2;
		requestType = 2 ;
		phpRequest();
	}
	public void on_ExchangeBtn_click(EventData e)
	{
		for(int i =0 ; i< limitExchange.limitExchangeItems.Count ; i++)
		{
			limitExchange.limitExchangeItems[i].Modeler.mark = 0;
		}
		mark = 3;
		requestType = 3 ;
		phpRequest();
	}

	public void setLeftShow (string _list)
	{
		// The material string holds comma-separated entries, and five of them are read, one per
		// icon; the first four are parsed as type|id|need.
		string[] tGoodsList = _list.Split(","[0]);
		Transform itemParentT = Viewer.ItemParent;
		Transform itemT;
		C_CommonIcon goodsItemC = null;
		int count = 0;
		int need = 0;
		string tData = string.Empty;
		int itemCs =goodsItemCs.Count ;
		for(int i = 0 ;i < 5 ; i++)
		{

			// Icons created on earlier calls are reused, and missing ones are instantiated at the
			// positions given by getPosition.
			if(i < itemCs)
			{
				tData = tGoodsList[i];
				goodsItemC = goodsItemCs[i];
				goodsItemC.Modeler.setRewardInfo(tData);
			}else
			{
				tData = tGoodsList[i];
				itemT = Instantiate(Viewer.ItemT) as Transform;
				itemT.name = "item" + i;
				itemT.parent = itemParentT;
				itemT.localPosition = getPosition(i);
				itemT.localScale = Vector3.one;
				goodsItemC = new C_CommonIcon();
				goodsItemCs.Add(goodsItemC);
				goodsItemC.Build(itemT.gameObject,transform);
				goodsItemC.Modeler.setRewardInfo(tData);
			}
			// The fifth icon skips the owned-count check and is always shown green.
			if(i == 4)
			{
				goodsItemC.Modeler.Viewer.Nums.color = Color.green;
				break;
			}
			string[] oData = tData.Split('|');
			int tItemId = int.Parse(oData[1]);
			if(oData[0] == "3")
			{
				List<Goods> tGoods = _root.BagDataInc.getGoodsByItemId(tItemId);
				if(tGoods.Count>0)
				{
					// Goods with a combine need above 1 count stack size times the number of
					// stacks; otherwise each item with hero id 0 counts once.
					if(tGoods[0].getCombineneeds()>1)
					{
						count = tGoods[0].getCount()*tGoods.Count;
					}else
					{
						count = tGoods.Count ;
						for(int j = 0 ; j < tGoods.Count ; j ++)
						{
							if(tGoods[j].getHeroId()!=0)
							{
								count -- ;
							}
						}
					}
				}else
				{
					count = 0;
				}
			}else 
			if(oData[0] == "4")
			{
				List<Hero> tHeros = _root.heroService.getHerosByHeroId(oData[1]);
				if(tHeros.Count >0)
				{
					count = tHeros.Count ;
					for(int j = 0 ; j < tHeros.Count ; j ++)
					{
						// Heroes whose position is not -1 are not counted.
						if(tHeros[j].getPosition() != -1)
						{
							count -- ;
						}
					}
				}else
				{
					count = 0;
				}
			}
			need = int.Parse(oData[2]);
			// For example, owning 2 against a need of 3 shows a red 2/3.
			if(count < need)
			{
				goodsItemC.Modeler.Viewer.Nums.color = Color.red;
			}else
			{
				goodsItemC.Modeler.Viewer.Nums.color = Color.green;
			}
			goodsItemC.Modeler.Viewer.Nums.text = count.ToString() + "/" + need.ToString() ;



		}


	}

	public void setRightShow (string _list)
	{
		Transform itemParentT = Viewer.ItemParent;
		Transform itemT;
		string tData = _list;
			// The target icon is built once at a fixed position to the right of the materials and
			// is only refilled afterwards.
			if(rightItemC == null)
			{
				itemT = Instantiate(Viewer.ItemT) as Transform;
				itemT.name = "item5";
				itemT.parent = itemParentT;
				itemT.localPosition = new Vector3(215,9,0);
				itemT.localScale = Vector3.one;
				rightItemC = new C_CommonIcon();
				rightItemC.Build(itemT.gameObject,transform);
				rightItemC.Modeler.setRewardInfo(tData);
				rightItemC.Modeler.Viewer.Nums.color = Color.green;
			}else
			{
				rightItemC.Modeler.setRewardInfo(tData);
			}
	}

	/// <summary>
	/// Indexes outside 0 to 4 fall back to the origin.
	/// </summary>
	public Vector3 getPosition (int index)
	{
		Vector3 pos = new Vector3(0,0,0);
		switch(index)
		{
		case 0:
			pos = new Vector3(-215,89,0);;
			break;
		case 1:
			pos = new Vector3(-215,-71,0);
			break;
		case 2:
			pos = new Vector3(-75,9,0);
			break;
		case 3:
			pos = new Vector3(65,89,0);
			break;
		case 4:
			pos = new Vector3(65,-71,0);
			break;
		}	
		return pos;
	}
}
