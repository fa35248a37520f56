/*
 * Runs the signup screen for a 32-seat arena contest. init binds the buttons, registers for socket
 * and PHP replies, then asks for the contest state with RequestPKInfo. Php_34_1 stores that state,
 * rebuilds the 32 signup slots, starts the once-per-second timerCount for the challenge cooldown
 * and stage countdown, and reloads whichever fight log tab currentReportPage selects. Slot and log
 * components are made once and reused on later refreshes through indexC and reportC. Destroy stops
 * the timer, removes the confirm popup and unregisters every event that init added.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class M_PKSignup : ModelBase
{
	//viewer
	public V_PKSignup Viewer;
	//controler
	public C_PKSignup Controler;
	//数据
	private JSONNode pkInfo;
	/// <summary>
	/// Cooldown seconds. timerCount counts it down to -1, which it treats as finished.
	/// </summary>
	private int challengeLeftTime;
	/// <summary>
	/// Seconds left in the current stage, counted down by timerCount in the same way.
	/// </summary>
	private int pkRemainTime;
	private JSONNode player32Info;
	/// <summary>
	/// True once the current user's id is found among the 32 slots; reset only when setSignupList
	/// finds it in none of them.
	/// </summary>
	private bool selfState = false;
	/// <summary>
	/// Signup slot components in slot order, reused by setSignupList on every refresh.
	/// </summary>
	private List<SignupItem> indexC;
	/// <summary>
	/// Fight log entries; set32FightList reuses them and hides any extras.
	/// </summary>
	private List<PKSignupFightItem> reportC;
	/// <summary>
	/// 0 for the all-fights tab, 1 for the own-fights tab; it picks the request, the Socket_34_2
	/// filter and the typevalue in RequestSignup.
	/// </summary>
	private int currentReportPage = 0;
	/// <summary>
	/// Scratch counters for one setSignupList pass, zeroed at its end.
	/// </summary>
	private int totalSignupNum = 0;
	private int countNo = 0;
	/// <summary>
	/// Number of log entries shown; it names new entries and triggers scrolling in addItem.
	/// </summary>
	private int itemNumAdd = 0;
	/// <summary>
	/// Clear-cooldown price as text, set only by timerCount.
	/// </summary>
	private string clearCostMoney;
	/// <summary>
	/// Slot index of the current user, or -1 when not signed up.
	/// </summary>
	private int joinIndex = -1;
	private TipPanel tipS;
	private JSONNode userLevels;
	private Transform tips;
	/// <summary>
	/// Set by setClickIndex; Php_34_1 uses it to find the "signupItem" object whose popup it
	/// closes.
	/// </summary>
	private int clickIndex;
	private int championId;
	
	
	//初始化
	public void init ()
	{	
		// Handlers are bound by their method-name string, so a renamed handler needs the string
		// changed too.
		Viewer.ReturnBtn.onClick.Add(new EventDelegate(this, "on_ReturnBtn_click", new EventData(this, null)));
		Viewer.PKExplainBtn.onClick.Add(new EventDelegate(this, "on_PKExplainBtn_click", new EventData(this, null)));
		Viewer.PKSilverPoolBtn.onClick.Add(new EventDelegate(this, "on_PKSilverPoolBtn_click", new EventData(this, null)));
		Viewer.PKRewardsBtn.onClick.Add(new EventDelegate(this, "on_PKRewardsBtn_click", new EventData(this, null)));
		Viewer.ClearChallengeTime.onClick.Add(new EventDelegate(this, "on_ClearChallengeTime_click", new EventData(this, null)));
		Viewer.TotalFightReport.onClick.Add(new EventDelegate(this, "on_TotalFightReport_click", new EventData(this, null)));
		Viewer.OwnerFightReport.onClick.Add(new EventDelegate(this, "on_OwnerFightReport_click", new EventData(this, null)));
		
		// Each name matches a handler below, and Destroy removes each one again.
		EventCenter.instance().asyn_add(this, "Socket_34_1");
		EventCenter.instance().asyn_add(this, "Socket_34_2");
		EventCenter.instance().asyn_add(this, "Php_34_1");
		EventCenter.instance().asyn_add(this, "Php_34_2");
		EventCenter.instance().asyn_add(this, "Php_34_3");
		EventCenter.instance().asyn_add(this, "Php_34_5");
		EventCenter.instance().asyn_add(this, "Php_34_5_error");
		EventCenter.instance().asyn_add(this, "Php_34_6");
		
		// Created before the first request because the reply fills them.
		indexC = new List<SignupItem>();
		reportC = new List<PKSignupFightItem>();

		//获取擂台赛信息
		RequestPKInfo();
	}
	
	/*********************
		 事件处理
	 *********************/
	//返回 点击事件
	public void on_ReturnBtn_click(EventData e)
	{
		_root.MVCManagerInc.add_control_json (_root.MVCConfig ["Activity"]);
	}
	
	
	
	//擂台赛详情 点击事件
	public void on_PKExplainBtn_click(EventData e)
	{
		C_PKDescription _C_PKDShow = new C_PKDescription ();
		_root.MVCManagerInc.add_control ("C_PKDescription",_C_PKDShow);
	}
	
	//奖池 点击事件
	public void on_PKSilverPoolBtn_click(EventData e)
	{
		C_PKSilverPool _C_PKSilverPoonShow = new C_PKSilverPool ();
		_root.MVCManagerInc.add_control ("C_PKSilverPool",_C_PKSilverPoonShow);
	}
	
	//奖励 点击事件
	public void on_PKRewardsBtn_click(EventData e)
	{
		C_PKRewards _C_PKRReportShow = new C_PKRewards ();
		_root.MVCManagerInc.add_control ("C_PKRewards",_C_PKRReportShow);
	}

  //擂台赛战报
	public void on_PKReportBtn_click(EventData e){
		C_PKReoprt c = new C_PKReoprt();
		_root.MVCManagerInc.add_control("C_PKReoprt", c);
	}
	
	//清除挑战cd 点击事件
	public void on_ClearChallengeTime_click(EventData e)
	{
		// The confirm popup only opens while a cooldown is running.
		if(challengeLeftTime > 0)
		popUpBox();
		else
		SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10410));
	}
	
	private void popUpBox()
	{
		// Kept in tips so Destroy can remove it, and in tipS so timerCount can refresh the price
		// shown.
		tips = UnityEngine.Object.Instantiate(Viewer.TipsPanelT) as Transform;
		tips.parent = SceneConfig.instance().NGUIRoot;
		tips.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		tips.localPosition = new Vector3(0, 0, 0);

		tipS = tips.GetComponent<TipPanel>();
		tipS.confirm = new TipPanel.ConfirmCallBack(on_Confirm_Click);
		tipS.init(_root.getLanguageByCode(10059),
		          _root.getLanguageByCode(10411)+clearCostMoney+_root.getLanguageByCode(10412));
	}
	
	private void on_Confirm_Click()
	{
		// The cooldown may run out while the popup is open, so it is checked again here.
		if(challengeLeftTime > 0)
		{
			// Not enough gold sends the user to the recharge guide instead of sending the request.
			if(_root.UserInfo["gold"].AsInt <
			   Int32.Parse(clearCostMoney))
			{
				_root.showGuideRecharge();
			} else {
				RequestClearTime();
			}
		} else {
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10414));
		}
	}
	
	
	//signup item 点击事件
	public void on_SignupBtns_click(EventData e)
	{
		
	}
	
	//擂台赛战斗记录 点击事件
	public void on_TotalFightReport_click(EventData e)
	{
		(Viewer.TotalFightReport.transform.GetComponent("UISprite") as UISprite).spriteName = "ban_028";
		(Viewer.OwnerFightReport.transform.GetComponent("UISprite") as UISprite).spriteName = "ban_027";
		(Viewer.TotalFightReport.transform.GetComponent("BoxCollider") as BoxCollider).enabled = false;
		(Viewer.OwnerFightReport.transform.GetComponent("BoxCollider") as BoxCollider).enabled = true;
		
		// Switching tabs resets the scroll and loads the matching log.
		currentReportPage = 0;
		Viewer.ItemScrollView.ResetPosition ();
		RequestPKDetailInfo();
	}
	
	//个人擂台赛战斗记录 点击事件
	public void on_OwnerFightReport_click(EventData e)
	{
		(Viewer.OwnerFightReport.transform.GetComponent("UISprite") as UISprite).spriteName = "ban_028";
		(Viewer.TotalFightReport.transform.GetComponent("UISprite") as UISprite).spriteName = "ban_027";
		(Viewer.OwnerFightReport.transform.GetComponent("BoxCollider") as BoxCollider).enabled = false;
		(Viewer.TotalFightReport.transform.GetComponent("BoxCollider") as BoxCollider).enabled = true;
		
		currentReportPage = 1;
		Viewer.ItemScrollView.ResetPosition ();
		RequestPKSelfInfo();
	}
	
	/*********************
		 请求封包
	 *********************/
	
	//获取擂台赛信息
	public void RequestPKInfo()
	{
		JSONNode getSend = new JSONClass ();
		getSend ["code"] = "34-1";
		getSend ["data"] = "";
		_root.NetProxyInc.send_to_socket_php(getSend,true);
	}
	
	//报名擂台赛
	public void RequestSignup(int _index,int _mark)
	{
		JSONNode getSend = new JSONClass ();
		getSend ["code"] = "34-2";
		// The id is a fixed value sent with every signup.
		getSend ["create_id"] = "6016";
		
		getSend ["data"] = new JSONClass ();
		getSend ["data"]["index"].AsInt = _index;
		getSend ["data"]["championship_id"].AsInt = championId;
		// Mark 1 sends the signup straight to the server. Mark 2 sends it through the battle
		// proxy, with typevalue -1 on the all-fights tab and -2 on the own tab.
		if(_mark == 1)
			_root.NetProxyInc.send_to_socket_php(getSend,true);
		else if(_mark == 2)
		{
			JSONNode getTypeSend = new JSONClass ();
			if(currentReportPage == 0)
				getTypeSend ["typevalue"].AsInt = -1;
			else
				getTypeSend ["typevalue"].AsInt = -2;
			_root.MVCManagerInc.send("C_BattleProxy", "setClickType",getTypeSend);
			_root.MVCManagerInc.send("C_BattleProxy", "get_data",getSend);
		}
		
	}
	
	//清除倒计时
	public void RequestClearTime()
	{
		JSONNode getSend = new JSONClass ();
		getSend ["code"] = "34-3";
		getSend ["data"] = "";
		_root.NetProxyInc.send_to_socket_php(getSend,true);
	}
	
	//擂台赛信息
	public void RequestPKDetailInfo()
	{
		JSONNode getSend = new JSONClass ();
		getSend ["code"] = "34-5";
		getSend ["data"] = "";
		_root.NetProxyInc.send_to_socket_php(getSend,true);
	}
	
	//个人擂台赛信息
	public void RequestPKSelfInfo()
	{
		JSONNode getSend = new JSONClass ();
		getSend ["code"] = "34-6";
		getSend ["data"] = "";
		_root.NetProxyInc.send_to_socket_php(getSend,true);
	}
	
	/*********************
	接收返回socket
	 *********************/
	public void Socket_34_1(EventData e)
	{
		// A server push only triggers a fresh 34-1 request.
		RequestPKInfo ();
	}

	public void Socket_34_2(EventData e)
	{
		// Only the first attacker and defender ids are compared with the user, and the own tab
		// adds an entry only if the user is one of them.
		JSONNode tempInfo = (e.Data as JSONNode)["content"];
		
		int attackUser = tempInfo["attacker"][0].AsInt;
		int defenderUser = tempInfo["defender"][0].AsInt;
		int currentUser = _root.UserInfo ["id"].AsInt;

		if(currentReportPage == 0){
			addItem(tempInfo);
		} else {
			if(attackUser == currentUser || defenderUser == currentUser){
				addItem(tempInfo);
			}
		}

	}

	//获取擂台赛信息
	public void Php_34_1(EventData e)
	{
		// The purse is refreshed from UserInfo before the new contest data is read.
		setTop ();
		
		pkInfo = (e.Data as JSONNode) ["content"]["championshipinfo"];

		championId = pkInfo ["id"].AsInt;
		userLevels = pkInfo ["final32level"];
		
		//status=prepare[准备阶段：32人以下]   stage1=final32[32进16]   stage2=final16[16进8]
		string _currentStage = (string)pkInfo ["status"];
		
		// setSignupList reads player32Info, so it must be set first.
		player32Info = pkInfo ["final32user"];
		setSignupList ();
		
		challengeLeftTime = pkInfo ["remaincooldownseconds"].AsInt;
		pkRemainTime = pkInfo ["remainseconds"].AsInt;
		
		// In final32, a running countdown starts the timer; an expired one shows the result
		// banner, and BringResult asks for the state again.
		if(_currentStage == "final32")
		{
			if(pkRemainTime > 0)
			{
				if(!IsInvoking("timerCount"))
				{
					InvokeRepeating("timerCount",0,1);
				}
			} else {
				Viewer.StartLeftTime.gameObject.SetActive(false);
				StartCoroutine(BringResult());
			}
		} else if(_currentStage == "final16")
		{
			// In final16, the popup on the last clicked slot closes and the detail view opens; a
			// joined user lands on page joinIndex/8, so slot 19 gives page 2.
			GameObject.Find("signupItem"+clickIndex).GetComponent<SignupItem>().destroyTippanel();
			_root.MVCManagerInc.add_control_json (_root.MVCConfig["PKDetail"]);
			if(selfState)
			{
				int setPageIndex = joinIndex/8;
				GameObject.Find("PKDetail").GetComponent<M_PKDetail>().setPage(setPageIndex);
			}
		}
			
		// The label is set to zero here because the timer may not be running to update it.
		if(challengeLeftTime == 0)
			Viewer.ChallengeCD.text = StringUtil.getFormatTime(0);
		
		// The IsInvoking check keeps a second repeating timer from being started.
		if(challengeLeftTime > 0 && !IsInvoking("timerCount"))
		{
			InvokeRepeating("timerCount",0,1);
		}
		
		// The current tab is reloaded, and its scroll reset, after every state refresh.
		if(currentReportPage == 0)
		{
			on_TotalFightReport_click(e);
		} else {
			on_OwnerFightReport_click(e);
		}
	}
	
	//报名完成
	public void Php_34_2(EventData e)
	{
		JSONNode content = (e.Data as JSONNode) ["content"];
		
		_root.RefreshPurse (content ["purse"]);
		RequestPKInfo ();
	}
	
	
	//清除cd
	public void Php_34_3(EventData e)
	{
		pkInfo = (e.Data as JSONNode) ["content"]["championshipinfo"];
		// Zeroing the cooldown lets the next tick show 0 once and then move it to -1.
		challengeLeftTime = 0;
		Viewer.ChallengeCD.text = StringUtil.getFormatTime(challengeLeftTime);
		
		JSONNode content = (e.Data as JSONNode) ["content"];
		
		_root.RefreshPurse (content ["purse"]);
		
		setTop ();
	}
	
	public void setTop()
	{
		JSONNode user = _root.UserInfo;
		
		Viewer.Strength.text = user ["strength"];
		Viewer.Copper.text = user ["copper"];
		Viewer.Gold.text = user ["gold"];
	}

	//擂台赛战斗记录
	public void Php_34_5(EventData e)
	{
		JSONNode fightList = (e.Data as JSONNode) ["content"]["fightlist"];
		set32FightList (fightList);
	}

	//擂台赛战斗记录(失败：没有该擂台赛)
	public void Php_34_5_error(EventData e)
	{

	}
	
	//个人擂台赛战斗记录
	public void Php_34_6(EventData e)
	{
		JSONNode fightList = (e.Data as JSONNode) ["content"]["fightlist"];
		set32FightList (fightList);
	}
	
	IEnumerator BringResult()
	{
		Viewer.StartLeftTime.gameObject.SetActive(false);
		Viewer.competeOver.gameObject.SetActive(true);
		
		// The banner stays up for 2 seconds before the state is requested again.
		yield return new WaitForSeconds(2f);
		Viewer.competeOver.gameObject.SetActive(false);
		RequestPKInfo ();
	}
	
	
	void timerCount()
	{
		// The timer only stops once both counters are below zero.
		if (challengeLeftTime < 0 && pkRemainTime < 0) {
			CancelInvoke();
			
			if(pkRemainTime < 0){
				StartCoroutine(BringResult());
			}
		}else{
			if(challengeLeftTime >= 0)
			{
				Viewer.ChallengeCD.text = StringUtil.getFormatTime(challengeLeftTime);
				// The price is the seconds rounded up to a multiple of ten: 37 s gives
				// ceil(3.7)*10 = 40, and 40 s stays 40.
				clearCostMoney = (Math.Ceiling ((float)challengeLeftTime / 10 * 1.0f)*10).ToString();
				Viewer.ClearCost.text = clearCostMoney;
				// An open popup is given the new price each second.
				if(tipS != null && challengeLeftTime != 0)
					tipS.init(_root.getLanguageByCode(10059),
					          _root.getLanguageByCode(10411)+clearCostMoney+_root.getLanguageByCode(10412));
				// The value is decremented after display, so 0 is shown once before the count
				// reaches -1.
				challengeLeftTime--;
			}
			
			if(pkRemainTime >= 0)
			{
				Viewer.StartLeftTime.text = StringUtil.getFormatTime(pkRemainTime);
				pkRemainTime--;
			}
		}
		
		// Once the cooldown is gone, an open popup switches to the no-cooldown message.
		if(challengeLeftTime < 0)
		{
			if(tipS != null)
				tipS.init(_root.getLanguageByCode(10059),
				          _root.getLanguageByCode(10410));
		}
	}
	
	public void Destroy()
	{
		// CancelInvoke stops timerCount; the popup is destroyed if one exists.
		CancelInvoke ();
		if(tips != null)
			UnityEngine.Object.Destroy(tips.gameObject);

		EventCenter.instance().remove(this,"Socket_34_1");
		EventCenter.instance().remove(this,"Socket_34_2");
		EventCenter.instance().remove(this,"Php_34_1");
		EventCenter.instance().remove(this,"Php_34_2");
		EventCenter.instance().remove(this,"Php_34_3");
		EventCenter.instance().remove(this,"Php_34_5");
		EventCenter.instance().remove(this,"Php_34_5_error");
		EventCenter.instance().remove(this,"Php_34_6");
	}
	
	private void addItem(JSONNode _Info)
	{
		// From the seventh entry on, the scroll view shifts by -22 on y for each new entry.
		if(itemNumAdd >= 6)
		{
			Viewer.ItemScrollView.MoveRelative(new Vector3(0,-22,0));
		}
		
		PKSignupFightItem sfitem;
		
		Transform gridParent = Viewer.ReportListGrid.transform;
		Transform itemTemp= GameObject.Instantiate(Viewer.ReportItem) as Transform;
		// Named from itemNumAdd, so numbering continues from set32FightList.
		itemTemp.name = "item"+itemNumAdd;
		itemTemp.parent = gridParent;
		itemTemp.localPosition = Vector3.zero;
		itemTemp.localScale = Vector3.one;
		
		sfitem = itemTemp.GetComponent("PKSignupFightItem") as PKSignupFightItem;
		reportC.Add(sfitem);
		
		sfitem.init (_Info);
		Viewer.ReportListGrid.Reposition();
		Viewer.ItemScrollView.UpdatePosition();
		Viewer.ItemScrollView.ResetPosition();
		
		itemNumAdd ++;
	}
	
	public void set32FightList(JSONNode _list)
	{
		Transform gridParent = Viewer.ReportListGrid.transform;
		Transform itemTemp;
		
		// Existing entries are reused first. With 5 shown, a list of 3 re-inits 3 and hides 2, and
		// a list of 8 reuses 5 and creates 3.
		int currentItemNum = reportC.Count;
		JSONNode _Info;
		int i = 0;
		PKSignupFightItem sfitem;
		
		for(i = 0;i < _list.Count;i ++)
		{
			if(i < currentItemNum)
			{
				_Info = _list[i];
				sfitem = reportC[i] as PKSignupFightItem;
				(sfitem as MonoBehaviour).gameObject.SetActive(true);
				sfitem.init(_Info);
			} else {
				_Info = _list[i];
				itemTemp = GameObject.Instantiate(Viewer.ReportItem) as Transform;
				itemTemp.name = "item"+i;
				itemTemp.parent = gridParent;
				itemTemp.localPosition = Vector3.zero;
				itemTemp.localScale = Vector3.one;
				
				sfitem = itemTemp.GetComponent("PKSignupFightItem") as PKSignupFightItem;
				reportC.Add(sfitem);
				
				sfitem.init (_Info);
			}
		}
		
		// Equals the list length, so later addItem calls continue from there.
		itemNumAdd = i;
		
		for(int j = _list.Count;j < currentItemNum;j ++)
		{
			sfitem = reportC[j] as PKSignupFightItem;
			(sfitem as MonoBehaviour).gameObject.SetActive(false);			
		}
		
		Viewer.ReportListGrid.Reposition();
		Viewer.ItemScrollView.ResetPosition();
	}
	
	public void setSignupList()
	{
		Transform gridParent = Viewer.SignupGrid.transform;
		int userID;
		Transform itemTemp_1;
		
		int currentItemNum = indexC.Count;
		
		SignupItem spitem;
		
		// There are always 32 slots, indexed straight into player32Info; an id of 0 is not counted
		// as signed up.
		for(int i = 0;i < 32;i ++)
		{
			if(i < currentItemNum)
			{
				userID = player32Info[i].AsInt;
				
				// When the slot holds the current user, the index is recorded and the
				// clear-cooldown button is disabled and tinted blue.
				if(userID == _root.UserInfo ["id"].AsInt)
				{
                    selfState = true;
					joinIndex = i;
					(Viewer.ClearChallengeTime.gameObject.GetComponent<UIButton>() as Behaviour).enabled = false;
					Viewer.ClearChallengeTime.gameObject.GetComponent<UIButton>().isEnabled = false;
					(Viewer.ClearChallengeTime.gameObject.GetComponent<BoxCollider>() as Collider).enabled = false;
					(Viewer.ClearChallengeTime.gameObject.GetComponent<UISprite>() as UIWidget).color = Color.blue;
						
					
				}else{
					// Counts slots that are not the user; 32 means the user is not signed up.
					countNo++;
				}
				
				if(userID != 0)
				{
					totalSignupNum ++;
				}
				spitem = indexC[i] as SignupItem;
				spitem.init(userID,i,_root.UserInfo["level"].AsInt,_root.UserInfo["copper"].AsInt);
			} else {
				// A new slot is made only when indexC has fewer than i+1 entries, then handled as
				// above.
				itemTemp_1 = GameObject.Instantiate(Viewer.SignupItem) as Transform;
				itemTemp_1.name = "signupItem"+i;
				itemTemp_1.parent = gridParent;
				itemTemp_1.localPosition = Vector3.zero;
				itemTemp_1.localScale = Vector3.one;
				userID = player32Info[i].AsInt;
				
				if(userID == _root.UserInfo ["id"].AsInt)
				{
                    selfState = true;
					joinIndex = i;
					(Viewer.ClearChallengeTime.gameObject.GetComponent<UIButton>() as Behaviour).enabled = false;
					Viewer.ClearChallengeTime.gameObject.GetComponent<UIButton>().isEnabled = false;
					(Viewer.ClearChallengeTime.gameObject.GetComponent<BoxCollider>() as Collider).enabled = false;
					(Viewer.ClearChallengeTime.gameObject.GetComponent<UISprite>() as UIWidget).color = Color.blue;
				}else{
					countNo++;
				}
				
				if(userID != 0)
				{
					totalSignupNum ++;
				}
				
				spitem = itemTemp_1.GetComponent("SignupItem") as SignupItem;
				indexC.Add(spitem);
				spitem.init(userID,i,_root.UserInfo["level"].AsInt,_root.UserInfo["copper"].AsInt);
			}
		}
		
		// Without this reset, selfState and joinIndex would keep an earlier positive result.
		if(countNo == 32)
		{
			selfState = false;
            joinIndex = -1;
		}
		
		if(selfState)
			Viewer.MyState.text = _root.getLanguageByCode(10415);
		else
			Viewer.MyState.text = _root.getLanguageByCode(10416);
		// Shown as a count out of 32, for example "12/32".
		Viewer.SignupNum.text = totalSignupNum.ToString()+"/32";
		
		Viewer.SignupGrid.Reposition ();
		// The counters are zeroed so the next call counts from scratch.
		totalSignupNum = 0;
		countNo = 0;
	}
	
	public bool getSelfState(){
		return selfState;
	}
	
	public int getCoolDownTime()
	{
		return challengeLeftTime;
	}
	
	public void setClickIndex(int _clickIndex)
	{
		clickIndex = _clickIndex;
	}
	
	public int getCurrentReportPage()
	{
		return currentReportPage;
	}
	
	/// <summary>
	/// Does the same as the own-fights tab click, but without needing an event.
	/// </summary>
	public void setReportPageView()
	{
		(Viewer.OwnerFightReport.transform.GetComponent("UISprite") as UISprite).spriteName = "ban_028";
		(Viewer.TotalFightReport.transform.GetComponent("UISprite") as UISprite).spriteName = "ban_027";
		(Viewer.OwnerFightReport.transform.GetComponent("BoxCollider") as BoxCollider).enabled = false;
		(Viewer.TotalFightReport.transform.GetComponent("BoxCollider") as BoxCollider).enabled = true;
		
		currentReportPage = 1;
		Viewer.ItemScrollView.ResetPosition ();
		RequestPKSelfInfo();
	}
	
	/// <summary>
	/// Sends the click type and then the request to the battle proxy, in the same order as
	/// RequestSignup with mark 2.
	/// </summary>
	public void useRoot(JSONNode _type,JSONNode _param)
	{
		_root.MVCManagerInc.send("C_BattleProxy", "setClickType",_type);
		_root.MVCManagerInc.send("C_BattleProxy", "get_data",_param);
	}
}
