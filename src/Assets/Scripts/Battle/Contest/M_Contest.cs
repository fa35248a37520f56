/*
 * Drives the arena screen: init registers handlers for the server replies 39-1, 39-2, 39-4 and
 * 39-6, wires the view's buttons and requests the arena data, and each reply handler copies
 * counts, purse values and opponent lists into fields and labels. A challenge starts in
 * fighting_on_click. It either sends the battle request straight away or, when free attempts are
 * used up and purchases remain, shows a purchase prompt whose confirm sends 39-6. The 39-6 reply
 * then either updates the attempt counts, if the purchase came from the add-times button, or
 * carries on with the challenge for the current tab type. Destroy undoes the four registrations
 * and releases the "Contest" textures, so it pairs with init.
 */
using UnityEngine;
using System.Collections;
using System;
using SimpleJSON;

public class M_Contest : ModelBase
{
	public C_Contest Controler;
	public V_Contest Viewer;
	/// <summary>
	/// Countdown in whole seconds: set from the server's remaintime, then lowered by one on each
	/// one-second CountTimer tick.
	/// </summary>
	int _coolTime = 0;
	int maxFreeTimes = 0;
	public int freeTimesRemain = 0;
	int maxBuyTimes = 0;
	public int buyTimesRemain = 0;
	/// <summary>
	/// Number of purchases already made. It sets the price shown in showTipPanel and is raised
	/// locally after each successful purchase.
	/// </summary>
	int buyTimesHas = 0;
	private TipPanel tipPanel;
	private Color SelectBtnColor;
	private Color SelectTextColor ;
	private JSONArray playerInfoList;
	/// <summary>
	/// Index into playerInfoList of the opponent being challenged, set by fighting_on_click.
	/// </summary>
	private int playerIndex;
	/// <summary>
	/// 1 means the arena tab and 2 the enemy tab; refreshBtnState acts on no other value.
	/// </summary>
	private int switchBtnState = 1;
	private ArrayList rewardList = new ArrayList();
	/// <summary>
	/// "1" for arena or "2" for enemy, taken from the tab button's EventData name and sent as the
	/// "type" of the 39-5 battle request.
	/// </summary>
	public string type = "1";
	/// <summary>
	/// Opponent node of the pending challenge, kept so a 39-6 reply on the enemy tab can resume
	/// with the same node.
	/// </summary>
	public JSONNode jsonInfo_playerInfo;

	private JSONArray jsonChallengeList;
	/// <summary>
	/// Set when the pending 39-6 purchase came from the add-times button; Php_39_6 reads it and
	/// clears it to choose between updating counts and resuming a challenge.
	/// </summary>
	private bool isAddChgeTimes = false;
	private bool isEnemyChgeWin = false;
	public void init ()
	{
		// Each registration here has a matching remove in Destroy.
		EventCenter.instance().asyn_add(this,"Php_39_1");
		EventCenter.instance().asyn_add(this,"Php_39_4");
		EventCenter.instance().asyn_add(this,"Php_39_2");
		EventCenter.instance().asyn_add(this, "Php_39_6"); //增加挑战次数
		setButtonListener();
		sendPhp ();
		SelectBtnColor = Viewer.SwitchBtn[0].GetComponent<UISprite> ().color;
		SelectTextColor = Viewer.SwitchText [0].color;
		setRedInfo ();
	}

	public void Destroy(){
		EventCenter.instance ().remove (this,"Php_39_1");
		EventCenter.instance ().remove (this,"Php_39_2");
		EventCenter.instance ().remove (this,"Php_39_4");		
		EventCenter.instance ().remove (this,"Php_39_6");
		SceneConfig.instance().ReleaseTexture("Contest");
	}
	
	private void setButtonListener(){
		Viewer.ReturnBtn.onClick.Add (new EventDelegate(this,"return_on_click",new EventData(this,null))); //返回
		Viewer.MailBtn.onClick.Add (new EventDelegate(this,"on_MailBtn_click",new EventData(this,null))); //邮件
		// The "1" or "2" carried in this EventData becomes the type field when the tab is clicked.
		Viewer.SwitchBtn [0].onClick.Add (new EventDelegate(this,"contest_on_click",new EventData(this,"1"))); //竞技场切换按钮
		Viewer.SwitchBtn [1].onClick.Add (new EventDelegate(this,"enemy_on_click",new EventData(this,"2"))); //仇敌切换按钮
		Viewer.RewardOpenBtn.onClick.Add (new EventDelegate(this,"open_reward_on_click",new EventData(this,null))); //开启领取面板
		Viewer.RewardCloseBtn.onClick.Add (new EventDelegate(this,"close_reward_on_click",new EventData(this,null))); //关闭领取面板
		Viewer.OpenRankingBtn.onClick.Add (new EventDelegate(this,"open_ranking_on_click",new EventData(this,null))); //开启排行榜
		Viewer.RefreshBtn.onClick.Add (new EventDelegate(this,"refresh_on_click",new EventData(this,null))); //刷新列表
		Viewer.AddChgeBtn.onClick.Add (new EventDelegate(this,"add_challenge_times_click",new EventData(this,null))); //增加挑战次数
		// Three opponent slots. Each passes "Plyer0" to "Plyer2", which fighting_on_click maps
		// back to an index.
		for(int i=0;i<3;i++){
			Viewer.PlayerFightingBtn[i].onClick.Add(new EventDelegate(this,"fighting_on_click",new EventData(this,"Plyer"+i)));
		}
	}
	

	private void setRedInfo(){
		JSONNode redModuleInfo = _root.RedModeulesInfo;
		// The mail badge shows when the stored mail count is above zero; if the key is absent, the
		// badge is left as it is.
		if(redModuleInfo["mail"] != null){
			bool isShowRed = redModuleInfo["mail"].AsInt > 0 ? true : false;
			Viewer.MailRedObj.SetActive(isShowRed);
		}
	}
	
	private void setEnemyRedInfo(JSONArray jsonEnemyList){
		JSONNode redModuleInfo = _root.RedModeulesInfo;
		int count = jsonEnemyList.Count;
		// Compares the revenge list length with the count stored on the last call. For example, a
		// stored 2 and 3 now shows the badge, and then 3 is stored, so a later reply that still
		// has 3 hides it.
		if(count > redModuleInfo["enemyListCount"].AsInt){
			Viewer.EnemyRedObj.SetActive(true);
		}else{
			Viewer.EnemyRedObj.SetActive(false);
		}
		redModuleInfo["enemyListCount"] = count.ToString();
		_root.RedModeulesInfo = redModuleInfo;
	}
	
	/// <summary>
	/// 获得竞技场的信息(code=39-1)
	/// </summary>
	private void sendPhp(){
		JSONNode jsonInfo = new JSONClass();
		jsonInfo["code"] = "39-1";
		jsonInfo["data"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php(jsonInfo, true);
	}

	private void Php_39_1(EventData e){
		JSONNode jsonData = e.Data as JSONNode;
		maxFreeTimes = jsonData ["content"] ["assaultdata"] ["maxchallengecount"].AsInt;
		freeTimesRemain = jsonData ["content"] ["assaultdata"] ["remainchallengenums"].AsInt;
		maxBuyTimes = jsonData ["content"] ["assaultdata"] ["maxbuycount"].AsInt;
		buyTimesRemain = jsonData ["content"] ["assaultdata"] ["remainbuynums"].AsInt;
		buyTimesHas = jsonData ["content"] ["assaultdata"] ["buynums"].AsInt;
		
		Viewer.FreeChalengeTimes.text = freeTimesRemain+"/"+maxFreeTimes;
		Viewer.BuyChalengeTimes.text = buyTimesRemain+"/"+maxBuyTimes;
		Viewer.Score.text = (string)jsonData ["content"] ["assaultinfor"] ["score"];
		Viewer.Ranking.text = (string)jsonData ["content"] ["assaultinfor"] ["rank"];
		Viewer.Endurance.text = (string)_root.UserInfo["endurance"]+"/"+(string)_root.UserInfo["maxendurance"];
		// Read before setCoolTime runs at the end of this handler, which starts or hides the
		// countdown from it.
		_coolTime = jsonData ["content"] ["assaultinfor"] ["remaintime"].AsInt;
		Viewer.UserInfo[0].text = (string)jsonData ["content"] ["purse"] ["strength"];
		Viewer.UserInfo[1].text = (string)jsonData ["content"] ["purse"] ["copper"];
		Viewer.UserInfo[2].text = (string)jsonData ["content"] ["purse"] ["gold"];

		// Kept in playerInfoList so sendChallengeRequest can pick the opponent by playerIndex.
		jsonChallengeList = jsonData["content"]["assaultinfor"]["challengelist"] as JSONArray;
		this.playerInfoList = jsonChallengeList;
		JSONArray jsonArrayRevenge = jsonData["content"]["assaultinfor"]["revenges"] as JSONArray;

		setPlayerInfo(jsonChallengeList);
		setEnemyRedInfo (jsonArrayRevenge);
		// Revenge items are built only for a non-empty list, while the enemy badge above is
		// updated even when the list is empty.
		if (jsonArrayRevenge.Count != 0) {
			setRevengeItem(jsonArrayRevenge);
		}
		setCoolTime();
	}

	/** 获得竞技场奖励的信息 */
	private void Php_39_4(EventData e){
		JSONNode jsonData = e.Data as JSONNode;
		// Each element of content becomes one reward row.
		JSONArray jsonArray = (jsonData ["content"]) as JSONArray;
		setRewardItem(jsonArray);
	}

	/** 刷新列表 */
	private void Php_39_2(EventData e){
		JSONNode jsonData = e.Data as JSONNode;
		// This refresh reply replaces only the opponent list and the cooldown; counts and purse
		// labels are left untouched.
		JSONArray jsonArray = (jsonData ["content"] ["assaultinfor"] ["challengelist"]) as JSONArray;
		this.playerInfoList = jsonArray;
		_coolTime = jsonData ["content"] ["assaultinfor"] ["remaintime"].AsInt;
		setPlayerInfo(jsonArray);
		setCoolTime ();
	}

	private void setCoolTime(){
		// Clears any running timer first, so repeated replies don't stack InvokeRepeating calls
		// and tick twice per second.
		CancelInvoke();
		if (_coolTime <= 0){
			Viewer.CoolTime.gameObject.SetActive(false);
		}else{ 
			Viewer.CoolTime.gameObject.SetActive(true);
			// The first tick runs at once, then every second. With _coolTime 3, the label shows 3,
			// 2 and 1, and the fourth tick hides it and stops the timer.
			InvokeRepeating("CountTimer", 0, 1.0f);
		}
		
	}
	
	private void CountTimer(){
		if(_coolTime <= 0 ){
			Viewer.CoolTime.gameObject.SetActive(false);
			CancelInvoke();
		}else {
			Viewer.CoolTime.text = _root.getLanguageByCode(10095)+StringUtil.getFormatTime(_coolTime);
			_coolTime = _coolTime - 1 ;
		}

	}
	 
	/// <summary>
	/// 设置奖励的item
	/// </summary>
	private void setRewardItem(JSONArray jsonArray){
		for(int i= 0;i<jsonArray.Count;i++){
			JSONNode jsonInfo = jsonArray[i];
			// Each entry gets its own copy of the RewardItem prefab under the grid and a
			// controller registered with the MVC manager. The controller is kept in rewardList so
			// closing the panel can destroy it.
			Transform item = (Instantiate(Viewer.RewardItem) as Transform);
			item.parent = Viewer.RewardGrid.transform;
			item.localPosition = Vector3.zero;
			item.localScale = Vector3.one;
			C_ContestRewardItem contestRewardItem = new C_ContestRewardItem();
			_root.MVCManagerInc.add_control("C_ContestRewardItem",contestRewardItem);
			contestRewardItem.Build(item.gameObject,this.transform);
			contestRewardItem.Modeler.setInfo(jsonInfo);
			rewardList.Add(contestRewardItem);
		}
		// Layout is reset once, after all rows are added.
		Viewer.RewardScrollView.ResetPosition();
		Viewer.RewardGrid.Reposition();
	}
	
	private void destroyRewardList(){
		if(rewardList != null){
			for(int i=0;i<rewardList.Count;i++){
				C_ContestRewardItem contestRewardItem = rewardList[i] as C_ContestRewardItem;
				contestRewardItem.Destroy();
			}
			rewardList.Clear();
		}
	}
	
	private void refreshBtnState(){
		// The selected tab gets sprite "bt_006" and the other gets "bt_007"; the enemy panel is
		// visible only in state 2.
		switch(switchBtnState){
		case 1:	
			Viewer.EnemyPanel.SetActive(false);
			Viewer.SwitchBtn[0].GetComponent<UISprite>().spriteName = "bt_006";
			Viewer.SwitchBtn[1].GetComponent<UISprite>().spriteName = "bt_007";
			break;
		case 2:
			Viewer.EnemyPanel.SetActive(true);
			Viewer.SwitchBtn[0].GetComponent<UISprite>().spriteName = "bt_007";
			Viewer.SwitchBtn[1].GetComponent<UISprite>().spriteName = "bt_006";
			break;
		}
	}
	/// <summary>
	/// 设置玩家信息
	/// </summary>
	private void setPlayerInfo(JSONArray jsonArray){
		// View slots are indexed by list position, so the list must fit the NickName, PlayerIcon
		// and ScoreLevel arrays. Slots past the list's end keep their previous contents.
		for(int i=0;i<jsonArray.Count;i++){
			JSONNode jsonInfo = jsonArray[i];
			JSONNode jsonUserinfo = jsonInfo ["userinfo"];
			Viewer.NickName[i].text = (string)jsonUserinfo["nickname"]+"  Lv."+(string)jsonUserinfo["level"];
			int sex = jsonUserinfo["gender"].AsInt;
			string starLevel = (string)jsonUserinfo["stars"];
			string difficulty = (string)jsonUserinfo["difficulty"];
			int dressId = jsonUserinfo["dress_id"].AsInt;
			string userFaceSpriteName = string.Empty;
			string isNpc = (string)jsonInfo["isnpc"];
			// The portrait comes from HeroIconUtil when dress_id is positive; otherwise gender 0
			// gives "zhan_175" and any other gender gives "zhan_025".
			if(dressId > 0){
				userFaceSpriteName = HeroIconUtil.getZhanjiangPicByOther(dressId,sex,_root);
			}else if(sex == 0){
				userFaceSpriteName = "zhan_175";
			}else {
				userFaceSpriteName = "zhan_025";
			}
			// Loaded under the "Contest" group, which Destroy releases.
			Viewer.PlayerIcon[i].mainTexture = SceneConfig.instance().LoadTexture("FightHead/"+userFaceSpriteName,"Contest");
			Viewer.PlayerIcon[i].MakePixelPerfect();
			// Difficulty picks the label text and colour: abyss and high share the same RGB (247,
			// 88, 253)/255 and normal uses yellow. Any other value leaves the label from the
			// previous refresh.
			switch(difficulty){
			case "abyss":
				//深渊
				Viewer.ScoreLevel[i].text = _root.getLanguageByCode(10096);
				Viewer.ScoreLevel[i].color = new Color(247.0f/255.0f,88.0f/255.0f,253.0f/255.0f);
				Viewer.NickName[i].color = new Color(247.0f/255.0f,88.0f/255.0f,253.0f/255.0f);
				break;
			case "high":
				//高手
				Viewer.ScoreLevel[i].text = _root.getLanguageByCode(10097); 
				Viewer.ScoreLevel[i].color = new Color(247.0f/255.0f,88.0f/255.0f,253.0f/255.0f);
				Viewer.NickName[i].color = new Color(247.0f/255.0f,88.0f/255.0f,253.0f/255.0f);
				break;
			case "normal":
				//普通
				Viewer.ScoreLevel[i].text = _root.getLanguageByCode(10098); 
				Viewer.ScoreLevel[i].color = Color.yellow;
				Viewer.NickName[i].color = Color.yellow;
				break;
			}
		}
	}


	/// <summary>
	///设置仇敌的item 
	/// </summary>
	/// <param name="jsonArray">Json array.</param>
	private void setRevengeItem(JSONArray jsonArray){
		for(int i= 0;i<jsonArray.Count;i++){
			JSONNode jsonInfo = jsonArray[i];
			// Enemy rows are instantiated like reward rows, but their controllers also receive
			// this model and are not kept in a list here.
			Transform item = (Instantiate(Viewer.EnemyItem) as Transform);
			item.parent = Viewer.EnemyGrid.transform;
			item.localPosition = Vector3.zero;
			item.localScale = Vector3.one;
			C_ContestEnemyItem contestEnemyItem = new C_ContestEnemyItem();
			_root.MVCManagerInc.add_control("C_ContestEnemyItem",contestEnemyItem);
			contestEnemyItem.Build(item.gameObject,this.transform, this);
			contestEnemyItem.Modeler.setInfo(jsonInfo);
		}


	}

	/// <summary>
	/// 返回按钮功能
	/// </summary>
	private void return_on_click(){
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["Activity"]);
	}

	private void on_MailBtn_click(){
		// The mail window opens only when the mail module flag is true; otherwise a system tip is
		// shown.
		if(!_root.Modules["mail"].AsBool){
			SceneConfig.instance().show_systemTips(_root.getLanguageByCode(10071));
			return ;
		}
		C_Mail contol = new C_Mail();
		_root.MVCManagerInc.add_control("C_Mail",contol);
		Viewer.MailRedObj.SetActive(false);
		// Clears the stored mail count so the next setRedInfo keeps the badge hidden.
		_root.RedModeulesInfo["mail"].AsInt = 0;
	}

	private void contest_on_click(EventData e){
		type = e.Name;
		switchBtnState = 1;
		refreshBtnState();
	}
	
	private void enemy_on_click(EventData e){
		type = e.Name;
		// Opening the enemy tab hides its badge; setEnemyRedInfo decides again on the next 39-1
		// reply.
		Viewer.EnemyRedObj.SetActive(false);
		switchBtnState = 2;
		refreshBtnState();
	}

	/// <summary>
	/// 打开领奖面板
	/// </summary>
	private void open_reward_on_click(){
		// The panel opens at once; its rows arrive later in Php_39_4.
		Viewer.RewardPanel.SetActive(true);
		JSONNode jsonInfo = new JSONClass();
		jsonInfo["code"] = "39-4";
		jsonInfo["data"] = string.Empty;
		_root.NetProxyInc.send_to_socket_php(jsonInfo, true);
	}

	private void close_reward_on_click(){
		Viewer.RewardPanel.SetActive(false);
		// Rows are destroyed on close, so each opening rebuilds them from a fresh 39-4 reply.
		destroyRewardList();
	}

	private void open_ranking_on_click(){
		C_RankingWindow contol = new C_RankingWindow();
		_root.MVCManagerInc.add_control("C_RankingWindow",contol);
		contol.Modeler.setView(true);
		contol.Modeler.setRankingType(8);
	}

	private void refresh_on_click(){
		JSONNode jsonInfo = new JSONClass();
		jsonInfo["code"] = "39-2";
		jsonInfo["data"][string.Empty] = string.Empty;
		_root.NetProxyInc.send_to_socket_php(jsonInfo, true);
	}

	private void fighting_on_click(EventData e){
		switch(e.Name){
		case "Plyer0":
			playerIndex = 0;break;
		case "Plyer1":
			playerIndex = 1;break;
		case "Plyer2":
			playerIndex = 2;break;
		}
		// A purchase prompt appears only when free attempts are at zero and purchases remain; when
		// both are zero, the challenge request is still sent. isAddChgeTimes stays false here, so
		// the 39-6 reply goes on into the challenge.
		if(freeTimesRemain == 0 && buyTimesRemain != 0){
			showTipPanel();
		}else{
			sendChallengeRequest(type, null);
		}

	}

	private void add_challenge_times_click(){
		// With no purchases left, nothing happens.
		if(buyTimesRemain != 0){
			isAddChgeTimes = true;
			showTipPanel();
		}
	}
	
	/// <summary>
	/// For type "1", the opponent comes from playerInfoList[playerIndex] and jsonInfo is ignored.
	/// For type "2", the passed node is used. The request's "type" is taken from the field, not
	/// from this parameter.
	/// </summary>
	public void sendChallengeRequest(string type, JSONNode jsonInfo){
		if ("1".Equals (type)) {
			jsonInfo_playerInfo = playerInfoList [playerIndex];
		} else if("2".Equals(type)) {
			jsonInfo_playerInfo = jsonInfo;
		}

		// The battle proxy controller is created only when none is registered, and is reused after
		// that.
		if (_root.MVCManagerInc.get_model("C_BattleProxy") == null){
			C_BattleProxy contol = new C_BattleProxy();
			_root.MVCManagerInc.add_control("C_BattleProxy",contol);
		}
		
		JSONNode jsonData = new JSONClass();
		jsonData["code"] = "39-5";
		jsonData["round"].AsInt = 1;
		jsonData["type"] = this.type;
		jsonData["user_id"] = jsonInfo_playerInfo["user_id"];
		jsonData["power"] = jsonInfo_playerInfo["userinfo"]["strength"];
		jsonData["nickname"] = jsonInfo_playerInfo["userinfo"]["nickname"];
		// The 39-5 request goes through C_BattleProxy's get_data instead of the socket call used
		// by the other requests.
		_root.MVCManagerInc.send("C_BattleProxy", "get_data", jsonData);
		
		// After handing off the battle request, fires "checkNextNode" with no data.
		EventCenter.instance().asyn_send(this,"checkNextNode",null);
	}

	public void showTipPanel(){
		Transform item = (Instantiate(Viewer.TipPanel) as Transform);
		item.parent = SceneConfig.instance().NGUIRoot;
		item.localPosition = Vector3.zero;
		item.localScale = Vector3.one;
		tipPanel = item.GetComponent<TipPanel>();
		tipPanel.zuanshi.active = true;
		// The price is (buyTimesHas + 1) * 10; for example, after 2 purchases it shows 30. The
		// [00ff00]…[-] markup colours the number green.
		string tipContent = _root.getLanguageByCode(10099) + "       [00ff00]"+((buyTimesHas+1) * 10)+"[-]  "+ _root.getLanguageByCode(10100);
		tipPanel.init(_root.getLanguageByCode(10059),tipContent);
		// tipConfirm runs when the player confirms and sends the purchase request.
		tipPanel.confirm = new TipPanel.ConfirmCallBack(tipConfirm);
	}

	private void tipConfirm(){
		JSONNode jsonInfo = new JSONClass();
		jsonInfo["code"] = "39-6";
		jsonInfo["data"] = string.Empty;
		if(tipPanel != null){
			tipPanel.zuanshi.active = false;
		}
		_root.NetProxyInc.send_to_socket_php(jsonInfo, true);
	}

	private void setAddChgeTimesInfo(JSONNode jsonData){
		JSONNode jsonAssaultData = jsonData ["content"] ["assaultdata"];
		JSONNode jsonPurse = jsonData["content"]["purse"];
		freeTimesRemain = jsonAssaultData["remainchallengenums"].AsInt;
		buyTimesRemain =  jsonAssaultData["remainbuynums"].AsInt;
		// Counted locally instead of read from the reply, so each purchase raises the next shown
		// price by 10.
		buyTimesHas++;
		string gold = jsonPurse["gold"].Value;
		Viewer.UserInfo[2].text = gold;
		// Only the gold label is rewritten here, and the shared purse is refreshed from the reply.
		_root.RefreshPurse (jsonPurse);

		Viewer.FreeChalengeTimes.text = freeTimesRemain+"/"+maxFreeTimes;
		Viewer.BuyChalengeTimes.text = buyTimesRemain+"/"+maxBuyTimes;
	}

	private void Php_39_6(EventData e){
		if (isAddChgeTimes) {
			isAddChgeTimes = false;
			setAddChgeTimesInfo (e.Data as JSONNode);
		} else {
			// Resumes the challenge that triggered the purchase: arena type reselects by
			// playerIndex, and enemy type reuses the node last stored in jsonInfo_playerInfo.
			if("1".Equals(type)){
				sendChallengeRequest(type, null);
			}else if("2".Equals(type)){
				sendChallengeRequest (type, jsonInfo_playerInfo);
			}
		}
	}
}
