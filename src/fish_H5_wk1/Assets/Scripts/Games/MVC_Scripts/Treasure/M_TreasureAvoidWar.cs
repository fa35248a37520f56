/*
 * Truce panel opened from the treasure screen. Either button sends request 27-4 with type item or
 * gold. The reply updates the bag, purse and truce time, refreshes the treasure screen's labels
 * and countdown, shows a tip and closes the panel.
 */
using UnityEngine;

public class M_TreasureAvoidWar : ModelBase
{
	public V_TreasureAvoidWar Viewer;
	public C_TreasureAvoidWar Controler;
	
	//<LK
	private int pieceId;//接收碎片id
	
	//<LK
	
	public M_TreasureAvoidWar()
	{
	}
	
	public void init()
	{
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this,"on_close_click", new EventData(this, null)));
		Viewer.AvoidWarCardBtn.onClick.Add(new EventDelegate(this,"on_prop_click", new EventData(this, null)));
		Viewer.GoldBtn.onClick.Add(new EventDelegate(this,"on_gold_click", new EventData(this, null)));
	}

	//关闭
	public void on_close_click(EventData e)
	{
		_root.MVCManagerInc.del_control("C_TreasureAvoidWar");
	}
	
	public void on_gold_click(EventData e)
	{
		avoidRequest("gold");
	}
	
	public void on_prop_click(EventData e)
	{
		avoidRequest("item");
	}
	
	public void setPropNum(int num)
	{
		Viewer.PropNum.text = num.ToString();
	}
	
	private void avoidRequest(string type)
	{
		// Added before each request and removed in Php_27_4, so each reply is handled once.
		EventCenter.instance().asyn_add(this,"Php_27_4");//避战
		SimpleJSON.JSONNode obj = new SimpleJSON.JSONClass ();
		obj["code"] = "27-4";
		obj["data"] = new SimpleJSON.JSONClass ();
		obj["data"]["type"] = type;
		
		//send request
		_root.NetProxyInc.send_to_socket_php(obj, true);
	}
	
	public void Php_27_4(EventData e)
	{
		EventCenter.instance().remove(this,"Php_27_4");
		
		SimpleJSON.JSONNode socketReceiveData = e.Data as SimpleJSON.JSONNode;
		SimpleJSON.JSONNode content = socketReceiveData["content"];
		
		//道具
		SimpleJSON.JSONArray itemlist = socketReceiveData["content"]["itemlist"] as SimpleJSON.JSONArray;
		_root.BagDataInc.analyseArrayDatas(itemlist,false);
		
		//资源
		_root.RefreshPurse(content["purse"]);
		
		//免战状态
		_root.UserInfo["truceremainseconds"] = content["userinfo"]["truceremainseconds"];
		
		// The treasure screen's model is found by its control name to refresh its prop count and
		// restart its countdown from the new truce time.
		M_Treasure _mTreasure = _root.MVCManagerInc.get_model("C_Treasure") as M_Treasure;
		_mTreasure.setUserInfo();
		_mTreasure.setRobInfo(content["userinfo"]["truceremainseconds"].AsInt);
		
		//MessageTip
		string tips = _root.getLanguageByCode(10493);
		SceneConfig.instance().show_systemTips(tips);
		
		//remove self
		_root.MVCManagerInc.del_control("C_TreasureAvoidWar");
	
	}
}
