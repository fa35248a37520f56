/*
 * Drives the ranking screen. setView loads either a windowed view with a close button or the full
 * view with one tab per ranking type plus the player's strength, copper and gold. setRankingType,
 * directly or through a tab click, sends a 40-N request, and the matching Php_40_N handler
 * rebuilds the row list and the player's own rank text from the reply. init subscribes to all
 * eight replies and Destroy removes them. Rows are C_RankingItem controls kept in controlList,
 * destroyed and recreated on each reply, and each is given the current type so it fills its labels
 * in that ranking's layout.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class M_RankingWindow : ModelBase
{
	public V_RankingWindow Viewer = null;
	
	public C_RankingWindow Controler = null;

	public delegate void OnCloseClick();
	/// <summary>
	/// Optional callback that on_close_click runs before this window's control is deleted.
	/// </summary>
	public OnCloseClick OnClose = null;
	
	/// <summary>
	/// Set only by setView(true); the copy, tower and contest handlers then also fill OwnLabel and
	/// OwnTip, and the guild handler blanks them.
	/// </summary>
	private bool isWindow = false;
	
	// 当前要请求的类型
	private int type;
	
	// 每次生成的control，保存起来，
	// 刷新列表时销毁
	private List<C_RankingItem> controlList;
	
	/// <summary>
	/// Must run before any reply arrives, because setList works on controlList.
	/// </summary>
	public void init(){
		controlList = new List<C_RankingItem>();
		
		EventCenter.instance().asyn_add(this,"Php_40_1");
		EventCenter.instance().asyn_add(this,"Php_40_2");
		EventCenter.instance().asyn_add(this,"Php_40_3");
		EventCenter.instance().asyn_add(this,"Php_40_4");
		EventCenter.instance().asyn_add(this,"Php_40_5");
		EventCenter.instance().asyn_add(this,"Php_40_6");
		EventCenter.instance().asyn_add(this,"Php_40_7");
		EventCenter.instance().asyn_add(this,"Php_40_8");
    }

    public void Destroy()
    {
        EventCenter.instance().remove(this, "Php_40_1");
        EventCenter.instance().remove(this, "Php_40_2");
        EventCenter.instance().remove(this, "Php_40_3");
        EventCenter.instance().remove(this, "Php_40_4");
        EventCenter.instance().remove(this, "Php_40_5");
        EventCenter.instance().remove(this, "Php_40_6");
        EventCenter.instance().remove(this, "Php_40_7");
        EventCenter.instance().remove(this, "Php_40_8");
    }
	//设置
	public void setView(bool isWindow){
		if(isWindow){
			this.isWindow = true;
			// ShowView must come first, since it assigns the Viewer the following lines use.
			Controler.ShowView("V_RankingWindow");
			
			Viewer.CloseBtn.onClick.Add(new EventDelegate(this,"on_close_click",new EventData(this)));
			
			this.isWindow = true;
		}else{
			Controler.ShowView("V_Ranking");

			int btnLength = Viewer.TabBtns.Length;
			for(int i=0;i<btnLength;i++){
				// Each tab passes its array index as event data, which on_tab_click turns into
				// ranking type index + 1.
				Viewer.TabBtns[i].onClick.Add(new EventDelegate(this,"on_tab_click",new EventData(this,null,i)));
			}
			Viewer.FightPower.text =  _root.UserInfo["strength"].Value;
			Viewer.Copper.text = _root.UserInfo["copper"].Value;
			Viewer.Gold.text = _root.UserInfo["gold"].Value;
		}
		
	}
	
	public void on_close_click(EventData e){

		if(OnClose != null){
			OnClose();
		}
		
		_root.MVCManagerInc.del_control("C_RankingWindow");
	}
	
	public void on_tab_click(EventData e){
		int index = (int)e.Data;
		int mType = index + 1;
		// Clicking the tab already shown does nothing. The highlight x is -195 + 120 × (type − 1);
		// type 3 gives x = 45, so tabs sit 120 units apart.
		if(mType != type){
			setRankingType(mType);
			Viewer.LightBg.transform.localPosition = new Vector3(-195+120*(mType-1),326,0);
		}
	}
	
	public void setRankingType(int mType){
		// type is set before the request so the reply's rows get the matching layout; a value
		// outside 1–8 still changes type but sends nothing.
		type = mType;
		
		switch(type){
			case 1:// "战力排行";
				getData("40-1");
			break;
			case 2:// "等级排行";
				getData("40-2");
			break;
			case 3:// "军团排行";
				getData("40-3");
			break;
			case 4:// "副本挑战排行";
				getData("40-4");
			break;
			case 5:// "千层塔排行";
				getData("40-5");
			break;
			case 6:// "竞技排行";
				getData("40-6");
			break;	
			case 7:// "灵兽排行";
				getData("40-7");
			break;
			case 8:// "校场排行";
				getData("40-8");
			break;
		}
	}
	//--------------------------排行榜接口调用---------------------------------
	private void getData(string code){
		JSONNode _mc = new JSONClass();
		_mc["code"] = code;
		_mc["data"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php(_mc,true);
	}
	//--------------------------------战力排行返回------------------------
	public void Php_40_1(EventData e){
		JSONNode mcData = (e.Data as JSONNode)["content"];
		setList(mcData["strengthlist"] as JSONArray,Viewer.FightRankingItem);
		string rank = mcData["ranking"];
		Viewer.Ranking.text = string.Format(_root.getLanguageByCode(11044),rank);
		// A ranking such as "12" is formatted into the 11044 template, while "0" is replaced by
		// the text of code 10625.
		if(rank == "0"){
			Viewer.Ranking.text = string.Format(_root.getLanguageByCode(11044),_root.getLanguageByCode(10625));
		}
	}
	//--------------------------------等级排行返回------------------------
	public void Php_40_2(EventData e){
		JSONNode mcData = (e.Data as JSONNode)["content"];
		setList(mcData["levellist"] as JSONArray,Viewer.LevelRankingItem);
		string rank = mcData["ranking"];
		Viewer.Ranking.text = string.Format(_root.getLanguageByCode(11044),rank);
		if(rank == "0"){
			Viewer.Ranking.text = string.Format(_root.getLanguageByCode(11044),_root.getLanguageByCode(10625));
		}
	}
	//--------------------------------军团排行返回------------------------
	public void Php_40_3(EventData e){
		JSONNode mcData = (e.Data as JSONNode)["content"];
		JSONArray datalist = mcData["teamlist"] as JSONArray;
		setList(datalist,Viewer.GuildRankItem);
		string rank = mcData["ranking"];
		Viewer.Ranking.text = string.Format(_root.getLanguageByCode(11044),rank);
		if(rank == "0"){
			Viewer.Ranking.text = string.Format(_root.getLanguageByCode(11044),_root.getLanguageByCode(10625));
		}
		// In window mode the guild reply blanks the own-result labels, so text left by an earlier
		// ranking does not remain.
		if(isWindow){
			Viewer.OwnLabel.text = string.Empty;
			Viewer.OwnTip.text = string.Empty;
		}
	}
	//--------------------------------副本挑战排行返回------------------------
	public void Php_40_4(EventData e){
		JSONNode mcData = (e.Data as JSONNode)["content"];
		setList(mcData["copylist"] as JSONArray,Viewer.CopyRankItem);
		string rank = mcData["ranking"];
		Viewer.Ranking.text = string.Format(_root.getLanguageByCode(11044),rank);
		if(rank == "0"){
			Viewer.Ranking.text = string.Format(_root.getLanguageByCode(11044),_root.getLanguageByCode(10625));
		}
		if(isWindow){
			Viewer.OwnLabel.text = _root.getLanguageByCode(10627);
			// Own result is the player's star count from the reply.
			Viewer.OwnTip.text = mcData["stars"].Value;
		}
	}
	//--------------------------------爬塔排行返回------------------------
	public void Php_40_5(EventData e){
		JSONNode mcData = (e.Data as JSONNode)["content"];
		setList(mcData["towerlist"] as JSONArray,Viewer.TowerRankItem);
		string rank = mcData["ranking"];
		Viewer.Ranking.text = string.Format(_root.getLanguageByCode(11044),rank);
		if(rank == "0"){
			Viewer.Ranking.text = string.Format(_root.getLanguageByCode(11044),_root.getLanguageByCode(10625));
		}
		if(isWindow){
			Viewer.OwnLabel.text = _root.getLanguageByCode(10626);
			Viewer.OwnTip.text = mcData["maxtower"].Value;
		}
	}
	//--------------------------------竞技排行返回------------------------
	public void Php_40_6(EventData e){
		JSONNode mcData = (e.Data as JSONNode)["content"];
		setList(mcData["arenalist"] as JSONArray,Viewer.ArenaRankingItem);
		string rank = mcData["ranking"];
		Viewer.Ranking.text = string.Format(_root.getLanguageByCode(11044),rank);
		if(rank == "0"){
			Viewer.Ranking.text = string.Format(_root.getLanguageByCode(11044),_root.getLanguageByCode(10625));
		}
	}
	//--------------------------------伙伴排行返回------------------------
	public void Php_40_7(EventData e){
		JSONNode mcData = (e.Data as JSONNode)["content"];
		setList(mcData["petlist"] as JSONArray,Viewer.PetRankingItem);
		string rank = mcData["ranking"];
		Viewer.Ranking.text = string.Format(_root.getLanguageByCode(11044),rank);
		if(rank == "0"){
			Viewer.Ranking.text = string.Format(_root.getLanguageByCode(11044),_root.getLanguageByCode(10625));
		}
	}
	//--------------------------------校场排行返回------------------------
	public void Php_40_8(EventData e){
		JSONNode mcData = (e.Data as JSONNode)["content"];
		setList(mcData["assaultlist"] as JSONArray,Viewer.ContestRankItem);
		string rank = mcData["ranking"];
		Viewer.Ranking.text = string.Format(_root.getLanguageByCode(11044),rank);
		if(rank == "0"){
			Viewer.Ranking.text = string.Format(_root.getLanguageByCode(11044),_root.getLanguageByCode(10625));
		}
		
		if(isWindow){
			Viewer.OwnLabel.text = _root.getLanguageByCode(10349);
			Viewer.OwnTip.text = mcData["score"].Value;
		}
	}
	
	// 清空列表
	private void clearList(){
		
		// Destroys every row control, then detaches the grid's remaining children so the following
		// Reposition sees only new rows; the list is emptied last.
		for(int i=0, max = controlList.Count; i < max; ++i){
			C_RankingItem control = controlList[i];
			control.Destroy();
		}
		
		Viewer.Grid.transform.DetachChildren();
		
		controlList.Clear();
	}
	// 根据数据，显示行列表
	private void setList(JSONArray datalist,Transform item){
		
		clearList();
		
		// An empty array leaves the grid empty after clearList.
		int dataLen = datalist.Count;
		
		Transform focusParent = Viewer.Grid.transform;
		for(int i=0; i<dataLen; ++i){

				// Each row is a copy of this ranking's template, parented to the grid at zero
				// position and unit scale; the grid places it afterwards.
				Transform tItem = UnityEngine.Object.Instantiate(item) as Transform;
				tItem.parent = focusParent;
				tItem.localPosition = Vector3.zero;
				tItem.localScale = Vector3.one;
				
				C_RankingItem control = new C_RankingItem();
				control.Build(tItem.gameObject,this.transform);
				
				// Passes the current type and the zero-based position, which types 4–8 show as
				// rank i + 1.
				control.Modeler.setInfo(datalist[i],type,i);
				controlList.Add(control);
		}
		
		// Grid layout first, then the scroll view is reset so it starts at the beginning of the
		// rebuilt list.
		Viewer.Grid.Reposition();
		Viewer.ScrollView.ResetPosition();
	}
}
