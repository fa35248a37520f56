/*
 * Shows the level gift list and the results of claiming a gift. init subscribes to replies for
 * requests 31-1 and 31-2, then sends 31-1. The 31-1 reply builds one C_SignInItem per entry and
 * keeps them in controlList in list order. The 31-2 reply opens a reward window, refreshes each
 * item by index and raises checkNextNode, which closing to Home also raises.
 */
using System.Collections;
using UnityEngine;
using SimpleJSON;

public class M_LevelGift : ModelBase {
	public V_LevelGift Viewer;
	public C_LevelGift Controler;
	/// <summary>
	/// Item controllers stored in server list order; Php_31_2 maps reply entries to them by
	/// position.
	/// </summary>
	private ArrayList controlList;
	public M_LevelGift () {
	}
	
	public void init(){
		controlList = new ArrayList();
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this)));
		
		EventCenter.instance().asyn_add(this, "Php_31_1");
		EventCenter.instance().asyn_add(this, "Php_31_2");
		LevelGiftList();
	}
	
	public void Destroy()
	{
		EventCenter.instance().remove(this, "Php_31_1");
		EventCenter.instance().remove(this, "Php_31_2");
	}
	
	public void on_close_click(EventData e){
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["Home"]);
		EventCenter.instance().asyn_send(this, "checkNextNode", null);
	}
	
	private void LevelGiftList(){
		JSONNode data = new JSONClass();
		data["code"] 		= "31-1";
		data["data"] 		= string.Empty;
		_root.NetProxyInc.send_to_socket_php( data, true );
	}
	
	public void Php_31_1(EventData e){
		
		JSONArray list = (e.Data as JSONNode)["content"]["levelgiftlist"] as JSONArray;
		initList(list);
	}
	
	public void Php_31_2(EventData e){
		JSONNode content = (e.Data as JSONNode)["content"] as JSONNode;
		JSONNode rewards = content["rewards"];
		
		RewardData rewardData=new RewardData();
		rewardData.init(_root, rewards);
		
		Transform rewardWindow = GameObject.Instantiate(Viewer.SignInRewardMC) as Transform;
		rewardWindow.parent = this.Viewer.transform;
		rewardWindow.localPosition = Vector3.zero;
		rewardWindow.localScale = Vector3.one;
		C_RewardWindow rewardWin=new C_RewardWindow();
		_root.MVCManagerInc.add_control("C_RewardWindow", rewardWin);
		rewardWin.Build(rewardWindow.gameObject, transform);
		rewardWin.Modeler.setInfo(rewardData);
		
		JSONArray list = (content)["levelgiftlist"] as JSONArray;
		int L = list.Count;
		// Relies on the reply list keeping the order used by initList and having no more entries
		// than controlList.
		for (int i=0; i<L; i++) {
			JSONNode item = list[i];
			C_SignInItem signInItem = controlList[i] as C_SignInItem;
			signInItem.Modeler.refreshInfo(item);
		}
		
		EventCenter.instance().asyn_send(this, "checkNextNode", null);
	}
	
	private void initList(JSONArray listData){
		int t = listData.Count;
		Transform parent = Viewer.Grid.transform;
		int pos = 0;
		for (int i=0; i<t; i++) {
			JSONNode item = listData[i];
			// pos ends at the first completed index above 0. A completed item at index 0 leaves
			// pos at 0, and the search goes on.
			if (pos == 0 && item["status"].Value=="completed") {
				pos = i;
			}
			Transform temp = GameObject.Instantiate(Viewer.SignInItemMC) as Transform;
			temp.name = "item"+i;
			temp.parent = parent;
			temp.localPosition = Vector3.zero;
			temp.localScale = Vector3.one;
			C_SignInItem control = new C_SignInItem();
			control.Build(temp.gameObject, this.transform);
			control.Modeler.setInfo(item, 3);
			controlList.Add(control);
		}
		// Lays out the grid before resetting the scroll view, so the reset uses the final item
		// positions.
		Viewer.Grid.Reposition();
		Viewer.ScrollView.ResetPosition();
		// Scrolls the list down to the first completed item, minus one row and capped at 16 rows.
		// For example, pos 5 moves the view 4 cell heights and pos 30 moves it 16.
		if (pos > 1) {
			pos = Mathf.Min(pos-1, 16);
			Vector3 position = Viewer.ScrollView.transform.localPosition;
			position.y += Viewer.Grid.cellHeight*pos;
			SpringPanel.Begin(Viewer.ScrollView.gameObject, position, 13f);
		}
		
	}
}
