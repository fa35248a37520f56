/*
 * Drives the victory screen shown after a PVP fight. getFileContent takes the server's battle
 * report, fills the labels, stores the three lucky-box reward strings and calls SetInfo, which
 * pulls the selected target from the battle proxy model. That target's "code" field ("27-3",
 * "28-5" or "39-5") then picks the branch taken by the later handlers. Clicking a box swaps the
 * server's lucky reward into that slot and starts the Effects coroutine, which reveals all three
 * rewards in timed steps. The confirm, rob-again and replay buttons remove or hide this screen and
 * open the next one, and an 18-20 socket reply opens the enemy squad view.
 */
using SimpleJSON;
using UnityEngine;
using System.Collections;

public class M_PvpWin : ModelBase
{
		public V_PvpWin Viewer;
		public C_PvpWin Controler;
		/// <summary>
		/// Target chosen before the battle, copied from the battle proxy model in SetInfo. Its
		/// "code" field selects the branch in getFileContent, on_ConfirmBtn_click and Effects, so
		/// those must run after SetInfo.
		/// </summary>
		JSONNode SelectPointData;
		JSONNode iconInfo;
		/// <summary>
		/// Full battle report kept by SetInfo so that on_ConfirmBtn_click can read the truce
		/// remaining seconds after a failed rob.
		/// </summary>
		JSONNode ResultData;
		int iconType;
		int itemMark;//标识已翻开的宝箱在列表中的位置
		int luckyIndex;//存储服务器端已翻宝箱下标
		JSONNode reward;
		string[] rewardDataStr;//存储奖励属性数据2014-11-20
		string[] itemType;//存储属性数据类型2014-12-19
		/// <summary>
		/// Set from content.robresult; it decides the success or failure panels and which screen
		/// confirm returns to in the 27-3 case.
		/// </summary>
		bool robResult;
		JSONArray rewardsInfos;
		int _enemyId;
		/// <summary>
		/// Score text from fixedresource, appended to the tip shown on confirm in the 39-5 case.
		/// </summary>
		string addScore;
		/// <summary>
		/// True when the target's isnpc is 1; an NPC enemy gets a system tip instead of a squad
		/// lookup.
		/// </summary>
		bool isNPC;
		/// <summary>
		/// Raised only while this model waits for its own 18-20 reply, so Php_18_20 ignores replies
		/// it did not request.
		/// </summary>
		bool _viewOtherSquadListen=false;
		public M_PvpWin ()
		{
		}

		/// <summary>
		/// Must run once after Viewer is assigned. It registers the 18-20 listener (removed in
		/// Destroy), binds every button and sizes the reward arrays to three, one per box.
		/// </summary>
		public void init ()
		{
				EventCenter.instance ().asyn_add (this, "Php_18_20");
				// All three boxes share on_click; the EventData name tells it which box was
				// pressed.
				Viewer.SelectOneRewards [0].onClick.Add (new	EventDelegate (this, "on_click", new EventData (this, "left")));
				Viewer.SelectOneRewards [1].onClick.Add (new	EventDelegate (this, "on_click", new EventData (this, "center")));
				Viewer.SelectOneRewards [2].onClick.Add (new	EventDelegate (this, "on_click", new EventData (this, "right")));
				Viewer.RobOnceTime.onClick.Add (new EventDelegate (this, "on_RobOnceTime_click", new EventData (this)));
				Viewer.SendFightReportBtn.onClick.Add (new EventDelegate (this, "on_SendFightReportBtn_click", new EventData (this)));
				Viewer.SendFightReportBtn2.onClick.Add (new EventDelegate (this, "on_SendFightReportBtn2_click", new EventData (this)));
				Viewer.ReplayBtn.onClick.Add (new EventDelegate (this, "on_ReplayBtn_click", new EventData (this)));
				Viewer.EnemyHerosBtn.onClick.Add (new EventDelegate (this, "on_EnemyHerosBtn_click", new EventData (this)));
				Viewer.ConfirmBtn.onClick.Add (new EventDelegate (this, "on_ConfirmBtn_click", new EventData (this)));
				
				rewardDataStr = new string[3];
				itemType = new string[3];
				rewardsInfos=new JSONArray();
				playMusicOrNot ();
		}
		/// <summary>
		/// Enables or disables the win sound component to match the music setting.
		/// </summary>
		private void playMusicOrNot ()
		{
				bool isPlayMusic = SceneConfig.instance ().PlayMusic;
				if (isPlayMusic == true) {
						((Viewer.PvpWinMusic.transform.GetComponent ("UIPlaySound") as UIPlaySound)).enabled = true;
				} else {
						((Viewer.PvpWinMusic.transform.GetComponent ("UIPlaySound") as UIPlaySound)).enabled = false;
				}
		}
		/// <summary>
		/// 初始化战报
		/// </summary>
		/// <param name="data">PHP端返回的当前请求对应的战报信息</param>
		public void getFileContent (JSONNode data)
		{
				reward = data ["content"] ["rewards"];
				RewardData _rewardData = new RewardData ();
				_rewardData.init (_root, reward);
				luckyIndex = data ["content"] ["luckyinfo"] ["luckyindex"].AsInt; //服务器端返回位置的下标
				JSONNode fixedResource = data ["content"] ["fixedresource"];
				addScore = (string)fixedResource ["score"];
				Viewer.GotSilver.text = "+" + fixedResource ["copper"];
				// When copper is absent, the label is overwritten with +0; exp below is handled
				// the same way.
				if (fixedResource ["copper"] == null) {
						Viewer.GotSilver.text = "+0";
				}
				Viewer.GotExp.text = "+" + fixedResource ["exp"];
				if (fixedResource ["exp"] == null) {
						Viewer.GotExp.text = "+0";
				}
				_root.RefreshPurse(data["content"]["purse"]);
				Viewer.EnemyFightPoint.text = (string)data ["content"] ["strengthdata"] ["defender"];
				JSONNode luckyInfo = data ["content"] ["luckyinfo"] ["luckylist"];
				setLuckyRewardList (luckyInfo);
				// SetInfo must run before the switch below, because it assigns SelectPointData,
				// which the switch reads.
				SetInfo (data);
				robResult = data ["content"] ["robresult"].AsBool; //是否抢夺成功
				switch ((string)SelectPointData ["code"]) {
						case "27-3":
								if (robResult) {
										Viewer.RobSuccessT.active = true;
										Viewer.RobFailedT.active = false;
										Viewer.DarkT.active = false;
										// On a successful rob, the item with the target's item_id
										// is looked up in bag data; if none is found, the label
										// keeps its previous text.
										JSONNode robItem = _root.BagDataInc.getItemInfoById (SelectPointData ["item_id"].Value);
										if (robItem != null) {
												Viewer.RobGoodsName.text = robItem ["name"].Value;
										}
								} else {
										Viewer.RobSuccessT.active = false;
										Viewer.RobFailedT.active = true;
										Viewer.DarkT.active = true;
								}
								// checkNextNode is also sent at the end of Effects and on confirm,
								// so in the 27-3 case it can be sent more than once while this
								// screen is open.
								EventCenter.instance ().asyn_send (this, "checkNextNode");
								break;
						case "28-5":
								break;
						case "39-5":
								Viewer.GrayArenaBtnT.active = false;
								Viewer.GrayRobBtnT.active = true;
								break;
				}
		}
		/// <summary>
		/// 战斗胜利界面数据初始化
		/// </summary>
		/// <param name="ResultData">Network data.</param>
		public void SetInfo (JSONNode ResultData)
		{
				this.ResultData = ResultData;
				Viewer.MyName.text = (string)this._root.UserInfo ["nickname"];
				Viewer.MyFightPoint.text = (string)this._root.UserInfo ["strength"];
				// SelectPointData is re-read from the battle proxy model on every call, found by
				// its controller name.
				SelectPointData = (this._root.MVCManagerInc.get_model ("C_BattleProxy") as M_BattleProxy).SelectPointData;
				switch ((string)SelectPointData ["code"]) {
						case "27-3":
								(this._root.MVCManagerInc.get_model ("C_Treasure") as M_Treasure).refreshInfo (SelectPointData ["currentIndex"].AsInt);
								(this._root.MVCManagerInc.get_model ("C_TreasureRobList") as M_TreasureRobList).setUserInfo ();
								break;
						case "28-5":
								break;
				}
				
				isNPC=SelectPointData ["isnpc"].AsInt==1;
				// The enemy user id is kept for the 18-20 squad request.
				_enemyId=SelectPointData ["user_id"].AsInt;
				Viewer.EnemyName.text = (string)SelectPointData ["nickname"];
		}

		/// <summary>
		/// Copies entries 0 to 2 of the lucky list into rewardDataStr in server order, whatever the
		/// list's length; on_click later reorders them around luckyIndex.
		/// </summary>
		public void setLuckyRewardList (JSONNode _luckyInfo)
		{
				string data;
				for (int i = 0; i < 3; i++) {
						data = (string)_luckyInfo [i];
						rewardDataStr [i] = data;
						itemMark = i;
				}
		}
    

		/// <summary>
		/// For an NPC target only a tip is shown. Otherwise an 18-20 request carrying the enemy
		/// user_id is sent, and the flag is raised so that Php_18_20 handles the reply.
		/// </summary>
		public void on_EnemyHerosBtn_click (EventData e)
		{
				if(isNPC){
				StringUtil.showSystemTip(11036);
				} else {
						_viewOtherSquadListen = true;
						JSONNode _data = new JSONClass ();
						_data ["code"] = "18-20";
						_data ["data"] = new JSONClass ();
						_data ["data"] ["user_id"] = _enemyId.ToString();
						_root.NetProxyInc.send_to_socket_php (_data, true);
				}
		}

		/// <summary>
		/// Clears the flag before building the other-player squad view from the reply, so any later
		/// 18-20 reply is ignored until the button is pressed again.
		/// </summary>
		private void Php_18_20 (EventData _v)
		{
				if (!_viewOtherSquadListen) {
						return;
				}
				_viewOtherSquadListen = false;
				C_Squad _c = new C_Squad ();
				_c.BuildViewOtherSquad ();
				_c.ViewOtherModeler.initData (_v.Data as JSONNode);
				_c.ViewOtherModeler.confirm = onVieweOtherSquadClose;
		}

		private void onVieweOtherSquadClose ()
		{
		}
		/// <summary>
		/// Starts another rob from the win screen. It removes this controller and the battle
		/// controllers, shows the treasure screens again, then creates a new battle proxy fed with
		/// the rob list's battle parameters.
		/// </summary>
		public void on_RobOnceTime_click (EventData e)
		{
				this._root.MVCManagerInc.del_control ("C_PvpWin");
				this._root.MVCManagerInc.del_control ("C_FightTop");
				this._root.MVCManagerInc.del_control ("C_Battle");
				this._root.MVCManagerInc.del_control ("C_BattleProxy");

				(this._root.MVCManagerInc.get_model ("C_Treasure") as M_Treasure).Controler.show ();
				(this._root.MVCManagerInc.get_model ("C_SystemNotice") as M_SystemNotice).Controler.show ();
				(this._root.MVCManagerInc.get_model ("C_GameMenu") as M_GameMenu).Controler.show ();
				(this._root.MVCManagerInc.get_model ("C_TreasureRobList") as M_TreasureRobList).Controler.show ();

				// C_BattleProxy was deleted above, so the new instance can be registered under the
				// same name before get_data is sent to it.
				C_BattleProxy _C_BattleProxy = new C_BattleProxy ();
				this._root.MVCManagerInc.add_control ("C_BattleProxy", _C_BattleProxy);
				JSONNode data = (this._root.MVCManagerInc.get_model ("C_TreasureRobList") as M_TreasureRobList).getBattleParam ();
				this._root.MVCManagerInc.send ("C_BattleProxy", "get_data", data);
		}

		public void on_SendFightReportBtn2_click (EventData e)
		{
				SceneConfig.instance ().show_systemTips (_root.getLanguageByCode (10024));
		}

		public void on_SendFightReportBtn_click (EventData e)
		{
				SceneConfig.instance ().show_systemTips (_root.getLanguageByCode (10024));
		}

		/// <summary>
		/// Only hides this screen; the battle controller is kept so that its model can replay the
		/// fight.
		/// </summary>
		public void on_ReplayBtn_click (EventData e)
		{
				Controler.hide ();
				M_Battle _model = this._root.MVCManagerInc.get_model ("C_Battle") as M_Battle;
				_model.replay ();
		}

		/// <summary>
		/// Restarts the main audio and returns to the screen that matches the battle code.
		/// </summary>
		public void on_ConfirmBtn_click (EventData e)
		{
				SceneConfig.instance ().PlayMainAudio ();
				switch ((string)SelectPointData ["code"]) {
						case "27-3":
								if (robResult) {
										this._root.MVCManagerInc.add_control_json (this._root.MVCConfig ["Treasure"]);
								} else {//未抢到
										// After a failed rob, the rob list is reopened and
										// refreshed with the user info and the truce remaining
										// seconds from the stored report.
										this._root.MVCManagerInc.add_control_json (this._root.MVCConfig ["TreasureRobList"]);
										(this._root.MVCManagerInc.get_model ("C_TreasureRobList") as M_TreasureRobList).setUserInfo ();
										(this._root.MVCManagerInc.get_model ("C_TreasureRobList") as M_TreasureRobList).setRemainTime (ResultData ["content"] ["userinfo"] ["truceremainseconds"].AsInt);
								}
								break;
						case "28-5":
								this._root.MVCManagerInc.add_control_json (this._root.MVCConfig ["Arena"]);
								(_root.MVCManagerInc.get_model ("C_Arena") as M_Arena).RefreshPurse ();
								break;
						case "39-5":
								// The tip joins language text 10033 with the score from
								// getFileContent, behind a green colour tag.
								SceneConfig.instance ().show_systemTips ("[00ff00]"+_root.getLanguageByCode (10033)+addScore);
								_root.MVCManagerInc.add_control_json (_root.MVCConfig ["Contest"]);
								break;
				}
				EventCenter.instance ().asyn_send (this, "checkNextNode");
		}
	
		/// <summary>
		///翻开的宝箱的属性面板，查看详细属性
		/// </summary>
		/// <param name="e">EventData e 传入的参数数据包含了名称</param>
		public void on_detail_click (EventData e)
		{
				// The box index comes from the event name, which must parse as an integer from 0
				// to 2. Only a reward whose itemType entry is "3" opens the item tips window.
				int index = int.Parse (e.Name);
				if ("3".Equals (itemType [index])) {// 类型是物品时，显示物品详细信息
						var c = new C_PropItemTips ();
						this._root.MVCManagerInc.add_control ("C_PropItemTips", c);
						c.Modeler.setInfo (rewardsInfos [index]);
				}
		}
		/// <summary>
		///完成宝箱的所有效果
		/// </summary>
		private IEnumerator Effects (int _index, string _type)
		{
				// Started by on_click with a matching index and side. After 0.3 s it builds a
				// reward icon under each of the three parents, opens the clicked box and scales
				// the other two. It waits 0.4 s and opens all the boxes, then after 0.1 s switches
				// to the bright buttons.
				yield return new WaitForSeconds (0.3f);
				// The icons are built after on_click's swap, so the clicked slot already holds the
				// lucky reward.
				for (int j = 0; j < 3; j++) {
						string tempStr = rewardDataStr [j];
						itemMark = j;

						Transform itemParent = Viewer.RewardParents [j];
						Transform tempMc = Instantiate (Viewer.RewardItemT) as Transform;
						tempMc.name = "item" + j;
						tempMc.parent = itemParent;
						tempMc.localPosition = Vector3.zero;
						tempMc.localScale = Vector3.one;
			
						C_CommonIcon _commonIcon = new C_CommonIcon ();
						_commonIcon.Build (tempMc.gameObject, transform);
						_commonIcon.Modeler.setRewardInfo(tempStr);
				}
				int clickNum = 0;
				switch (_type) {
						case "left":
								Viewer.LeftBoxCloseT.active = false;
								Viewer.LeftBoxOpenT.active = true;
								((Viewer.MiddleBoxCloseT.GetComponent ("TweenScale") as TweenScale)).enabled = true;
								((Viewer.RightBoxCloseT.GetComponent ("TweenScale") as TweenScale)).enabled = true;
								clickNum = 0;
								break;
						case "center":
								Viewer.MiddleBoxCloseT.active = false;
								Viewer.MiddleBoxOpenT.active = true;
								((Viewer.LeftBoxCloseT.GetComponent ("TweenScale") as TweenScale)).enabled = true;
								((Viewer.RightBoxCloseT.GetComponent ("TweenScale") as TweenScale)).enabled = true;
								clickNum = 1;
								break;
						case "right":
								Viewer.RightBoxCloseT.active = false;
								Viewer.RightBoxOpenT.active = true;
								((Viewer.MiddleBoxCloseT.GetComponent ("TweenScale") as TweenScale)).enabled = true;
								((Viewer.LeftBoxCloseT.GetComponent ("TweenScale") as TweenScale)).enabled = true;
								clickNum = 2;
								break;
				}
				// _index marks the selected state on the clicked box, while clickNum picks the
				// reward string below.
				Viewer.SelectedStateT [_index].active = true;
				yield return new WaitForSeconds (0.4f);
				Viewer.LeftBoxCloseT.active = false;
				Viewer.MiddleBoxCloseT.active = false;
				Viewer.RightBoxCloseT.active = false;
				Viewer.LeftBoxOpenT.active = true;
				Viewer.MiddleBoxOpenT.active = true;
				Viewer.RightBoxOpenT.active = true;
				yield return new WaitForSeconds (0.1f);
				Viewer.GrayBtnT.active = false;
				Viewer.BrightBtnT.active = true;
				Viewer.DarkT.active = false;


				// Reward strings are split on '|' and need at least two fields here. A first field
				// of "1" with a second field of "0" turns on the money effect over the clicked
				// box.
				string[] tmpStr = rewardDataStr [clickNum].Split ('|');
				if (tmpStr [0] == "1" && tmpStr [1] == "0") {
						Viewer.MoneyEffects [clickNum].active = true;
				}
				// In the 28-5 case the arena button turns bright; the 27-3 case changes nothing.
				switch (SelectPointData["code"].Value) {
						case "27-3":
								break;
						case "28-5":
								Viewer.BrightArenaBtnT.active = true;
								Viewer.BrightRobBtnT.active = false;
								break;
				}
				EventCenter.instance ().asyn_send (this, "checkNextNode");
		}
		
		public void on_click (EventData e)
		{
				// All three box colliders are disabled first, so no further box can be clicked on
				// this screen.
				string tmpStr=string.Empty;
				(Viewer.LeftBoxCloseT.GetComponent ("BoxCollider") as BoxCollider).enabled = false;
				(Viewer.MiddleBoxCloseT.GetComponent ("BoxCollider") as BoxCollider).enabled = false;
				(Viewer.RightBoxCloseT.GetComponent ("BoxCollider") as BoxCollider).enabled = false;
				switch (e.Name) {
						case "left":
								itemMark =  0; //宝箱1点击 itemMark为0
								// Swaps the clicked slot with luckyIndex so the server's chosen
								// reward lands under the pressed box. For example, with luckyIndex
								// 2 a left click exchanges entries 0 and 2, while a click on the
								// box at luckyIndex leaves the array unchanged. luckyIndex must
								// lie from 0 to 2.
								tmpStr = rewardDataStr [0];
								rewardDataStr [0] = rewardDataStr [luckyIndex];
								rewardDataStr [luckyIndex] = tmpStr;

								((Viewer.LeftBoxCloseT.GetComponent ("TweenScale") as TweenScale)).enabled = true;
								StartCoroutine (Effects (0, "left"));
								break;
						case "center":
								itemMark = 1; //宝箱2点击 itemMark为1
								tmpStr = rewardDataStr [1];
								rewardDataStr [1] = rewardDataStr [luckyIndex];
								rewardDataStr [luckyIndex] = tmpStr;

								((Viewer.MiddleBoxCloseT.GetComponent ("TweenScale") as TweenScale)).enabled = true;
								StartCoroutine (Effects (1, "center"));
								break;
						case "right":
								itemMark = 2; //宝箱3点击 itemMark为2
								tmpStr = rewardDataStr [2];
								rewardDataStr [2] = rewardDataStr [luckyIndex];
								rewardDataStr [luckyIndex] = tmpStr;

								((Viewer.RightBoxCloseT.GetComponent ("TweenScale") as TweenScale)).enabled = true;
								StartCoroutine (Effects (2, "right"));
								break;
				}
		}


		/// <summary>
		/// Removes the 18-20 listener registered in init.
		/// </summary>
		public void Destroy ()
		{
				EventCenter.instance ().remove (this, "Php_18_20");
		}

		/// <summary>
		/// Resets the screen to three closed boxes with gray buttons and the arena piece; unlike
		/// setRobShow, it also hides DarkT.
		/// </summary>
		public void setArenaShow ()
		{
				Viewer.BrightBtnT.active = false;
				Viewer.GrayBtnT.active = true;
				Viewer.GrayArenaBtnT.active = true;
				Viewer.GrayRobBtnT.active = false;
				Viewer.ArenaPieceT.active = true;
				Viewer.RobPeiceT.active = false;
				Viewer.LeftBoxOpenT.active = false;
				Viewer.MiddleBoxOpenT.active = false;
				Viewer.RightBoxOpenT.active = false;
				Viewer.LeftBoxCloseT.active = true;
				Viewer.MiddleBoxCloseT.active = true;
				Viewer.RightBoxCloseT.active = true;
				Viewer.DarkT.active = false;
		}
		
		/// <summary>
		/// Applies the same reset as setArenaShow but shows the rob piece and the gray rob button.
		/// </summary>
		public void setRobShow ()
		{
				Viewer.BrightBtnT.active = false;
				Viewer.GrayBtnT.active = true;
				Viewer.GrayArenaBtnT.active = false;
				Viewer.GrayRobBtnT.active = true;
				Viewer.ArenaPieceT.active = false;
				Viewer.RobPeiceT.active = true;
				Viewer.LeftBoxOpenT.active = false;
				Viewer.MiddleBoxOpenT.active = false;
				Viewer.RightBoxOpenT.active = false;
				Viewer.LeftBoxCloseT.active = true;
				Viewer.MiddleBoxCloseT.active = true;
				Viewer.RightBoxCloseT.active = true;
		}
}
