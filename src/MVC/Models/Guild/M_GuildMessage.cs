/*
 * Runs the guild message board. init registers handlers for two replies, wires the close and post
 * buttons, and asks for the board with 36-12. Posting sends the input text as 36-22. Both replies
 * have the same content shape and go through initData, which sets the remaining-posts and
 * keep-days labels and refreshes a pooled list of message rows. Destroy removes both handlers.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class M_GuildMessage : ModelBase {
	public V_GuildMessage Viewer;
	public C_GuildMessage Controler;
	
	List<GuildMessageItem> itemList;
	
	public M_GuildMessage() {
	
	}
	
	public void init(){
		itemList=new List<GuildMessageItem>();
		
		EventCenter.instance().asyn_add(this,"Php_36_22");
		EventCenter.instance().asyn_add(this,"Php_36_12");
		
		Viewer.CloseBtn.onClick.Add(new EventDelegate(this,"on_close_click",new EventData(this,null)));
		Viewer.MessageBtn.onClick.Add(new EventDelegate(this,"on_message_click",new EventData(this,null)));
		
		sendCodeInit();
		
	}
	
	void on_close_click(){
		_root.MVCManagerInc.del_control(Controler.name);
	}
	
	void on_message_click(){
		JSONNode node=new JSONClass();
		
		node["code"]="36-22";
		node["data"]=new JSONClass();
		
		// The input text is sent as it stands and is not cleared here.
		node["data"]["content"]=Viewer.Input.value;
		
		_root.NetProxyInc.send_to_socket_php(node,true);
	}
	
	void sendCodeInit(){
		JSONNode node=new JSONClass();
		
		node["code"]="36-12";
		node["data"]=new JSONClass();
		
		_root.NetProxyInc.send_to_socket_php(node,true);
	}
	
	/// <summary>
	/// The reply to the initial board request; a non-zero code leaves the board unchanged.
	/// </summary>
	void Php_36_12(EventData _v){
		int _code = (_v.Data as JSONNode)["code"].AsInt;
		if (_code ==0){
			JSONNode _content=(_v.Data as JSONNode)["content"];
			initData(_content);
		}
	}
	
	/// <summary>
	/// The reply to a post carries the whole board, so the list is redrawn the same way as on open.
	/// </summary>
	void Php_36_22(EventData _v){
		int _code = (_v.Data as JSONNode)["code"].AsInt;
		if (_code ==0){
			JSONNode _content=(_v.Data as JSONNode)["content"];
			initData(_content);
		}
	}
	
	/// <summary>
	/// The labels are written before the list check, so they update even when teammessagelist is
	/// missing.
	/// </summary>
	void initData(JSONNode data){
		JSONNode teammessageinfo=data["teammessageinfo"];
		Viewer.LeftTimes.text=teammessageinfo["todayremains"];
		Viewer.Keepdays.text=teammessageinfo["keepdays"];
		
		JSONArray outData = data["teammessagelist"] as JSONArray;
		if (outData == null || outData.Count<0 ) {
			return;
		}
		
		int outC=outData.Count;
		int localC=itemList.Count;
		GuildMessageItem item;
		
		
		// Rows are reused by index, and new rows are created past the pool's end; for example, a
		// pool of 4 and a reply of 2 hides rows 2 and 3.
		for(int i=0;i<outC;i++){
			if(i<localC){
				item=itemList[i];
				item.gameObject.SetActive(true);
				item.initData(outData[i]);
			}else{
				Transform itemObj=Instantiate(Viewer.ItemObj) as Transform;
				itemObj.parent=Viewer.Grid.transform;;
				itemObj.localScale=new Vector3(1,1,1);
				itemObj.gameObject.name=i.ToString();
				
				item=itemObj.GetComponent<GuildMessageItem>();
				item.initData(outData[i]); 
				itemList.Add(item);
			}
		}
		for(int i=outC ; i<localC;i++){
			item=itemList[i];
			item.gameObject.SetActive(false);
		}
		Viewer.Grid.repositionNow=true;
	}
	
	public void Destroy(){
		EventCenter.instance().remove(this,"Php_36_22");
		EventCenter.instance().remove(this,"Php_36_12");
	}
}
