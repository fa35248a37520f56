/*
 * Drives one row of a fashion (costume) list: it fills the row's view from a FashionData and sends
 * socket requests to dress or undress the player's role hero. A load-button click either sends
 * 18-10 directly, or in discharge mode first sends 18-11 with the worn item. When the 18-11 reply
 * arrives, the caches are refreshed and 18-10 follows, so undressing always happens before
 * dressing.
 */
using UnityEngine;
using SimpleJSON;

public class M_FashionListItem : ModelBase {
    public C_FashionListItem Controler;
    public V_FashionListItem Viewer;
    
    private FashionData m_FashionData;
    
    //保存穿戴了的时装信息,仅供脱下使用
	private FashionData HasEquipFashion;
	
	//true表示脱下，false表示穿上，默认穿上
	private bool isDischarge;
	
	//用以区分脱下和穿上状态:点击按钮状态是脱下时mark=1.
	private int mark;
	
    /// <summary>
    /// Wires both buttons and subscribes to the 18-11 reply; Destroy must remove that subscription.
    /// </summary>
    public void init () {
        Viewer.StrengthBtn.onClick.Add( new EventDelegate (this, "on_strengthEquipBtn_click", new EventData(this, null)));
        Viewer.LoadEquipBtn.onClick.Add( new EventDelegate (this, "on_loadEquipBtn_click", new EventData(this, null)));
        EventCenter.instance().asyn_add(this, "Php_18_11");
    }
    
    public void Destroy () {
        EventCenter.instance().remove(this, "Php_18_11");
    }
    
    
    //发送协议(脱下指定英雄身上的英雄ID和其身上的时装ID)
    private void send_to_Php_18_11(string user_hero_id,string user_item_id){
		JSONNode android = new JSONClass();
		android["code"] = "18-11";
		android["data"]["user_hero_id"] = user_hero_id;
		android["data"]["user_item_id"] = user_item_id;
		_root.NetProxyInc.send_to_socket_php(android, true);
	}
	
    
    //接受指令18-11回调
    public void Php_18_11(EventData e) {
    	// mark is set only by this row's load click in discharge mode. It stops the row from
    	// acting on 18-11 replies it did not request, and is cleared before any work is done.
    	if (mark == 1) {	//仅仅是在点击脱下按钮时有效
    		mark = 0;
    		JSONNode msg = (e.Data as JSONNode) ["content"];
    		JSONNode dressAfter = msg["herolist"][0];
    		m_FashionData.setIsEquinping(false);
    		_root.heroService.RoleHeroInfo.setDressdata(dressAfter);	//刷新缓存数据
    		_root.heroService.updateHeroList(msg);
    		_root.BagDataInc.analyseArrayDatas(msg["itemlist"].AsArray, false);
    		// The hero dress data, hero list and bag are refreshed from the reply first, so the
    		// 18-10 request is built after the old fashion is off.
    		send_to_Php_18_10();
    	}
    }
    
    //设置时装数据
    public void setItemInfo(FashionData fashionData) {
    	m_FashionData = fashionData;
    	// A worn fashion switches the row to discharge mode and swaps the load button for the
    	// equipped marker.
    	if (fashionData.IsEquiping()) {
    		isDischarge = true;
    		Viewer.HasEquip.gameObject.SetActive(true);
    		Viewer.LoadEquipBtn.gameObject.SetActive(false);
    	}
    	Viewer.FashionIcon.spriteName = fashionData.getSmallIcon();
    	Viewer.FashionLevel.text = fashionData.getStrengthLevel().ToString();
    	Viewer.FashionName.text = fashionData.getFashionName();
    	Viewer.FashionStart.text = fashionData.getStar().ToString();
    	Viewer.FashionQuality.text = fashionData.getStrengthLimit().ToString();
    	Viewer.FashionAttr.text = fashionData.getBoundAttr();
    }
    
    //发送穿戴时装协议18-10
    private void send_to_Php_18_10() {
    	//更改时装信息
    	Hero hero = _root.heroService.RoleHeroInfo;
    	// Hands this row's data to the FashionDress panel, found by object name, before the dress
    	// request goes out.
    	GameObject.Find("FashionDress").GetComponent<M_FashionDress>().setFashionListBackData(m_FashionData);
    	string user_hero_id = hero.getBackId();
    	string new_user_item_id = m_FashionData.getNew_item_id();
    	string old_user_item_id = m_FashionData.getOld_item_id();
		JSONNode android = new JSONClass();
		android ["code"] = "18-10";
		android["data"]["user_hero_id"] = user_hero_id;
		android["data"]["new_user_item_id"] = new_user_item_id;
		android["data"]["old_user_item_id"] = old_user_item_id;
		_root.NetProxyInc.send_to_socket_php (android, true);
	}
	
	//设置状态是否是脱下
	public void setIsDisCharge(bool IsYes, FashionData tempdata) {
		isDischarge = IsYes;
		HasEquipFashion = tempdata;
	}
	
	//脱下时装
	public void disChargeDress() {
		string hero_id = _root.heroService.RoleHeroInfo.getBackId();
		// setIsDisCharge must have supplied the worn fashion before this call.
		string item_id = HasEquipFashion.getNew_item_id();
		send_to_Php_18_11 (hero_id, item_id);
	}
    
    #region////////////////on_XXX_click
    public void on_strengthEquipBtn_click() {
    }
    
    public void on_loadEquipBtn_click() {
    	// In discharge mode, mark = 1 routes the later 18-11 reply into the dress request.
    	if (isDischarge) {
    		mark = 1;
    		disChargeDress();
    		return;
    	}
    	send_to_Php_18_10();
    }
    #endregion
}
