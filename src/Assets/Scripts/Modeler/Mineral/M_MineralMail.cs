/*
 * Shows a paged mail list, keeping only entries whose action starts with minearea, and handles
 * reward claims. init wires three buttons, subscribes to server replies Php_21_1, Php_21_7 and
 * Php_21_8, and asks for page one. Each 21-1 reply goes through setMailList, which clones one row
 * per matching mail below the rows already shown. The flags request_way and Isreward decide
 * whether a reply replaces or extends the list and whether it advances curpage, so they must be
 * set before get_mail_list is called.
 */
using UnityEngine;
using SimpleJSON;
using System.Collections.Generic;

public class M_MineralMail : ModelBase
{
	public V_MineralMail Viewer;
	public C_MineralMail Controler;
	private JSONArray mailList;
	/// <summary>
	/// Highest page requested so far, starting at 1; the more button asks for curpage plus one.
	/// </summary>
	public int curpage = 1;
	/// <summary>
	/// When false, a reply replaces the shown rows; when true, it is appended after the mailNum
	/// rows already placed.
	/// </summary>
	private bool request_way = false;
	/// <summary>
	/// When true, each reply increments curpage, which lets Php_21_7 recount pages while it reloads
	/// them.
	/// </summary>
	private bool Isreward = false;
	public List<C_MailItem> controlList;
	/// <summary>
	/// Rows already placed; each new row's y offset is 225 - 190 * (mailNum + rows added so far).
	/// </summary>
	public int mailNum = 0;

	public M_MineralMail ()
	{
	}

	public void init(){
		controlList = new List<C_MailItem>();
		// Handlers are given as strings, so renaming these methods breaks the wiring.
		Viewer.closeBtn.onClick.Add( new EventDelegate( this , "on_closeBtn_click" , new EventData( this ) ) ) ;
		Viewer.moreBtn.onClick.Add( new EventDelegate( this , "on_moreBtn_click" , new EventData( this ) ) ) ;
		Viewer.recieveBtn.onClick.Add( new EventDelegate( this , "on_recieveBtn_click" , new EventData( this ) ) ) ;
		
		EventCenter.instance().asyn_add( this, "Php_21_1" );		
		EventCenter.instance().asyn_add( this, "Php_21_7" );	
		EventCenter.instance().asyn_add( this, "Php_21_8" );		
		JSONNode obj = new JSONClass();
		// Both flags are still false here, so the reply replaces the list.
		get_mail_list("all",curpage,10);

	}
	
	public new void Php_21_1(EventData e){
		mailList = (e.Data as JSONNode)["content"]["maillist"] as JSONArray;

		setMailList(mailList);
	}

	/// <summary>
	/// Reply carrying rewards and purse: refreshes the purse, opens a reward window inside this
	/// view, then rebuilds the list by requesting again every page seen so far.
	/// </summary>
	public void Php_21_7(EventData e){
		JSONNode reward = (e.Data as JSONNode)["content"]["rewards"];

		RewardData data = new RewardData();

		data.init(_root,reward);

		JSONNode purseData = (e.Data as JSONNode)["content"]["purse"];
		_root.RefreshPurse(purseData);

		Transform rewardWin = (GameObject.Instantiate(Viewer.SignInRewardMC) as Transform);  
		rewardWin.parent = Viewer.transform;
		rewardWin.localPosition = new Vector3(0,0,0);   
		rewardWin.localScale = Vector3.one;
		
		C_RewardWindow control = new C_RewardWindow();   
		_root.MVCManagerInc.add_control("C_RewardWindow", control);
		control.Build( rewardWin.gameObject , base.transform  );


		control.Modeler.setInfo(data);
		clearList();
		mailNum = 0;
		// Example: with curpage 3, pages 1 to 3 are requested; curpage restarts at 0 and Isreward
		// raises it once per reply, back to 3, while request_way makes each reply append.
		int pagenum = curpage;
		curpage = 0;
		Isreward = true;
		request_way = true;

		for(int i = 1; i <= pagenum; i++){
			get_mail_list("all",i,10);
		}
		
	}

	/// <summary>
	/// Shows tip 10324 only when content has rewards, refreshes the purse, then reloads page 1 with
	/// both flags cleared so the list is replaced.
	/// </summary>
	public void Php_21_8(EventData e){
		Isreward = false;
		JSONNode reward = (e.Data as JSONNode)["content"]["rewards"];
		if(reward != null){
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10324));
		}
		
		RewardData data = new RewardData();
		
		data.init(_root,reward);
		
		JSONNode purseData = (e.Data as JSONNode)["content"]["purse"];
		_root.RefreshPurse(purseData);
		curpage = 1;
		request_way = false;
		get_mail_list("all",curpage,10);
	}

	/// <summary>
	/// Fight mails whose action's first '/' segment is minearea get a row with mode 1. Reward mails
	/// whose action is minearea or starts with that segment get mode 0. Other types get no row.
	/// </summary>
	public void setMailList(JSONArray datalist){

		if(request_way == false){
			clearList();
			mailNum = 0;
		}

		int num = datalist.Count;

		// Counted even when this page adds no row.
		if(Isreward == true){
			curpage++;
		}
		// Rows added from this reply.
		int ddown = 0;

		for(int i = 0; i < num; i++){
			JSONNode item = datalist[i];
			string type = item["type"];
			switch (type) {
				case "fight" :
					string skillName = item["action"];
					string[] strTemp = skillName.Split("/"[0]);
					
					if(strTemp.Length > 0 && strTemp[0] == "minearea"){
						Transform transform = GameObject.Instantiate(Viewer.Item) as Transform;   
						transform.parent =  Viewer.ScrollView;   
						// Example: mailNum 10 and ddown 2 give y = 225 - 190 * 12 = -2055.
						transform.localPosition = new Vector3(0,(225 - 190 * ddown - 190 * mailNum),0);   
						transform.localScale = Vector3.one;
						
						C_MailItem control = new C_MailItem();   
						control.Build( transform.gameObject , base.transform  );
						control.Modeler.setInfo(datalist[i],1);
						controlList.Add(control);
						ddown++;
					
					}
					break;
				case "reward" :
					skillName = item["action"];

					// A reward mail without an action gets no row.
					if (skillName != null) {
						if (skillName == "minearea") {

							Transform transform = (GameObject.Instantiate(Viewer.Item) as Transform); 
							transform.parent =  Viewer.ScrollView; 
							transform.localPosition = new Vector3(0, (225 - 190 * ddown - 190 * mailNum), 0); 
							transform.localScale = Vector3.one;
							
							C_MailItem control = new C_MailItem(); 
							control.Build(transform.gameObject, base.transform);
							control.Modeler.setInfo(datalist[i], 0);
							controlList.Add(control);
							ddown++;
						} else {
							strTemp = skillName.Split("/"[0]);

							if (strTemp.Length > 0 && strTemp [0] == "minearea") {
								Transform transform = (GameObject.Instantiate(Viewer.Item) as Transform); 
								transform.parent = Viewer.ScrollView; 
								transform.localPosition = new Vector3(0, (225 - 190 * ddown - 190 * mailNum), 0); 
								transform.localScale = Vector3.one;
								
								C_MailItem control = new C_MailItem(); 
								control.Build(transform.gameObject, base.transform);
								control.Modeler.setInfo(datalist[i], 0);
								controlList.Add(control);
								ddown++;
							}

						
						}
					}

					break;
			}
		}

		// An appended page with no match shows tip 10325 and leaves the more button and mailNum
		// unchanged.
		if (ddown == 0 && request_way == true) {
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10325));
			return;
		}

		// Moves the more button into the slot below the last row.
		Viewer.moreGameObject.transform.localPosition = new Vector3 (0, (225 - 190 * ddown - 190 * mailNum), 0);

		
		Viewer.view.UpdatePosition();
		mailNum = mailNum + ddown;

	}

	public void on_closeBtn_click(EventData e){

		_root.MVCManagerInc.add_control_json(_root.MVCConfig["Mineral"]);		
	}


	/// <summary>
	/// curpage is raised before the request, even if the reply adds no rows.
	/// </summary>
	public void on_moreBtn_click(EventData e){
		Isreward = false;
		request_way = true;
		get_mail_list("all",++curpage,10);		
	}
	
	/// <summary>
	/// Sends 21-8 with empty data; Php_21_8 handles the reply.
	/// </summary>
	public void on_recieveBtn_click(EventData e){
		JSONNode obj = new JSONClass();		
		obj["code"] = "21-8";
		obj["data"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php( obj , true );

	}


	/// <summary>
	/// Sends the type and the page as a string; the reply arrives in Php_21_1.
	/// </summary>
	private void get_mail_list(string type, int page, int size=10){

		JSONNode obj = new JSONClass();		
		obj["code"] = "21-1";
		obj["data"] = new JSONClass();				
		obj["data"]["type"] = type;		
		obj["data"]["page"] = page.ToString();		

		_root.NetProxyInc.send_to_socket_php( obj , true );
	}

	/// <summary>
	/// Callers reset mailNum themselves.
	/// </summary>
	public void clearList(){

		for(int i = 0; i < controlList.Count; ++i){
			C_MailItem control = controlList[i];
			control.Destroy();
		}
		controlList.Clear();
	}
}
