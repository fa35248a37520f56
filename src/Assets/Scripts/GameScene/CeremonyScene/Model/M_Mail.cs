/*
 * Drives a tabbed, paged mail list. init binds the tab, more, back and close buttons and registers
 * the EventCenter handlers, then requests page one of the starting tab. get_mail_list sends "21-1"
 * requests, and Php_21_1 passes the returned maillist to setMailList, which builds one C_MailItem
 * row per entry. All handlers share currentTab, curPage, temp and rewardstatus: temp decides
 * whether a response appends rows or replaces them, and rewardstatus decides whether each response
 * advances curPage. Claim and friend-answer responses rebuild every loaded page, and ShowRewardWin
 * fills the reward pop-up.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class M_Mail : ModelBase {

	public V_Mail			Viewer;
	public C_Mail			Controler;
	/// <summary>
	/// Tab index 0 to 4, which maps to the request types all, fight, friend, system and reward.
	/// </summary>
	private int				currentTab = 0;
	/// <summary>
	/// Tab to open when init runs; setCurrentTab only has an effect if it is called before init.
	/// </summary>
	private int				initTab = 0;
	private JSONArray		mailList   = null;

	private List<C_MailItem>	controlList;

	/// <summary>
	/// Highest page loaded so far; row positions are computed from it.
	/// </summary>
	private int				curPage = 1;
	/// <summary>
	/// When true, setMailList increments curPage for each response, so a batch of page requests
	/// issued with curPage at 0 lays out as pages 1, 2, 3 and so on.
	/// </summary>
	private bool			rewardstatus = false;
	private string[]		mailDate = null;
	/// <summary>
	/// When true, a response adds rows below the existing ones instead of clearing them, and an
	/// empty response shows a tip instead of hiding the more button.
	/// </summary>
	public bool				temp = false;

	public M_Mail()
	{}

	// Use this for initialization
	public void init () {

		// Eight localized labels, indexed by the whole days since a mail was sent.
		mailDate	=	new string[]{
			_root.getLanguageByCode(10275),
			_root.getLanguageByCode(10276),
			_root.getLanguageByCode(10277),
			_root.getLanguageByCode(10278),
			_root.getLanguageByCode(10279),
			_root.getLanguageByCode(10280),
			_root.getLanguageByCode(10281),
			_root.getLanguageByCode(10282)};


		controlList = new List<C_MailItem>();

		// Each tab button carries its own index i as event data, which on_TabBtn_click reads back.
		for(int i=0;i<Viewer.TabBtns.Length;i++)
		{
			Viewer.TabBtns[i].onClick.Add(new EventDelegate(this,"on_TabBtn_click",new EventData(this,null,i)));
		}

		currentTab = 0;

		Viewer.more.onClick.Add(new EventDelegate(this,"on_more_click",new EventData(this,null)));
		Viewer.closeBtn.onClick.Add(new EventDelegate(this, "on_closeBtn_click", new EventData(this, null)));		
		Viewer.BackBtn.onClick.Add(new EventDelegate(this,"on_BackBtn_click",new EventData(this,null)));

		//设置获取邮件列表回调
		EventCenter.instance().asyn_add(this,"Php_21_1");
		//设置领取邮件奖励回调
		EventCenter.instance().asyn_add(this,"Php_21_8");
		//一键领取
		EventCenter.instance().asyn_add(this,"Php_21_7");
		//设置接受是否回调
		EventCenter.instance().asyn_add(this,"Php_14_6");
		//战报处手
		EventCenter.instance().asyn_add(this,"Php_11_6");
		
		EventCenter.instance().asyn_add(this,"ShowRewardWin");

		// Runs after the handlers are registered, so the first response can reach Php_21_1.
		setTabInit(initTab);
	}
	public void Destroy()
	{
		EventCenter.instance().remove(this,"Php_21_1");
		EventCenter.instance().remove(this,"Php_21_8");
		EventCenter.instance().remove(this,"Php_21_7");
		EventCenter.instance().remove(this,"Php_14_6");
		EventCenter.instance().remove(this,"Php_11_6");
	}

	private void get_mail_list(string type,int page,int size =10)
	{
		JSONNode json = new JSONClass();
		json["code"] = "21-1";
		json["data"] = new JSONClass();
		json["data"]["type"] = type;
		json["data"]["page"] = page.ToString();
		_root.NetProxyInc.send_to_socket_php(json);
	}


	public void Php_21_1(EventData e)
	{
		JSONNode redata = (e.Data as JSONNode);
		// The payload's content.maillist array replaces mailList and is rendered at once.
		mailList = ((e.Data as JSONNode)["content"]["maillist"] as JSONArray);
		setMailList(mailList);
	}

	public void Php_11_6(EventData e){}

	/// <summary>
	/// Handles a single claim: shows a tip if rewards came back, updates the purse, then reloads
	/// page one with temp cleared so the list is rebuilt. The reload happens only on the all and
	/// reward tabs.
	/// </summary>
	public void Php_21_8(EventData e)
	{
		rewardstatus = false;

		JSONNode rewardJson = (e.Data as JSONNode)["content"]["rewards"];
		if(rewardJson != null)
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10283));

		RewardData rewardInfo = new RewardData();
		rewardInfo.init(_root,rewardJson);

		JSONNode purse = (e.Data as JSONNode)["content"]["purse"];
		_root.RefreshPurse(purse);

		curPage = 1;

		temp = false;

		if(this.currentTab == 0){
			get_mail_list("all",this.curPage,10);
		}else if(this.currentTab == 4){
			get_mail_list("reward",this.curPage,10);
		}
	}

	/// <summary>
	/// Handles a claim response: updates the purse, shows a reward window built from SignInRewardMC
	/// below the list, then reloads every page the user had loaded.
	/// </summary>
	public void Php_21_7(EventData e)
	{
		JSONNode rewardJson = (e.Data as JSONNode)["content"]["rewards"];

		RewardData rewardInfo = new RewardData();
		rewardInfo.init(_root,rewardJson);

		JSONNode purse = (e.Data as JSONNode)["content"]["purse"];
		_root.RefreshPurse(purse);
		Transform item = (Instantiate(Viewer.SignInRewardMC) as Transform);
		item.parent = this.Viewer.transform;
		item.localPosition = new Vector3(0,-480f,0);
		item.localScale = Vector3.one;

		C_RewardWindow control = new C_RewardWindow();
		_root.MVCManagerInc.add_control("C_RewardWindow",control);
		control.Build(item.gameObject,this.transform);
		control.Modeler.setInfo(rewardInfo);

		
		clearList();
		
		temp = true;
		// With curPage reset to 0 and rewardstatus on, each of the nowPage responses advances
		// curPage once. For example, nowPage 2 lays out rows for page 1 and then page 2, and each
		// response takes the next slot in the order it arrives.
		int nowPage = curPage;
		curPage = 0;
		rewardstatus = true;
		if(this.currentTab == 0){
			for(int i=1;i<=nowPage;i++){
				get_mail_list("all",i,10);
			}
		}else if(this.currentTab == 4){
			for(int i=1;i<=nowPage;i++){
				get_mail_list("reward",i,10);
			}
		}
	}

	/// <summary>
	/// Does the same reload of every loaded page as Php_21_7, on the all and friend tabs, after a
	/// friend request is answered.
	/// </summary>
	public void Php_14_6(EventData e)
	{
		clearList();
		
		temp = true;
		int nowPage = curPage;
		curPage = 0;
		rewardstatus = true;
		if(this.currentTab == 0){
			for(int i=1;i<=nowPage;i++){
				get_mail_list("all",i,10);
			}
		}else if(this.currentTab == 2){
			for(int i=1;i<=nowPage;i++){
				get_mail_list("friend",i,10);
			}
		}
	}

	private void setMailList(JSONArray datalist)
	{
		if(!temp)
			clearList();

		int dataCount = datalist.Count;
		// Appending but nothing came back, for example when more is pressed past the last page:
		// show a tip and keep the current rows and button.
		if(dataCount == 0 && temp){
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10284));
			return;
		}
		
		if(dataCount==0 && !temp){
			Viewer.moreGameObject.SetActive(false);
		}else{
			Viewer.moreGameObject.SetActive(true);
		}


		if(rewardstatus)
			this.curPage ++;

		Transform Grid = Viewer.Grid.transform;

		Transform item;
		int row = 0;

		for(int i=0;i<dataCount;i++)
		{
			JSONNode info = datalist[i];

			// Each row is 190 units tall and a page of ten spans 1900. With curPage 1, rows sit at
			// 200, 10, -180 and so on; curPage 2 starts at -1700.
			row = 200 - 190 * i - 1900 * (curPage-1);

			item = (Instantiate(Viewer.MailItem) as Transform);
			item.parent = Grid;
			item.localPosition = new Vector3(0,row,0);
			item.localScale = Vector3.one;
			
			C_MailItem control = new C_MailItem();
			control.Build(item.gameObject,this.transform);
			control.Modeler.setInfo(datalist[i],0);
			controlList.Add(control);
		}

		// The more button sits one slot below the last row. For example, ten rows on page 1 put it
		// at -1700, where page 2 begins.
		row = 200 - 190 * dataCount - 1900 * (curPage-1);
		Viewer.moreGameObject.transform.localPosition = new Vector3(0,row,0);

		this.Viewer.ScrollView.UpdatePosition();
	}

	public void setCurrentTab(int _index){
		initTab = _index;
	}

	public void on_TabBtn_click(EventData e)
	{
		rewardstatus = false;

		int tabIndex = (int)e.Data;
		temp = false;

		// Clicking the tab that is already active sends nothing.
		if (tabIndex != currentTab) {
			setTabInit(tabIndex);
		}
	}

	/// <summary>
	/// Resets to page 1, moves the highlight and requests that tab. Any index other than 0 to 3
	/// requests reward.
	/// </summary>
	private void setTabInit(int tabIndex){
		curPage = 1;
		setTab (tabIndex);
		if(this.currentTab == 0){
			get_mail_list("all",this.curPage,10);
		}else if(this.currentTab == 1){
			get_mail_list("fight",this.curPage,10);
		}else if(this.currentTab == 2){
			get_mail_list("friend",this.curPage,10);
		}else if(this.currentTab == 3){
			get_mail_list("system",this.curPage,10);
		}else
		{
			get_mail_list("reward",this.curPage,10);
		}
	}
	
	public void on_BackBtn_click(EventData e)
	{
		_root.MVCManagerInc.del_control("C_Mail");
		_root.MVCManagerInc.del_control("C_BattleProxy");
	}

	/// <summary>
	/// curPage is advanced before the request is sent, and rewardstatus is cleared so setMailList
	/// does not advance it a second time.
	/// </summary>
	public void on_more_click(EventData e)
	{
		rewardstatus = false;
		temp = true;
		if(this.currentTab == 0){
			get_mail_list("all",this.curPage+=1,10);
		}else if(this.currentTab == 1){
			get_mail_list("fight",this.curPage+=1,10);
		}else if(this.currentTab == 2){
			get_mail_list("friend",this.curPage+=1,10);
		}else if(this.currentTab == 3){
			get_mail_list("system",this.curPage+=1,10);
		}else if(this.currentTab == 4){
			get_mail_list("reward",this.curPage+=1,10);
		}
	}

	/// <summary>
	/// Swaps the sprite name and label colour between the old and new tab, so the selected look
	/// moves to selectTab. Selecting the current tab leaves both unchanged.
	/// </summary>
	private void setTab(int selectTab)
	{
		Color temp = this.Viewer.TabLabels[this.currentTab].color;
		string tempName = this.Viewer.TabSprites[this.currentTab].spriteName;

		this.Viewer.TabSprites[this.currentTab].spriteName = this.Viewer.TabSprites[selectTab].spriteName;
		this.Viewer.TabLabels[this.currentTab].color = this.Viewer.TabLabels[selectTab].color;
		
		this.currentTab = selectTab;

		this.Viewer.TabSprites[this.currentTab].spriteName = tempName;
		this.Viewer.TabLabels[this.currentTab].color = temp;
	}

	/// <summary>
	/// Destroys each row's controller and empties the list.
	/// </summary>
	public void clearList()
	{
		for(int i=0;i<controlList.Count;i++)
		{
			C_MailItem control = controlList[i];
			control.Destroy();
		}
		controlList.Clear();
	}
	public void on_closeBtn_click(EventData e){
		Viewer.RewardWindow.SetActive(false);
	}
	/// <summary>
	/// Fills the reward pop-up from the mail node in the event data: its content text and an age
	/// label.
	/// </summary>
	public void ShowRewardWin(EventData e){
		Viewer.RewardWindow.SetActive(true);
		Viewer.text.text = (string)(e.Data as JSONNode)["content"];
		float curTimer = _root.UserInfo["servertime"].AsFloat;
		float sendTimer = (e.Data as JSONNode)["sendtime"].AsFloat;

		// Adds the seconds between server time and send time to DateTime's minimum, 1 January of
		// year 1, so Day minus 1 counts whole days. For example, 90000 s gives 2 January, so Day
		// is 1. Values below 8 pick a mailDate label; larger ones show the number followed by a
		// suffix text.
		DateTime temTime = new DateTime();
		temTime = temTime.AddSeconds(Mathf.Abs(curTimer - sendTimer));
		int Day = temTime.Day - 1;

		if(Day < mailDate.Length){
			Viewer.time.text = mailDate[Day];
		}else{
			Viewer.time.text = Day + _root.getLanguageByCode(10285);
		}
	}
}
