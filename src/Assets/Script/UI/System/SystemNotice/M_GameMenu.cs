/*
 * Drives the game menu. init attaches a click handler to each of six buttons, subscribes
 * redTipsInfo to the event center, then runs it once to show the current red dots. Each handler
 * opens a screen through the MVC manager by its config key, some only after a module, review-mode
 * or open-system check, and most then send checkNextNode. Destroy removes the redTipsInfo
 * subscription that init adds.
 */
using UnityEngine; 
using SimpleJSON; 
using System; 
 
public class M_GameMenu : ModelBase { 
	 
	public V_GameMenu Viewer; 
	public C_GameMenu Controler; 
	
 	public void init (){ 
 
		Viewer.HomeBtn.onClick.Add (new EventDelegate(this, "on_HomeBtn_click", new EventData(this))); 
		Viewer.BattleArrayBtn.onClick.Add (new EventDelegate(this, "on_BattleArrayBtn_click", new EventData(this))); 
		Viewer.DuplicateBtn.onClick.Add (new EventDelegate(this, "on_DuplicateBtn_click", new EventData(this))); 
		Viewer.ActivityBtn.onClick.Add (new EventDelegate(this, "on_ActivityBtn_click", new EventData(this))); 
 		Viewer.ShopBtn.onClick.Add (new EventDelegate(this, "on_ShopBtn_click", new EventData(this))); 
		Viewer.BagBtn.onClick.Add (new EventDelegate(this, "on_BagBtn_click", new EventData(this))); 
 
		EventCenter.instance ().asyn_add (this, "redTipsInfo"); 
		// Runs once directly so the red dots match the current data before any event arrives.
		redTipsInfo (null); 
 	} 
 
	public void Destroy () {
		EventCenter.instance ().remove (this, "redTipsInfo");
	}

	//红点提示
	public void redTipsInfo(EventData e){
		JSONNode info = _root.RedModeulesInfo;
		bool isShowRedTip;
		if(info["props"] != null){
			isShowRedTip = info["props"].AsInt > 0;
			Viewer.BagRed.SetActive(isShowRedTip);
		}
		
		if(info["store"] != null){
			isShowRedTip = info["store"].AsInt > 0;
			Viewer.ShopRed.SetActive(isShowRedTip);
		}
		
		if(info["activity"] != null){
			isShowRedTip = info["activity"].AsInt>0;
			Viewer.ActivityRed.SetActive(isShowRedTip);
		}
	}
	
	public void on_HomeBtn_click (EventData _ED){ 
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["Home"]);
	} 
 
	public void on_BattleArrayBtn_click (EventData _ED){ 
		if(SceneConfig.instance().checkSystemOpen(SystemType.Squads, true)){
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["Squad"]);
			// The screen opens and checkNextNode is sent only when the squad system check passes.
			EventCenter.instance().asyn_send(this,"checkNextNode");
		}
	} 
 
	public void on_DuplicateBtn_click (EventData _ED){ 
		M_Duplicate duplicateModel = _root.MVCManagerInc.get_model("C_Duplicate") as M_Duplicate;
		// If the duplicate model exists but its view object is not named V_Duplicate, that view is
		// destroyed and the model is reset to tab 1 before the screen is reopened.
		if(duplicateModel != null && duplicateModel.Controler.ViewerGameObj.name != "V_Duplicate"){
			UnityEngine.Object.Destroy(duplicateModel.Controler.ViewerGameObj);
			duplicateModel.setInitSelectTab(1);
			duplicateModel.initTabList(1);
		}
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["Duplicate"], false);
		EventCenter.instance().asyn_send(this,"checkNextNode");
	} 
 
	public void on_ActivityBtn_click (EventData _ED){
		bool isReview = SceneConfig.instance()._root.Config["IsReview"].AsBool;
		
		// In review mode the activity screen stays closed and tip 1017 is shown instead.
		if(isReview){
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(1017));
			return;
		}
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["Activity"]);
		EventCenter.instance().asyn_send(this,"checkNextNode");
		Viewer.ActivityRed.SetActive(false);//红点提示 去除
	} 
 
	public void on_ShopBtn_click (EventData _ED){ 
		// With the store module off, review mode shows tip 1017 and any other mode shows tip
		// 10071; the open-system check runs only after this.
		if(!_root.Modules["store"].AsBool) {
			//商店开放判断
			bool isReview = SceneConfig.instance()._root.Config["IsReview"].AsBool;
			if(isReview){
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(1017));
			} else {
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
			}
			
			return;
		}
			
		if(SceneConfig.instance().checkSystemOpen(SystemType.Shop, true)){
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["Shop"]);
			EventCenter.instance().asyn_send(this,"checkNextNode");
			Viewer.ShopRed.SetActive(false);//红点提示 去除
		}
	} 
 
	public void on_BagBtn_click (EventData _ED){ 
		//背包是否开放
		
		if(!_root.Modules["bag"].AsBool) {
			//背包开放判断
			bool isReview = SceneConfig.instance()._root.Config["IsReview"].AsBool;
			if(isReview){
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(1017));
			} else {
				SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
			}
			
			return;
		}
		
		//背包
		BagParam.bagType = 10;
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["Bag"]);
		Viewer.BagRed.SetActive(false);//红点提示 去除
		// Zeroing props stops a later redTipsInfo call from showing BagRed again until new data
		// raises the count.
		_root.RedModeulesInfo["props"].AsInt = 0;
	} 
} 
