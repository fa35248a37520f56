/*
 * Shows the guild log list from 36-11 and lets the player open another player's squad view. Each
 * log reply rebuilds the whole list: earlier rows are destroyed and new rows are placed 170 units
 * apart. A CheckInfo event carrying a user id sends 18-20 and hides this screen. The
 * viewOtherSquadListen flag makes only the 18-20 reply that follows such a request open the squad
 * view, and closing that view adds this screen again with a new controller.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class M_GuildMove : ModelBase 
{
	public V_GuildMove Viewer;
	public C_GuildMove Controler;
	
	List<C_MoveItem> ItemList;
	public int user_id;
	
	
	/// <summary>
	/// Set by setInfo and cleared by the first 18-20 reply after it, so 18-20 replies this screen
	/// did not ask for are ignored.
	/// </summary>
	bool viewOtherSquadListen=false;
	public M_GuildMove()
	{
		
	}
	
	public void init()
	{
		ItemList=new List<C_MoveItem>();
		EventCenter.instance().asyn_add(this,"Php_36_11");
		EventCenter.instance().asyn_add(this,"CheckInfo");
		
		EventCenter.instance().asyn_add(this,"Php_18_20");
		
		Viewer.closeBtn.onClick.Add(new EventDelegate(this,"on_close_click",new EventData(this,null)));
		RequestData();
		
		 (_root.MVCManagerInc.get_model("C_GuildMain") as M_GuildMain).refrashGuildStatus(4);
	}
	
	public void  Php_36_11(EventData e)
	{
			
		// content.teamloglist is passed on without a null check; initList reads its Count.
		JSONArray data=(e.Data as JSONNode)["content"]["teamloglist"] as JSONArray;
		initList(data);
		
		int num=ItemList.Count;
	}
	
	public void  Php_18_20(EventData e)
	{
		if(!viewOtherSquadListen){
			return ;
		}
		// Cleared before the view is built, so a second reply does not open another view.
		viewOtherSquadListen=false;
		
		C_Squad C_Sq=new C_Squad();
		C_Sq.BuildViewOtherSquad();
		C_Sq.ViewOtherModeler.initData(e.Data as JSONNode);
		C_Sq.ViewOtherModeler.confirm=new M_ViewOtherSquad.OnCloseCallBack(ViewOtherSquadClose);
	}
	
	/// <summary>
	/// Close callback of the squad view; it registers a new C_GuildMove controller to bring the log
	/// screen back.
	/// </summary>
	void ViewOtherSquadClose()
	{
		C_GuildMove C_GM=new C_GuildMove();
		_root.MVCManagerInc.add_control("C_GuildMove",C_GM);
	}
	
	public void  CheckInfo(EventData e)
	{
		// The string form of e.Data must parse as an int, or int.Parse throws.
		user_id=int.Parse(e.Data.ToString());
		setInfo(user_id);
		_root.MVCManagerInc.hide_control("C_GuildMove");
	}
	
	
	public void setInfo(int id)
	{
		viewOtherSquadListen=true;
		JSONNode node=new JSONClass();
		node["code"]="18-20";
		node["data"]=new JSONClass();
		// The id goes to the server as a decimal string.
		string user_id=id+string.Empty;
		
		node["data"]["user_id"]=user_id;
		
		_root.NetProxyInc.send_to_socket_php(node,true);
	}
	
	public void on_close_click(EventData  e)
	{
	
		// This screen is removed before the main guild screen is added.
		_root.MVCManagerInc.del_control("C_GuildMove");
		_root.MVCManagerInc.add_control("C_GuildMain",null);
	}
	
	/// <summary>
	/// Every call first destroys the existing rows, so the list always matches the latest reply and
	/// no rows are reused.
	/// </summary>
	public void initList(JSONArray listData)
	{
		clearList();
		int num=listData.Count;
		JSONNode item;
		Transform tranItem;
		Transform panelTra=Viewer.ScrollView.transform;
		for (int i = 0; i < num; i++) 
		{
			item=listData[i];
			tranItem=Instantiate(Viewer.Item) as Transform;
			tranItem.parent=panelTra;
			// Rows stack downward, 170 units apart: i=2 gives y=-340.
			tranItem.localPosition=new Vector3(0,-170*i,0);
			tranItem.localScale=Vector3.one;
			C_MoveItem C_Mi=new C_MoveItem();
			C_Mi.Build(tranItem.gameObject,this.transform);
			C_Mi.Modeler.setInfo(item);
			ItemList.Add(C_Mi);
		}
	}
	
	public void clearList()
	{
		C_MoveItem  C_Mi;
		for (int i = 0; i <ItemList.Count; i++) 
		{
			C_Mi=ItemList[i];
			// Each row's controller is destroyed before the list is emptied.
			C_Mi.Destroy();
		}
		ItemList.Clear ();
	}
	
	public void RequestData()
	{
		JSONNode node=new JSONClass();
		node["code"]="36-11";
		node["data"]=new JSONClass();
		_root.NetProxyInc.send_to_socket_php(node,true);
	}
	
	public void Destroy()
	{
		EventCenter.instance().remove(this,"Php_36_11");
		EventCenter.instance().remove(this,"CheckInfo");
		EventCenter.instance().remove(this,"Php_18_20");
	}
	
}
