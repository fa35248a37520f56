/*
 * Drives the daily login list. init requests it with code 30-1, and the Php_30_1 reply builds one
 * sign-in item per entry. A Php_30_2 reply shows the rewards popup, refreshes existing items in
 * place, then sends code 11-4. Items sit in controlList in the server's order, and refreshes match
 * reply entries to items by index. Destroy removes both listeners and releases the texture loaded
 * in init.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;

public class M_LoginDays : ModelBase{
	public V_LoginDays Viewer;
	public C_LoginDays Controler;
	
	/// <summary>
	/// Holds the sign-in item controls, in the same order as the list entries they were built from.
	/// </summary>
	private ArrayList controlList;
	
	public M_LoginDays () {
	}
	
	public void init() {
		controlList = new ArrayList ();
		
		Viewer.CloseBtn.onClick.Add(new EventDelegate (this, "on_close_click", new EventData (this, (string)null)));
		
		// Listeners are added before loginDaysList sends the request, so the reply has a handler.
		EventCenter.instance ().asyn_add (this, "Php_30_1");
		EventCenter.instance ().asyn_add (this, "Php_30_2");
		
		loginDaysList ();
		
		SceneConfig.instance().LoadTexture("DialogHead/490","LoginDays");
	}
	
	public void Destroy() {
		EventCenter.instance ().remove (this, "Php_30_1");
		EventCenter.instance ().remove (this, "Php_30_2");
		
		SceneConfig.instance().ReleaseTexture("LoginDays");
	}
	
	public void on_close_click(EventData e) {
		// Closing loads the Home entry from the MVC config.
		_root.MVCManagerInc.add_control_json (_root.MVCConfig ["Home"]);
	}

	private void loginDaysList() {
		JSONNode node = new JSONClass ();
		
		node ["code"] = "30-1";
		node ["data"] = string.Empty;
		
		_root.NetProxyInc.send_to_socket_php (node, true);
	}
	
	public void Php_30_1(EventData e) {
		JSONNode node = e.Data as JSONNode;
		
		JSONArray obj = node ["content"]["logindayslist"] as JSONArray;
		
		initList (obj);
	}

	public void Php_30_2(EventData e) {
		JSONNode node = (e.Data as JSONNode) ["content"];
		JSONNode obj = node["rewards"];

		RewardData data = new RewardData ();
		data.init (_root, obj);

		// 奖励动画窗口
		Transform tRewardWindow = Instantiate (Viewer.SignInRewardMC) as Transform;
		// The popup is parented under this view at its origin with unit scale.
		tRewardWindow.parent = Viewer.transform;
		tRewardWindow.localPosition = Vector3.zero;
		tRewardWindow.localScale = Vector3.one;
		
		C_RewardWindow controlRewardWindow = new C_RewardWindow ();
		_root.MVCManagerInc.add_control ("C_RewardWindow", controlRewardWindow);
		controlRewardWindow.Build (tRewardWindow.gameObject, this.transform);
		controlRewardWindow.Modeler.setInfo (data);
		
		// 刷新列表

		JSONArray arrNode = node["logindayslist"] as JSONArray;
		// The refresh relies on the reply list having the same order as controlList and no more
		// entries than it.
		int arrLen = arrNode.Count;

		for (int i=0; i<arrLen; i++) {

			JSONNode cInfo = arrNode [i]; // 要刷新的

			C_SignInItem controlInfo = controlList [i] as C_SignInItem;

			controlInfo.Modeler.refreshInfo(cInfo);
		}

		getRedInfo ();
	}

	private void getRedInfo() {
		JSONNode node = new JSONClass ();
		
		node ["code"] = "11-4";
		node ["data"] = string.Empty;
		
		_root.NetProxyInc.send_to_socket_php (node, true);
	}
	
	private void initList(JSONArray listData) {
		int len = listData.Count;
		
		Transform tContainer = Viewer.Grid.transform;
		// Ends as the index of the first "completed" entry after entry 0, or 0 if there is none,
		// because a completed entry 0 leaves it at 0.
		int resultIndex = 0;
		for (int i=0; i<len; i++) {
			JSONNode data = listData[i];
			if(resultIndex == 0 && data["status"].Value == "completed")
			{
				resultIndex = i;
			}

			Transform item = Instantiate (Viewer.SignInItemMC) as Transform;
			item.name = "item" + i;
			item.parent = tContainer;
			item.localPosition = Vector3.zero;
			item.localScale = Vector3.one;
			
			C_SignInItem control = new C_SignInItem();
			control.Build (item.gameObject, this.transform);
			control.Modeler.setInfo (data, 2);
			
			controlList.Add (control);
		}
		
		// Grid and scroll view are laid out and reset first, so the scroll offset below starts
		// from the top.
		Viewer.Grid.Reposition ();
		Viewer.ScrollView.ResetPosition ();

		if(resultIndex > 1)
		{
			// A first completed entry at index 5 gives 4 cell heights of scroll, capped at 16
			// rows. Index 1 or 0 gives no scroll at all.
			resultIndex = Mathf.Min(resultIndex - 1, 16);
			Vector3 target = Viewer.ScrollView.transform.localPosition;
			target.y += (Viewer.Grid.cellHeight * resultIndex);
			SpringPanel.Begin (Viewer.ScrollView.gameObject, target, 13f);
		}
	}
}
