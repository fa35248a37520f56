/*
 * Drives a tournament bracket screen. init wires the buttons, subscribes to the 34-1 reply and the
 * 34-4 socket event, and sends the 34-1 request. Php_34_1 stores the championship data and splits
 * the 32 entrants into four groups of eight. It then sets the status banner and countdown and
 * redraws the selected group through setPage. The redraw runs player32Init, then player16Init,
 * player8Init and player4Init, going only as deep as pkStatus allows. A countdown below zero, or a
 * stage with no time left, runs bringReslut, which re-requests the data. Clicking a match marker
 * builds a 34-7 request from the bracket arrays and sends it to C_BattleProxy.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
public class M_PKDetail :ModelBase
{
	public V_PKDetail Viewer;
	public C_PKDetail Controler;
	
	/// <summary>
	/// Each group array holds eight entrants copied in Php_34_1 from final32userlist positions 0-7
	/// (A), 8-15 (B), 16-23 (C) and 24-31 (D).
	/// </summary>
	private JSONArray classA;
	private JSONArray classB;
	private JSONArray classC;
	private JSONArray classD;
	/// <summary>
	/// Championshipinfo node from the latest 34-1 reply; it stays null until that reply arrives,
	/// and on_SeeFightDetails_click and the player16Init chain read it directly.
	/// </summary>
	private JSONNode pkInfo;
	
	/// <summary>
	/// Group index 0-3, used as an offset into the bracket arrays: 8 entries per group in
	/// final32user, 4 in final16user, 2 in final08user and 1 in final04user.
	/// </summary>
	private int curClassIndex;
	
	/// <summary>
	/// Chooses the screen the return button opens: 1 opens Activity, 0 opens PKOver, and any other
	/// value does nothing; changed through setMark.
	/// </summary>
	private int mark = 1;
	
	private int attackerId;
	private int defenderId;
	private string fightType;
	private int championId;
	/// <summary>
	/// 0 means the attacker won, 1 means the defender won.
	/// </summary>
	private int winner;
	private string pkStatus;
	/// <summary>
	/// 冠军时间，此时间-当前时间之差位：截止时间
	/// </summary>
	private int remainsTime;
	
	
	public M_PKDetail ()
	{
		
	}
	

	/// <summary>
	/// The group arrays must exist before the 34-1 request is sent, because Php_34_1 writes into
	/// them.
	/// </summary>
	public void init ()
	{
		Viewer.ReturnBtn.onClick.Add (new EventDelegate (this, "on_ReturnBtn_click", new EventData(this, null)));
		Viewer.PKExplainBtn.onClick.Add(new EventDelegate(this,"on_PKExplainBtn_click", new EventData(this, null)));
		Viewer.PKSilverPoolBtn.onClick.Add(new EventDelegate(this,"on_PKSilverPoolBtn_click", new EventData(this, null)));
		Viewer.PKRewardsBtn.onClick.Add(new EventDelegate(this,"on_PKRewardsBtn_click", new EventData(this, null)));
		Viewer.PKReportBtn.onClick.Add(new EventDelegate(this,"on_PKReportBtn_click", new EventData(this, null)));
		// The tab index travels as a string in the EventData name and is parsed back in
		// on_TeamsBtn_click.
		for(int i=0;i<4;i++){
			Viewer.TeamsBtn[i].onClick.Add(new EventDelegate(this,"on_TeamsBtn_click",new EventData(this, i.ToString())));
		}
		// Markers 0-3 are the four first-round pairs, 4-5 the two next-round pairs, and 6 the
		// group's last match, matching the branches of on_SeeFightDetails_click.
		for(int i=0;i<7;i++){
			Viewer.SeeFightDetails[i].onClick.Add(new EventDelegate(this,"on_SeeFightDetails_click",new EventData(this, i.ToString())));
		}
		classA = new JSONArray();
		classB = new JSONArray();
		classC = new JSONArray();
		classD = new JSONArray();
		
		// Destroy removes these same two subscriptions.
		EventCenter.instance().asyn_add(this, "Php_34_1");
		EventCenter.instance().asyn_add(this, "Socket_34_4");
		
		RequestPKInfo();
		
	}
	
	/// <summary>
	/// 返回按钮事件
	/// </summary>
	/// <param name="e">E.</param>
	public void on_ReturnBtn_click (EventData e)
	{
		if(mark == 1)
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["Activity"]);
		else if(mark == 0)
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["PKOver"]);
	}
	/// <summary>
	/// 打开比赛规则界面。
	/// </summary>
	/// <param name="e">E.</param>
	public void on_PKExplainBtn_click(EventData e){
		C_PKDescription pkdescription = new C_PKDescription();
		_root.MVCManagerInc.add_control ("C_PKDescription", pkdescription);
	}
	/// <summary>
	/// 打开查看金币
	/// </summary>
	/// <param name="e">E.</param>
	public void on_PKSilverPoolBtn_click(EventData e){
		C_PKSilverPool _silverpool = new C_PKSilverPool();
		_root.MVCManagerInc.add_control ("C_PKSilverPool", _silverpool);
	}
	/// <summary>
	/// 打开总冠军奖励查看窗口
	/// </summary>
	/// <param name="e">E.</param>
	public void on_PKRewardsBtn_click(EventData e){
		C_PKRewards pkrewards = new C_PKRewards();
		_root.MVCManagerInc.add_control("C_PKRewards",pkrewards);
	}
	/// <summary>
	/// 打开战报窗口。
	/// </summary>
	/// <param name="e">E.</param>
	public void on_PKReportBtn_click(EventData e){
		C_PKReoprt pkreport = new C_PKReoprt();
		_root.MVCManagerInc.add_control("C_PKReoprt",pkreport);
		// The report window is looked up by object name right after add_control, so the open call
		// must create it first; it is then given the current group and type 3.
		GameObject.Find("PKReoprt").GetComponent<M_PKReoprt>().setPage(curClassIndex);
		GameObject.Find("PKReoprt").GetComponent<M_PKReoprt>().setTypeValue(3);
	}
	
	/// <summary>
	/// 选择组别事件
	/// </summary>
	/// <param name="e">E.</param>
	public void on_TeamsBtn_click (EventData e)
	{
		setPage(int.Parse(e.Name));
	}
	/// <summary>
	/// 设置当前赛制页面
	/// </summary>
	/// <param name="_page">Page.</param>
	public void setPage(int _page){
		// Only pages 0-3 redraw a group; the switch has no other cases.
		setTeamSeleted(_page.ToString());
		switch(_page)
		{
		case 0:
			curClassIndex = 0;
			player32Init(classA);
			break;
		case 1:
			curClassIndex = 1;
			player32Init(classB);
			break;
		case 2:
			curClassIndex = 2;
			player32Init(classC);
			break;
		case 3:
			curClassIndex = 3;
			player32Init(classD);
			break;
		}
	}
	
	/// <summary>
	/// 查询战报事件
	/// </summary>
	/// <param name="e">E.</param>
	public void on_SeeFightDetails_click (EventData e)
	{
		JSONNode f32users = pkInfo["final32user"];
		JSONNode f16users = pkInfo["final16user"];
		JSONNode f08users = pkInfo ["final08user"];
		JSONNode f04users = pkInfo ["final04user"];
		
		// Example with curClassIndex 1: marker 2 pits final32user[12] against [13] and checks
		// final16user[6]; marker 5 uses final16user[6] and [7] and checks final08user[3]; marker 6
		// uses final08user[2] and [3] and checks final04user[1].
		int _index = int.Parse(e.Name);
		if (_index >=0 && _index <= 3) {
			attackerId = f32users[curClassIndex*8+ _index*2].AsInt;
			defenderId = f32users[curClassIndex*8+ _index*2 + 1].AsInt;
			fightType = "final16";
			if(attackerId == f16users[curClassIndex*4+_index].AsInt)
				winner = 0;
			else
				winner = 1;
		} else if (_index == 4 || _index == 5) {
			attackerId = f16users[curClassIndex*4 + (_index-4)*2].AsInt;
			defenderId = f16users[curClassIndex*4 + (_index-4)*2 + 1].AsInt;
			fightType = "final08";
			if(attackerId == f08users[curClassIndex*2+_index - 4].AsInt)
				winner = 0;
			else
				winner = 1;
		} else if (_index == 6) {
			attackerId = f08users[curClassIndex*2 + _index - 6].AsInt;
			defenderId = f08users[curClassIndex*2 + _index - 5].AsInt;
			fightType = "final04";
			if(attackerId == f04users[curClassIndex].AsInt)
				winner = 0;
			else
				winner = 1;
		}
		
		// The attacker and defender profiles come from final32userlist through getPlayerInfoById,
		// and winner follows the same 0/1 rule as the field.
		JSONNode jsonNode = new JSONClass();
		jsonNode ["code"] = "34-7";
		jsonNode ["reporter_id"] = "0";
		jsonNode ["attackerinfo"] = getPlayerInfoById(attackerId)["userinfo"];
		jsonNode ["defenderinfo"] = getPlayerInfoById(defenderId)["userinfo"];
		jsonNode ["winner"].AsInt = winner;
		jsonNode ["currentpage"].AsInt = curClassIndex;
		jsonNode ["data"] = new JSONClass();
		jsonNode ["data"] ["championship_id"].AsInt = championId;
		jsonNode ["data"] ["race"] = fightType;
		jsonNode ["data"] ["attacker_user_id"].AsInt = attackerId;
		jsonNode ["data"] ["defender_user_id"].AsInt = defenderId;
		
		// The click type is sent before get_data so that C_BattleProxy receives typevalue 1 first.
		JSONNode type = new JSONClass();
		type["typevalue"].AsInt = 1;
		_root.MVCManagerInc.send ("C_BattleProxy", "setClickType", type);

		_root.MVCManagerInc.send ("C_BattleProxy", "get_data",jsonNode);
	}
	
	/// <summary>
	/// The reply is delivered to Php_34_1, which is subscribed in init.
	/// </summary>
	public void RequestPKInfo(){
		JSONNode JsonData=new JSONClass();
		JsonData["code"]="34-1";
		JsonData["data"]=string.Empty;
		_root.NetProxyInc.send_to_socket_php (JsonData, true);
	}
	
	/// <summary>
	/// 赛前准备完成回调
	/// </summary>
	/// <param name="e">E.</param>
	public void Socket_34_4(EventData e){
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["PKPrepare"]);
	}
	
	/// <summary>
	/// 请求跨服战信息回调
	/// </summary>
	/// <param name="e">E.</param>
	public void Php_34_1(EventData e){
		setTop ();
		// Stopping any running countdown first means the IsInvoking checks below are false, so a
		// stage with time left always restarts timerCount with the new remainsTime.
		CancelInvoke ();
		pkInfo = (e.Data as JSONNode)["content"]["championshipinfo"];
		JSONNode userArr = pkInfo ["final32userlist"];
		
		championId = pkInfo ["id"].AsInt;
		// Index i goes to group i/8 at slot i%8; for example, entrant 19 becomes classC[3].
		for(int i = 0;i<32;i++){
			if(i >= 0 && i<8){
				classA [i] = userArr[i];
			}else if(i >= 8 && i <16){
				classB [i-8] = userArr[i];
			}else if(i >=16 && i<24){
				classC[i-16] = userArr[i];
			}else if(i >=24 && i<32){
				classD[i-24] = userArr[i];
			}
		}
		/*isSituation 
		1	入场准备期－32强	null
		2	32强战斗中		final32
		3	16强选拔－32强战斗结束 final16
		4	16强战斗中		final16
		5	8强选拔－16强战斗结束 final08
		6	8强战斗中		final08
		7	4强选拔－8强战斗结束 final04
		8	4强战斗中		final04
		9	总冠军选拔期		final02
		10	总冠军战斗中		final02
		11	总战斗结束		end
		*/

		remainsTime = pkInfo ["remainseconds"].AsInt;
		pkStatus = pkInfo ["status"];
		int round = pkInfo ["round"].AsInt;
		// The status string picks the banner. Stages with time left show the countdown; stages at
		// zero or below fetch results at once.
		switch(pkStatus)
		{
		case "final16":
			Viewer.CompeteNow.text = string.Format(_root.getLanguageByCode(10624),16);
			if(remainsTime > 0){
				if (!IsInvoking ("timerCount")) {
					InvokeRepeating ("timerCount", 0, 1);
					Viewer.CompeteContinue.active = true;
				}
			}
			else
				StartCoroutine (bringReslut ());
			break;
		case "final08":
			Viewer.CompeteNow.text = string.Format(_root.getLanguageByCode(10624),8);
			if(remainsTime > 0){
				if (!IsInvoking ("timerCount")) {
					InvokeRepeating ("timerCount", 0, 1);
					Viewer.CompeteContinue.active = true;
				}
			}
			else{
				StartCoroutine (bringReslut ());
			}
			break;
		case "final04":
			Viewer.CompeteNow.text = string.Format(_root.getLanguageByCode(10624),4);
			if(remainsTime > 0){
				if (!IsInvoking ("timerCount")) {
					InvokeRepeating ("timerCount", 0, 1);
					Viewer.CompeteContinue.active = true;
				}
			}
			else
				StartCoroutine (bringReslut ());
			break;
		// final02 shows the closing text and also opens the PKOver screen.
		case "final02":
			Viewer.CompeteNow.active = false;
			Viewer.CompeteContinue.active = false;
			(Viewer.CompeteOver.transform.GetComponent("UILabel") as UILabel).text = _root.getLanguageByCode(10386);
			Viewer.CompeteOver.active = true;
			_root.MVCManagerInc.add_control_json(_root.MVCConfig["PKOver"]);
			break;
		// end and final01 share the finished banner without switching screens.
		case "end":
		case "final01":
			Viewer.CompeteNow.active = false;
			Viewer.CompeteContinue.active = false;
			(Viewer.CompeteOver.transform.GetComponent("UILabel") as UILabel).text = _root.getLanguageByCode(10387);
			Viewer.CompeteOver.active = true;
			break;
		}
		// The group chosen before the reply (default 0, or one given by setCurrentPage) is redrawn
		// with the new data.
		setPage (curClassIndex);
	}
	
	#region 全服战报信息
	/// <summary>
	/// 全服战报回调
	/// </summary>
	/// <param name="e">E.</param>
	public void Php_34_5(EventData e){
		
	}
	#endregion
	
	
	/// <summary>
	/// Sets the top.设置顶部信息
	/// </summary>
	public void setTop(){
		JSONNode UserInfo = _root.UserInfo;
		Viewer.Strength.text=UserInfo["strength"];
		Viewer.Copper.text=UserInfo["copper"];
		Viewer.Gold.text=UserInfo ["gold"];
	}
	
	
	/// <summary>
	/// Hides the countdown and shows a results message for two seconds. It then requests the
	/// championship data (34-1), the all-server reports (34-5) and the player's own reports (34-6).
	/// </summary>
	IEnumerator bringReslut(){
		Viewer.CompeteContinue.active = false;
		(Viewer.CompeteOver.transform.GetComponent("UILabel") as UILabel).text = _root.getLanguageByCode(10388);
		Viewer.CompeteOver.active = true;
		yield return new WaitForSeconds(2);
		Viewer.CompeteOver.active = false;
		RequestPKInfo ();
		allReportRequest ();
		ownReportRequest ();
	}
	
	#region 请求战报信息
	/// <summary>
	/// 请求全服战报
	/// </summary>
	public void allReportRequest(){
		JSONNode JsonData = new JSONClass ();
		JsonData ["code"] = "34-5";
		JsonData ["data"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php (JsonData, true);
	}
	/// <summary>
	/// 请求自己战报
	/// </summary>
	public void ownReportRequest(){
		JSONNode JsonData = new JSONClass ();
		JsonData ["code"] = "34-6";
		JsonData ["data"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php (JsonData, true);
	}
	#endregion
	
	
	/// <summary>
	/// Runs once a second. It shows the value first and decrements it afterwards, so with
	/// remainsTime 2 the screen shows 2, 1, 0, and the fourth call sees -1, stops the timer and
	/// fetches results.
	/// </summary>
	private void timerCount(){
		if(remainsTime < 0){
			CancelInvoke();
			StartCoroutine (bringReslut ());
		}else if(remainsTime >= 0){
			Viewer.LeftTime.text = StringUtil.getFormatTime(remainsTime);
			remainsTime--;
		}
	}
	
	/// <summary>
	/// 设置当前组的选中状态
	/// </summary>
	/// <param name="_index">Index.</param>
	public void setTeamSeleted(string _index){

		// Every tab is reset to the unselected sprite before the chosen one is highlighted, so
		// exactly one tab looks selected.
		for(int i=0;i<4;i++){
			(Viewer.TeamsBtn[i].gameObject.GetComponent ("UISprite") as UISprite).spriteName="ban_027";
		}

		(Viewer.TeamsBtn[int.Parse(_index)].gameObject.GetComponent ("UISprite") as UISprite).spriteName="ban_028";
	}
	
	/// <summary>
	/// 初始化32强玩家
	/// </summary>
	/// <param name="_class">Class.</param>
	public void player32Init(JSONArray _class){
		// Slots 0-7 show the group's entrants. A dress_id above 0 picks an icon through
		// HeroIconUtil; otherwise the hero table's headpic is used.
		for(int i=0;i<8;i++){
			Viewer.PlayersName[i].text = _class[i]["userinfo"]["nickname"];
			if(_class[i]["userinfo"]["dress_id"].AsInt > 0)
				Viewer.PlayersHead[i].spriteName = HeroIconUtil.getHeadPicByOther(_class[i]["userinfo"]["dress_id"].AsInt,_class[i]["userinfo"]["gender"].AsInt,_root);
			else
				Viewer.PlayersHead[i].spriteName = LoadHeadPicByHeroID(_class[i]["userinfo"]["hero_id"].AsInt);
		}
		// Each later stage also redraws the earlier rounds, so the chain goes deeper as the
		// tournament advances.
		if(pkStatus == "final08"||pkStatus == "final04"||pkStatus == "final02"||pkStatus == "final01" || pkStatus == "end")
			player16Init ();
	}
	
	/// <summary>
	/// 初始化16强玩家
	/// </summary>
	public void player16Init(){
		JSONNode f32Users = pkInfo["final32user"];
		JSONNode f16Users = pkInfo["final16user"];
		int curPage = curClassIndex;

		for(int i=0;i<4;i++){
			// For pair i, the first entrant of final32user[curPage*8+2i] is compared with
			// final16user[curPage*4+i]; for example, page 0 and i=1 compares [2] with [1]. The
			// winner gets white, the loser the blue tint, and the win/lose markers follow.
			if(f32Users[curPage*8+2*i].AsInt == f16Users[curPage*4+i].AsInt){
				Viewer.PlayersHead[2*i + 1].color = new Color(0,0,1,1);
				Viewer.PlayersHead[2*i].color = Color.white;
				Viewer.PlayersLose[2*i].active = false;
				Viewer.PlayersWin[2*i + 1].active = false;
				Viewer.PlayersWin[2*i].active = true;
				Viewer.PlayersLose[2*i + 1].active = true;
			}else{
				Viewer.PlayersHead[2*i + 0].color = new Color(0,0,1,1);
				Viewer.PlayersHead[2*i + 1].color = Color.white;
				Viewer.PlayersLose[2*i+1].active = false;
				Viewer.PlayersWin[2*i+0].active = false;
				Viewer.PlayersWin[2*i+1].active = true;
				Viewer.PlayersLose[2*i+0].active = true;
			}

			(Viewer.SeeFightDetails[i].gameObject.GetComponent("UISprite") as UISprite).spriteName = "leitai_0000";
			(Viewer.SeeFightDetails[i].gameObject.GetComponent("UISprite") as UISprite).color = Color.white;
			(Viewer.SeeFightDetails[i].gameObject.GetComponent("BoxCollider") as BoxCollider).enabled = true;
			Viewer.lines[i].spriteName = "leitai_0001";
			Viewer.lines[i].color = Color.white;
		}
		if(pkStatus == "final04"||pkStatus == "final02"||pkStatus == "final01" || pkStatus =="end")
			player8Init();
	}
	
	/// <summary>
	/// 初始化8强玩家
	/// </summary>
	public void player8Init(){
		// Slots 8 and 9 show the group's two final08user entries, and markers 4-5 are enabled.
		JSONNode f08Users = pkInfo["final08user"];
		for(int i = 0;i<2;i++){
			int _value = f08Users[curClassIndex*2+i].AsInt;
			JSONNode _player = getPlayerInfoById(_value);
			if(_player["userinfo"]["dress_id"].AsInt > 0)
				Viewer.PlayersHead[8+i].spriteName = HeroIconUtil.getHeadPicByOther(_player["userinfo"]["dress_id"].AsInt,_player["userinfo"]["gender"].AsInt,_root);
			else
				Viewer.PlayersHead[8+i].spriteName = LoadHeadPicByHeroID(_player["userinfo"]["hero_id"].AsInt);
			Viewer.PlayersName[8+i].text = _player["userinfo"]["nickname"];
			Viewer.PlayersHead[8 + i].transform.active = true;

			(Viewer.SeeFightDetails[4 + i].gameObject.GetComponent("UISprite") as UISprite).spriteName = "leitai_0000";
			(Viewer.SeeFightDetails[4 + i].gameObject.GetComponent("UISprite") as UISprite).color = Color.white;
			(Viewer.SeeFightDetails[4 + i].gameObject.GetComponent("BoxCollider") as BoxCollider).enabled = true;
		}
		if(pkStatus == "final02"||pkStatus == "final01" || pkStatus =="end")
			player4Init();
	}
	

	/// <summary>
	/// 初始化4强玩家
	/// </summary>
	public void player4Init(){
		JSONNode f08Users = pkInfo["final08user"];
		JSONNode f04Users = pkInfo["final04user"];
		int curPage = curClassIndex;
		if(f08Users[curPage*2].AsInt == f04Users[curPage].AsInt){
			Viewer.PlayersHead[9].color = new Color(0,0,1,1);
			Viewer.PlayersHead[8].color = Color.white;
			Viewer.PlayersLose[8].active = false;
			Viewer.PlayersWin[9].active = false;
			Viewer.PlayersWin[8].active = true;
			Viewer.PlayersLose[9].active = true;
		}else{
			Viewer.PlayersHead[8+0].color = new Color(0,0,1,1);
			Viewer.PlayersHead[8+1].color = Color.white;
			Viewer.PlayersLose[8+1].active = false;
			Viewer.PlayersWin[8+0].active = false;
			Viewer.PlayersWin[8+1].active = true;
			Viewer.PlayersLose[8+0].active = true;
		}
		
		int _value = f04Users[curPage].AsInt;
		JSONNode _player = getPlayerInfoById(_value);
		if(_player["userinfo"]["dress_id"].AsInt > 0)
			Viewer.PlayersHead[10].spriteName = HeroIconUtil.getHeadPicByOther(_player["userinfo"]["dress_id"].AsInt,_player["userinfo"]["gender"].AsInt,_root);
		else
			Viewer.PlayersHead[10].spriteName = LoadHeadPicByHeroID(_player["userinfo"]["hero_id"].AsInt);
		Viewer.PlayersName[10].text = _player["userinfo"]["nickname"];
		Viewer.PlayersHead[10].transform.active = true;

		(Viewer.SeeFightDetails[6].gameObject.GetComponent("UISprite") as UISprite).spriteName = "leitai_0000";
		(Viewer.SeeFightDetails[6].gameObject.GetComponent("UISprite") as UISprite).color = Color.white;
		(Viewer.SeeFightDetails[6].gameObject.GetComponent("BoxCollider") as BoxCollider).enabled = true;
		Viewer.lines[4].spriteName = "leitai_0001";
		Viewer.lines[4].color = Color.white;
	}
	
	/// <summary>
	/// Linear search of the 32 entrants by user_id. It returns null when no entrant matches, and
	/// callers index the result directly.
	/// </summary>
	private JSONNode getPlayerInfoById(int _id){
		JSONNode users = pkInfo ["final32userlist"];
		for(int i = 0;i<32;i++){
			JSONNode _user = users[i];
			if(_user["user_id"].AsInt == _id){
				return _user;
			}
		}
		return null;
	}
	/// <summary>
	/// 设置标记
	/// </summary>
	/// <param name="_mark">Mark.</param>
	public void setMark(int _mark){
		mark = _mark;
	}
	
	/// <summary>
	/// Only stores the index with no redraw; the next setPage call or Php_34_1 reply uses it.
	/// </summary>
	public void setCurrentPage(int _page){
		curClassIndex = _page;
	}
	
	public void  Destroy(){
		EventCenter.instance().remove (this, "Php_34_1");
		EventCenter.instance().remove (this, "Socket_34_4");
	}
	/**
	 * 
	 * 通过ID来设定头像图片
	 * 
	 **/
	public string LoadHeadPicByHeroID(int hero_id)
	{
		string str= string.Empty;
		// If the query matches several rows, the last row's headpic is kept; if none match, the
		// empty string is returned.
		string sql = "SELECT * FROM sg_hero WHERE id = "+hero_id;
		SQLiteQuery qr = new SQLiteQuery(_root.ConnDBInc.DB, sql);
		while(qr.Step())
		{
			str=qr.GetString("headpic");
		}
		qr.Release();
		return str;
	}
}
