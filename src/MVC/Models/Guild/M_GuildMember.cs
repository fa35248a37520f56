/*
 * Drives the guild member screen, which has two tabs: the member list and the list of applicants
 * waiting for audit. init registers handlers for six server replies, wires the buttons and selects
 * tab 1. Each tab switch sends a request (36-10 for members, 36-14 for applicants), and the reply
 * rebuilds the matching grid. Both rebuilds reuse pooled row objects by index, create rows only
 * when a reply holds more entries than the pool, and hide the rest. Audit actions (36-7 for one
 * user, 36-8 to reject all) answer with a fresh applicant list, while 36-6 and 36-40 also write
 * the shared guild info in _root; Destroy removes the same six handlers.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class M_GuildMember : ModelBase {
	public V_GuildMember Viewer;
	public C_GuildMember Controler;
	
	/// <summary>
	/// Pool of member rows; it only grows, and rows past the current reply's count are hidden, not
	/// destroyed.
	/// </summary>
	List<C_GuildMemberItem> itemList;
	/// <summary>
	/// Pool of applicant rows, handled the same way as itemList.
	/// </summary>
	List<GuildAuditItem> auditItemList;
	/// <summary>
	/// Shown tab, 1 for members and any other value for audit; it starts at 0, so the first
	/// setTab(1) in init is never skipped.
	/// </summary>
	private int tab;
	
	// junwu pop
	private GuildJunwu junwupop;
	
	
	public M_GuildMember() {
	
	}
	
	public void init(){
		itemList=new List<C_GuildMemberItem>();
		auditItemList=new List<GuildAuditItem>();
		// Handlers are registered by method name, so each string must match a method below and
		// must also appear in Destroy.
		EventCenter.instance().asyn_add(this,"Php_36_10");
		EventCenter.instance().asyn_add(this,"Php_36_14");
		EventCenter.instance().asyn_add(this,"Php_36_8");
		EventCenter.instance().asyn_add(this,"Php_36_7");
		EventCenter.instance().asyn_add(this,"Php_36_40");
		EventCenter.instance().asyn_add(this,"Php_36_6");
		
		// Buttons are bound by method name string, so renaming a handler breaks its binding
		// without a compile error.
		Viewer.ReturnBtn.onClick.Add(new EventDelegate(this,"on_return_click",new EventData(this,null)));
		Viewer.MembersBtn.onClick.Add(new EventDelegate(this,"on_members_click",new EventData(this,null)));
		Viewer.AuditBtn.onClick.Add(new EventDelegate(this,"on_audit_click",new EventData(this,null)));
		Viewer.OnekeyRejectBtn.onClick.Add(new EventDelegate(this,"on_onekeyRefect_click",new EventData(this,null)));
		
		(_root.MVCManagerInc.get_model("C_GuildMain") as M_GuildMain).refrashGuildStatus(3);
		
		// Because tab starts at 0, this always runs the tab-1 branch and sends the first member
		// request.
		setTab(1);
		
		// A positive counter lights the audit red point; setting it to -1 stops later inits from
		// lighting it again until something makes it positive.
		if(M_GuildMain.memberRedPoint > 0 ) {
			M_GuildMain.memberRedPoint=-1;
			
			Viewer.AuditRedPoint.SetActive(true);
		}
	}

	void on_return_click (){
		// The main guild screen is added before this controller is removed.
		_root.MVCManagerInc.add_control("C_GuildMain",null);
		_root.MVCManagerInc.del_control(Controler.name);
	}
	
	void on_members_click(){
		setTab(1);
	}
	void on_audit_click(){
		// Opening the audit tab clears the red point that init may have shown.
		Viewer.AuditRedPoint.SetActive(false);
		setTab(2);
	}
	/// <summary>
	/// Rejects every pending applicant in one request; Php_36_8 redraws the audit list from the
	/// reply.
	/// </summary>
	void on_onekeyRefect_click(){
		JSONNode node=new JSONClass();
		
		node["code"]="36-8";
		node["data"]=new JSONClass();
		
		node["data"]["type"]="reject";
		
		_root.NetProxyInc.send_to_socket_php(node,true);
	}
	
	void sendCodeAudit(){
		JSONNode node=new JSONClass();
		
		node["code"]="36-14";
		node["data"]=new JSONClass();
		
		_root.NetProxyInc.send_to_socket_php(node,true);
	}
	
	void sendCode (){
		JSONNode node=new JSONClass();
		
		node["code"]="36-10";
		node["data"]=new JSONClass();
		
		_root.NetProxyInc.send_to_socket_php(node,true);
	}
	
	/// <summary>
	/// A non-zero reply code is ignored, and the rows stay as they were.
	/// </summary>
	void Php_36_10(EventData _v){
		int _code = (_v.Data as JSONNode)["code"].AsInt;
		if (_code ==0){
			JSONNode _content=(_v.Data as JSONNode)["content"];
			initData(_content);
		}
	}
	
	/// <summary>
	/// The reply code is not checked here; content goes straight to initAutidData.
	/// </summary>
	void Php_36_14(EventData _v){
		initAutidData((_v.Data as JSONNode)["content"]);
	}
	
	void Php_36_8(EventData _v){
		int _code = (_v.Data as JSONNode)["code"].AsInt;
		if (_code ==0){
			JSONNode _content=(_v.Data as JSONNode)["content"];
			initAutidData((_v.Data as JSONNode)["content"]);
		}
	}
	
	void Php_36_7(EventData _v){
		int _code = (_v.Data as JSONNode)["code"].AsInt;
		if (_code ==0){
			JSONNode _content=(_v.Data as JSONNode)["content"];
			initAutidData((_v.Data as JSONNode)["content"]);
		}
	}
	
	/// <summary>
	/// On success the cached guild is cleared and team_id becomes "0", so no guild data is left in
	/// _root before the Home screen opens.
	/// </summary>
	void Php_36_40(EventData _v){
		int _code = (_v.Data as JSONNode)["code"].AsInt;
		if (_code ==0){
			_root.GuildInfo=null;
			_root.UserInfo["team_id"]="0";
			SceneConfig.instance().show_systemTips (_root.getLanguageByCode(10247));

			_root.MVCManagerInc.add_control_json (_root.MVCConfig["Home"]);
		}
	}
	
	/// <summary>
	/// teamrinfo and teammemberinfo are copied into _root.GuildInfo before the redraw, so other
	/// screens that read GuildInfo see the new values.
	/// </summary>
	void Php_36_6(EventData _v){
		int _code = (_v.Data as JSONNode)["code"].AsInt;
		if (_code ==0){
			JSONNode _content=(_v.Data as JSONNode)["content"];
			_root.GuildInfo["teamrinfo"]=_content["teamrinfo"];
			_root.GuildInfo["teammemberinfo"]=_content["teammemberinfo"];
			
			_root.RefreshPurse(_content["purse"]);
			
			initData(_content);
		}
	}
	
	/// <summary>
	/// Called from member rows; the popup is placed under this view at the origin with unit scale.
	/// </summary>
	public void onJunwuClick(int userid ,int userrank ,string username){
		Transform junwupopT=Instantiate(Viewer.JunwuPop) as Transform;
		junwupopT.parent=Viewer.transform;
		junwupopT.localScale=Vector3.one;
		junwupopT.localPosition=Vector3.zero;
		
		junwupop=junwupopT.GetComponent<GuildJunwu>();
		junwupop.initData(userid,userrank,username,_root);
	}

	/// <summary>
	/// type comes from the caller unchanged; Php_36_7 redraws the applicant list from the reply.
	/// </summary>
	public void OnAuditClick(string type,int userid ){
		//请求
		JSONNode node=new JSONClass();
		
		node["code"]="36-7";
		node["data"]=new JSONClass();
		node["data"]["user_id"]=userid.ToString();
		node["data"]["type"]=type;
		
		_root.NetProxyInc.send_to_socket_php(node,true);
	}
	
	/// <summary>
	/// A missing or empty teamapplylist shows tip 10248, and outC becomes 0, so the hide loop hides
	/// every pooled row. Example: with a pool of 5 and a reply of 3, rows 0-2 are reused and rows
	/// 3-4 are hidden; with a reply of 7, rows 0-4 are reused and rows 5-6 are created.
	/// </summary>
	void initAutidData(JSONNode data){

		JSONArray outData=data["teamapplylist"] as JSONArray;
		
		if(null ==outData || outData.Count==0){
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10248));
		}
		
		int outC=null ==outData ? 0 : outData.Count;
		int localC=auditItemList.Count;
		GuildAuditItem  item;
		
		Transform itemObj;
		Transform parent =Viewer.AuditGrid.transform;;
		
		for(int i=0;i<outC;i++){
			if(i<localC){
				item=auditItemList[i];
				item .gameObject.SetActive(true);
			}else{
				itemObj=Instantiate(Viewer.AuditItemObj) as Transform;
				itemObj.parent=parent;
				itemObj.localScale=new Vector3(1,1,1);
				itemObj.gameObject.name=i.ToString();
				
				item=itemObj.GetComponent<GuildAuditItem>();
				auditItemList.Add(item);
			}
			// Reused and new rows both get their data here, so a reused row shows whatever entry
			// now sits at its index.
			item .initData(outData[i],_root);
		}
		
		for(int i=outC ; i<localC;i++){
			item=auditItemList[i];
			item.gameObject.SetActive(false);
		}
		// Asks the grid to lay out its children again after the visibility changes.
		Viewer.AuditGrid.repositionNow=true;
	}
	
	/// <summary>
	/// A missing list returns early and leaves the current rows visible, while an empty list hides
	/// them all through the second loop.
	/// </summary>
	void initData(JSONNode data){
		JSONArray outData = data["teammemberlist"] as JSONArray;
		if (outData == null || outData.Count<0 ) {
			return;
		}
		int outC=outData.Count;
		int localC=itemList.Count;
		C_GuildMemberItem item;
		
		for(int i=0;i<outC;i++){
			if(i<localC){
				item=itemList[i];
				item.Viewer.gameObject.SetActive(true);
			}else{
				Transform itemObj=Instantiate(Viewer.ItemObj) as Transform;
				itemObj.parent=Viewer.Grid.transform;;
				itemObj.localScale=new Vector3(1,1,1);
				itemObj.gameObject.name=i.ToString();
				
				item=new C_GuildMemberItem();
				// Member rows are controller objects built on the new object, not components taken
				// from the prefab.
				item.Build(itemObj.gameObject,this.transform); 
				itemList.Add(item);
			}
			item.Modeler.setInfo(outData[i]);
		}
		for(int i=outC ; i<localC;i++){
			item=itemList[i];
			item.Viewer.gameObject.SetActive(false);
		}
		Viewer.Grid.repositionNow=true;
	}
	
	/// <summary>
	/// Choosing the tab that is already active returns at once, so no request is sent again.
	/// </summary>
	public void setTab(int _tab){
		if (tab==_tab) {
			return;
		}
		
		tab=_tab;
		// The selected tab's sprite and its normal button sprite get bt_006, and the other tab
		// gets bt_007.
		if (_tab ==1) { //成员选项卡
			Viewer.TabBtn[0].bgSprite.spriteName="bt_006";
			Viewer.TabBtn[0].button.normalSprite="bt_006";
			
			Viewer.TabBtn[1].bgSprite.spriteName="bt_007";
			Viewer.TabBtn[1].button.normalSprite="bt_007";
			
			Viewer.AuditPanel.SetActive(false);
			Viewer.MemberPanel.SetActive(true);
			
			sendCode();
		}else{
			Viewer.TabBtn[1].bgSprite.spriteName="bt_006";
			Viewer.TabBtn[1].button.normalSprite="bt_006";
			
			Viewer.TabBtn[0].bgSprite.spriteName="bt_007";
			Viewer.TabBtn[0].button.normalSprite="bt_007";
			
			Viewer.AuditPanel.SetActive(true);
			Viewer.MemberPanel.SetActive(false);
			
			sendCodeAudit();
		}
		
		// Runs on every real tab change: rank 0 in the user's own member info hides the audit
		// button, and nothing here shows it again.
		if(_root.GuildInfo["teammemberinfo"]["rank"].AsInt ==0 ){ 
			Viewer.AuditBtn.gameObject.SetActive(false);
		}
		
	}
	
	/// <summary>
	/// Must mirror init's registrations; it also destroys any open popup.
	/// </summary>
	public void Destroy(){
		EventCenter.instance().remove(this,"Php_36_10");
		EventCenter.instance().remove(this,"Php_36_14");
		EventCenter.instance().remove(this,"Php_36_8");
		EventCenter.instance().remove(this,"Php_36_7");
		EventCenter.instance().remove(this,"Php_36_40");
		EventCenter.instance().remove(this,"Php_36_6");
		
		if(null !=junwupop){
			Destroy (junwupop.gameObject);
			junwupop=null;
		}
	}

}
