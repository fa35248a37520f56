/*
 * Runs the sign-in screen. init subscribes to the 30-1 and 30-3 responses and sends a 30-1
 * request, whose response builds one C_SignInItem row per list entry. A 30-3 response, sent back
 * after a row's claim, shows a reward window and refreshes every row from the returned list; both
 * closing and claiming then send checkNextNode.
 */
using UnityEngine;
using System.Collections;

public class M_SignIn:ModelBase 
{

	public V_SignIn Viewer;
	
	public C_SignIn Controler;
	
	/// <summary>
	/// Row controllers in list order; Php_30_3 looks rows up by the same index.
	/// </summary>
	private ArrayList controlList;
	
	public  M_SignIn() 
	{

	}
	
	public  void init() 
	{
		controlList = new ArrayList();
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this, null)));
		EventCenter.instance().asyn_add(this, "Php_30_1");
		EventCenter.instance().asyn_add(this, "Php_30_3");
		signInList();
	}
	
	public  void Destroy() 
	{
		EventCenter.instance().remove(this, "Php_30_1");
		EventCenter.instance().remove(this, "Php_30_3");
	}
	
	public  void on_close_click(EventData e) 
	{
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["Home"]);
		EventCenter.instance().asyn_send(this, "checkNextNode");
	}
	
	private void signInList() 
	{
		SimpleJSON.JSONNode json = new SimpleJSON.JSONClass();
		json["code"] = "30-1";
		json["data"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php(json);
	}
	
	public  void Php_30_1(EventData e) 
	{
		SimpleJSON.JSONArray array = (e.Data as SimpleJSON.JSONNode)["content"]["successionslist"] as SimpleJSON.JSONArray;
		initList(array);
	}
	
	public  void Php_30_3(EventData e) 
	{
		SimpleJSON.JSONNode info = (e.Data as SimpleJSON.JSONNode)["content"];
		SimpleJSON.JSONNode reward = info["rewards"];
		RewardData rd = new RewardData();
		rd.init(_root, reward);
		// The reward window is placed under this screen's view at the origin with unit scale.
		Transform obj = Instantiate(Viewer.SignInRewardMC) as Transform;
		obj.parent = Viewer.transform;
		obj.localPosition = Vector3.zero;
		obj.localScale = Vector3.one;
		C_RewardWindow rewardControl = new C_RewardWindow();
		_root.MVCManagerInc.add_control("C_RewardWindow", rewardControl);
		rewardControl.Build(obj.gameObject, transform);
		rewardControl.Modeler.setInfo(rd);
		SimpleJSON.JSONArray array = info["successionslist"] as SimpleJSON.JSONArray;
		// Entry i updates row i, so the returned list must not be longer than the list built from
		// 30-1.
		int len = array.Count;
		for (int i = 0; i < len; i++) 
		{
			SimpleJSON.JSONNode listData = array[i];
			C_SignInItem itemControl = controlList[i] as C_SignInItem;
			itemControl.Modeler.refreshInfo(listData);
		}
		EventCenter.instance().asyn_send(this, "checkNextNode");
	}
	
	private void initList(SimpleJSON.JSONArray listData) 
	{
		int len = listData.Count;
		for (int i = 0; i < len; i++) 
		{
			SimpleJSON.JSONNode itemData = listData[i];
			Transform itemObj = Instantiate(Viewer.SignInItemMC) as Transform;
			itemObj.name = "item" + i;
			itemObj.parent = Viewer.Grid.transform;
			itemObj.localPosition = Vector3.zero;
			itemObj.localScale = Vector3.one;
			C_SignInItem itemControl = new C_SignInItem();
			itemControl.Build(itemObj.gameObject, transform);
			// Type 1 makes each row a daily sign-in entry keyed by day, which claims with code
			// 30-3.
			itemControl.Modeler.setInfo(itemData, 1);
			controlList.Add(itemControl);
		}
		// Repositioning and the scroll reset run once, after all rows are added.
		Viewer.Grid.Reposition();
		Viewer.ScrollView.ResetPosition();
	}

}
