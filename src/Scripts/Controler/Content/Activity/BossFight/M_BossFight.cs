/*
 * Runs the boss-fight activity screen. init wires the view's buttons to handlers, registers for
 * the server replies and socket broadcasts, then requests the activity info. Each reply handler
 * reads the "content" node and updates labels and shared fields such as FightStage, Fighting,
 * BossFightId and BossMaxHp, which later requests and damage maths depend on. Three countdowns run
 * once per second through InvokeRepeating; each subtracts the real time elapsed since a stored
 * timestamp from a server-supplied number of seconds. Destroy unregisters the same events, cancels
 * every invoke and releases the texture that init loaded.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SimpleJSON;

public class M_BossFight : ModelBase
{
		public V_BossFight Viewer;
		public C_BossFight Controler;
		//活动阶段状态
		private string FightStage = string.Empty;
		//是否战斗阶段
		private bool Fighting;
		//剩余时间
		private int RemainTime;
		//当前战斗ID
		private int BossFightId;
		//上次战斗ID
		private int LastFightId;
		//vip等级
		private int VipLevel;
		//排行条目控制器列表
		private List<C_BossFightRank> controlList;
		//排行数据
		private JSONArray rankList = new JSONArray ();
		//复活CD时间
		private int ReliveTime;
		//鼓舞CD时间
		private int BuffTime;
		//复活消耗金币数量
		private int ReliveCost;
		//能否战斗
		private bool canFight;
		//能否鼓舞
		private bool canBuff;
		//自动战斗
		private bool AutoFight;
		//暂存攻击BOSS的状态
		private bool AutoState;
		//Boss单次攻击伤害值
		private int BossDamage;
		//Boss单次攻击对象名字
		private string BossDamageName;
		//Boss剩余血量
		private int BossHp;
		//Boss最大血量
		private int BossMaxHp;
		//每场战斗鼓舞类型
		private string InspireType = string.Empty;
		//跳出记时
		private double ActivityBlank;
		/// <summary>
		/// Time.realtimeSinceStartup when the buff countdown was last started; getBuffColl
		/// subtracts it from the current time to get elapsed seconds.
		/// </summary>
		private double BuffBlank;
		/// <summary>
		/// Time.realtimeSinceStartup when the relive countdown was last started; getReliveTime uses
		/// it the same way against ReliveTime.
		/// </summary>
		private double FightBlank;

		/// <summary>
		/// Registers every reply and broadcast handler before getFightInfo sends the first request,
		/// and creates controlList before any rank reply can reach initRankList.
		/// </summary>
		public void init ()
		{
				//关闭界面按钮
				Viewer.Return.onClick.Add (new EventDelegate (this, "on_CloseBtn_click", new EventData (this, null)));
				//领取奖励界面
				Viewer.FinishComfirm.onClick.Add (new EventDelegate (this, "on_Finish_click", new EventData (this, null)));
				//上次排行
				Viewer.LatestRang.onClick.Add (new EventDelegate (this, "on_RankBtn_click", new EventData (this, null)));
				//关闭排行界面按钮
				Viewer.RankClose.onClick.Add (new EventDelegate (this, "on_RankBtn_close", new EventData (this, null)));
				//点击开始战斗按钮，刷新活动界面信息
				Viewer.StartFight.onClick.Add (new EventDelegate (this, "on_Start_click", new EventData (this, null)));
				//攻击Boss
				Viewer.FightBtn.onClick.Add (new EventDelegate (this, "on_Fight_click", new EventData (this, null, "Fight")));
				//点击复活按钮，花费金币复活
				Viewer.ReliveBtn.onClick.Add (new EventDelegate (this, "on_Fight_click", new EventData (this, null, "Relive")));
				// All three fight buttons share on_Fight_click; the string in each EventData
				// ("Fight", "Relive", "FightAuto") is what the handler compares to pick the
				// action.
				Viewer.FightAutoBtn.onClick.Add (new EventDelegate (this, "on_Fight_click", new EventData (this, null, "FightAuto")));
				//铜钱buff
				Viewer.CoinBtn.onClick.Add (new EventDelegate (this, "on_Addition_click", new EventData (this, null, "CoinAddition")));
				//金币buff
				Viewer.GoldBtn.onClick.Add (new EventDelegate (this, "on_Addition_click", new EventData (this, null, "GoldAddition")));
				//退出弹窗
				Viewer.ComfirmExit.onClick.Add (new EventDelegate (this, "on_Auto_exit", new EventData (this, null, "AutoExitComfirm")));
				//取消退出弹窗
				Viewer.CancleExit.onClick.Add (new EventDelegate (this, "on_Auto_exit", new EventData (this, null, "AutoExitCancle")));
				//取消退出弹窗
				Viewer.ExitClose.onClick.Add (new EventDelegate (this, "on_Auto_exit", new EventData (this, null, "AutoExitCancle")));
				//获得活动详细信息返回回掉
				EventCenter.instance ().asyn_add (this, "Php_35_1");
				//战斗
				EventCenter.instance ().asyn_add (this, "Php_35_2");
				//鼓舞返回
				EventCenter.instance ().asyn_add (this, "Php_35_3");
				//复活返回
				EventCenter.instance ().asyn_add (this, "Php_35_4");
				//获取排行返回
				EventCenter.instance ().asyn_add (this, "Php_35_5");
				//战斗结果返回
				EventCenter.instance ().asyn_add (this, "Php_35_6");
				//每人攻击结果socket广播
				EventCenter.instance ().asyn_add (this, "Socket_35_2");
				//获取活动状态变化socket广播
				EventCenter.instance ().asyn_add (this, "Socket_35_1");
				//鼓舞返回错误回调
				EventCenter.instance ().asyn_add (this, "Php_35_3_error");
				//初始化控制器对象列表
				controlList = new List<C_BossFightRank> ();
				//设置战斗状态
				canFight = true;
				//设置鼓舞状态
				canBuff = true;
				//自动战斗
				AutoFight = false;
				//初始化玩家数据
				initUserInfo ();
				//获取活动详细信息
				getFightInfo ();
				// Paired with ReleaseTexture("BossFight") in Destroy.
				SceneConfig.instance ().LoadTexture ("DialogHead/383", "BossFight");
		}

		//获取活动详细信息
		public void getFightInfo ()
		{
				// Sends code 35-1 with empty data; the reply carries bossinfo and prevbossinfo,
				// which Php_35_1 and initMainView read.
				JSONNode SendData = new JSONClass ();
				SendData ["code"] = "35-1";
				SendData ["data"] = string.Empty;
				_root.NetProxyInc.send_to_socket_php (SendData, true);
		}
		//攻击Boss
		public void bossAttack ()
		{
				JSONNode SendData = new JSONClass ();
				SendData ["code"] = "35-2";
				// In auto mode the attack goes straight to the server as 35-2 with bossfight_id
				// nested under "data", and the method returns early.
				if (AutoFight) {
						SendData ["data"] = new JSONClass ();
						SendData ["data"] ["bossfight_id"] = BossFightId + string.Empty;
						_root.NetProxyInc.send_to_socket_php (SendData, true);
						return;
				}
				// In manual mode round and bossfight_id sit at the top level, not under "data",
				// and the request goes to C_BattleProxy's get_data instead of the socket;
				// checkNextNode is then sent asynchronously.
				SendData ["round"].AsInt = 1;
				SendData ["bossfight_id"] = BossFightId + string.Empty;
				_root.MVCManagerInc.send ("C_BattleProxy", "get_data", SendData);
				EventCenter.instance ().asyn_send (this, "checkNextNode", null);
		}
		//鼓舞
		public void getInspire ()
		{
				JSONNode SendData = new JSONClass ();
				SendData ["code"] = "35-3";
				SendData ["data"] = new JSONClass ();
				SendData ["data"] ["bossfight_id"] = BossFightId + string.Empty;
				SendData ["data"] ["type"] = InspireType;
				_root.NetProxyInc.send_to_socket_php (SendData, true);
		}
		//复活
		public void getRelive ()
		{
				JSONNode SendData = new JSONClass ();
				SendData ["code"] = "35-4";
				SendData ["data"] = new JSONClass ();
				SendData ["data"] ["bossfight_id"] = BossFightId + string.Empty;
				_root.NetProxyInc.send_to_socket_php (SendData, true);
		}
		//获取排行
		public void getRankList ()
		{
				JSONNode SendData = new JSONClass ();
				SendData ["code"] = "35-5";
				//判断当前排行版是否是战斗阶段的，还是战斗结束后的排行结果
				if (FightStage == "inprogress") {
						SendData ["data"] ["bossfight_id"] = BossFightId + string.Empty;
				} else {
						SendData ["data"] ["bossfight_id"] = LastFightId + string.Empty;
				}
				_root.NetProxyInc.send_to_socket_php (SendData, true);
				// Releases the rows built the previous time the panel opened and empties
				// controlList, so the next initRankList starts at index 0 with an empty list.
				destroyItem ();
		}
		//获取战斗详细数据
		public void getBossFightInfo ()
		{
				JSONNode SendData = new JSONClass ();
				SendData ["code"] = "35-6";
				SendData ["data"] ["bossfight_id"] = BossFightId + string.Empty;
				_root.NetProxyInc.send_to_socket_php (SendData, true);
		}
		public void Php_35_1 (EventData e)
		{
				JSONNode recv_data = (e.Data as JSONNode) ["content"];
				string str = (string)recv_data ["bossinfo"];
				//bossinfo为null跳出方法
				if (str == "null") {
						SceneConfig.instance ().show_systemTips (_root.getLanguageByCode (10071));
						_root.MVCManagerInc.add_control_json (_root.MVCConfig ["Activity"]);
						return;
				}
				//初始化活动界面
				initMainView (e);
		}
		//自己战斗记录变更
		public void Php_35_2 (EventData e)
		{
				//解除战斗状态
				canFight = false;
				//初始化自己战斗记录
				initBossFightInfo (e);
				//是否是自动战斗回调
				if (!AutoFight) {
						//战斗返回结算
						auto_fight_reward (e);
				}
		}
		//刷新玩家货币、monster血量，挨打人战斗记录
		public void Php_35_3 (EventData e)
		{
				//刷新玩家的金钱
				refresh_Purse (e);
				// Shows a tip chosen from upgraderesult and bufftype before the record and boss
				// bar are refreshed.
				insprite_back (e);
				//初始化玩家战斗记录
				initBossFightInfo (e);
				//刷新Boss信息
				refreshFightInfo (e);
				//刷新玩家数据
				initUserInfo ();
		}
		//复活返回，刷新玩家货币和战斗记录
		public void Php_35_4 (EventData e)
		{
				//刷新玩家的金钱
				refresh_Purse (e);
				// The record is refreshed after the tip. ReliveTime is reset after
				// initBossFightInfo, so it overrides any cooldown that call read; on its next tick
				// getReliveTime sees no time left and sets canFight again.
				SceneConfig.instance ().show_systemTips (_root.getLanguageByCode (10072));
				//初始化玩家战斗记录
				initBossFightInfo (e);
				//刷新玩家数据
				initUserInfo ();
				//解除复活cd
				ReliveTime = 0;
		}
		//刷新排行列表
		public void Php_35_5 (EventData e)
		{
				JSONNode recv_data = (e.Data as JSONNode) ["content"];
				// Replaces the stored array; initRankList loops over its Count.
				rankList = recv_data ["ranklist"] as JSONArray;
				//初始化排行列表
				initRankList ();
		}
		//战斗结果返回
		public void Php_35_6 (EventData e)
		{
				//初始化玩家战斗记录
				initBossFightInfo (e);
				//初始化战斗结果
				fight_result_init (e);
		}
		//活动状态变化socket广播
		public void Socket_35_1 (EventData e)
		{
				//刷新活动状态
				initSocketData (e);
		}
		//每人攻击结果socket广播
		public void Socket_35_2 (EventData e)
		{
				//刷新Boss血量
				refresh_BossHp (e);
		}
		//鼓舞返回错误回调
		public void Php_35_3_error (EventData e)
		{
		}
		//初始化活动界面
		public void initMainView (EventData e)
		{
				//获取data
				JSONNode recv_data = (e.Data as JSONNode) ["content"];
				// prevbossinfo and its two arrays are only used in the "prepare" branch.
				JSONNode prevbossinfo = recv_data ["prevbossinfo"];
				JSONNode bossinfo = recv_data ["bossinfo"];
				JSONArray _LastBlood = prevbossinfo ["lastfight"] as JSONArray;
				JSONArray _LastThree = prevbossinfo ["frontthree"] as JSONArray;
				//获取boss当前状态
				string _status = (string)bossinfo ["status"];
				//boss准备中
//				defind bossfight status, "": "无此状态", "prepare": "准备中", "inprogress": "战斗", "finished : "已结束"
				if (_status + string.Empty == "prepare") {
						Fighting = false;
						// LastFightId is set only here; getRankList uses it in every stage except
						// "inprogress".
						FightStage = "prepare";
						LastFightId = prevbossinfo ["id"].AsInt;
						// The prepare layout puts the rank and return buttons at ±225, 330; the
						// fight layout uses ±265, 290.
						Viewer.LatestRang.transform.localPosition = new Vector3 (-225, 330, 0);
						Viewer.Return.transform.localPosition = new Vector3 (225, 330, 0);
						//提示文字
						Viewer.BossNameBottom.text = (string)bossinfo ["name"];

						Viewer.BossNameSmallOne.text = (string)bossinfo ["name"];
						// Builds one label from language strings and the boss name, with NGUI
						// [rrggbb] colour tags switching colour between parts.
						Viewer.BossNameSmallTwo.text = "[ffff00]" + _root.getLanguageByCode (10073) + "[ff00cc]" + (string)bossinfo ["name"] + "[ffff00]" + _root.getLanguageByCode (10074) + "[ff00cc]" + _root.getLanguageByCode (10075);
						//Boss等级和开始时间
						Viewer.NextMonsterLevel.text = (string)bossinfo ["level"];
						Viewer.StartTime.text = (string)bossinfo ["starthour"];
						//初始化首次击杀数据
						initKillInfo (_LastBlood, _LastThree);
						// Shows the group that holds the pre-start countdown; initSocketData hides
						// it again when the fight begins.
						Viewer.BeforTime.transform.parent.gameObject.SetActive (true);
						//初始化时间
						Viewer.BeforTime.text = "00:00:00";
						//拿到剩余时间
						RemainTime = bossinfo ["remainseconds"].AsInt;
						//拿到本地时间
						ActivityBlank = Time.realtimeSinceStartup;

						//每秒调用一次刷新时间的方法（－1）
						if (!IsInvoking ("getRemainTime")) {
								// The IsInvoking guard stops repeated 35-1 replies from stacking
								// extra repeating calls. Resetting RemainTime and ActivityBlank
								// retargets the invoke that is already running.
								InvokeRepeating ("getRemainTime", 0.0f, 1.0f);
						}
						//活动准备页
						Viewer.PrepareTime.gameObject.SetActive (true);
						//战斗阶段界面
						Viewer.DuringFight.gameObject.SetActive (false);
				} else if (_status == "inprogress") {
						// With Fighting true, formatTime writes to RemainTime instead of
						// BeforTime, and the fight buttons stop ignoring clicks.
						Fighting = true;
						FightStage = "inprogress";
						//调整按钮位置
						Viewer.LatestRang.transform.localPosition = new Vector3 (-265, 290, 0);
						Viewer.Return.transform.localPosition = new Vector3 (265, 290, 0);
						//拿到剩余时间
						RemainTime = bossinfo ["remainseconds"].AsInt;
						//存储当前活动ID
						BossFightId = bossinfo ["id"].AsInt;
						//拿到总血量
						BossMaxHp = bossinfo ["totalhp"].AsInt;
						//设置Boss数据
						Viewer.CampName.text = (string)bossinfo ["name"] + string.Empty;
						// BossMaxHp, set just above, is read by initBossFightInfo for the damage
						// percent and by refresh_BossHp for the bar, so both expect this branch to
						// have run first.
						Viewer.CampLevel.text = (string)bossinfo ["level"] + string.Empty;
						//拿到本地时间
						ActivityBlank = Time.realtimeSinceStartup;
						//每秒调用一次刷新时间的方法（－1）
						if (!IsInvoking ("getRemainTime")) {
								// This may find the prepare-stage invoke still running; it keeps
								// that invoke, which now counts down the fight's remaining
								// seconds.
								InvokeRepeating ("getRemainTime", 0.0f, 1.0f);
						}
						//Boss血量
						Viewer.BossHp.text = (string)bossinfo ["currenthp"] + "/" + (string)bossinfo ["totalhp"];
						// Bar width, e.g. currenthp 500 and totalhp 1000 gives 0.5 × 230 = 115;
						// the height stays 23.
						Viewer.BossHpSprite.SetDimensions (getDimensions (bossinfo ["currenthp"].AsFloat, bossinfo ["totalhp"].AsFloat, 230), 23);
						//活动准备页
						Viewer.PrepareTime.gameObject.SetActive (false);
						//战斗阶段界面
						Viewer.DuringFight.gameObject.SetActive (true);
						//拿到玩家在Boss战自己的战斗记录窗口
						getBossFightInfo ();
				} else if (_status == "finished") {
						// The finished stage only shows FinishPanel; running timers are left as
						// they are.
						FightStage = "finished";
						Fighting = false;
						//击杀死Boss后提示结算奖励
						Viewer.FinishPanel.gameObject.SetActive (true);
				}
		}
		//刷新玩家数据
		public void initUserInfo ()
		{
				// Copies copper, gold and strength from the shared _root.UserInfo into the top bar
				// labels.
				JSONNode UserInfo = _root.UserInfo;
				Viewer.PlayerCoins.text = (string)UserInfo ["copper"];
				Viewer.PlayerGold.text = (string)UserInfo ["gold"];
				Viewer.PlayerPower.text = (string)UserInfo ["strength"];
		}
		//初始化首次击杀数据
		public void initKillInfo (JSONArray _LastBlood, JSONArray _LastThree)
		{
				// The element at index 1 of lastfight is appended to a language string; if it is
				// missing or empty, a fallback string is shown.
				if (_LastBlood [1] != null && _LastBlood [1] != (string.Empty)) {
						Viewer.LatestBlood.text = _root.getLanguageByCode (10615) + (string)_LastBlood [1];
				} else {
						Viewer.LatestBlood.text = _root.getLanguageByCode (10614);

				}
				// Joins index 1 of each entry with "、" after a prefix, e.g. entries A, B, C give
				// prefix + "A、B、C"; a null array leaves the label unchanged.
				if (_LastThree != null) {
						int _Count = _LastThree.Count;
						string _Name = _root.getLanguageByCode (10613);
						for (int i = 0; i < _Count; i++) {
								_Name += (string)_LastThree [i] [1] + string.Empty;
								if (i != _Count - 1) {
										_Name += "、";
								}
						}
						Viewer.LatestWinner.text = _Name;
				}
		}
		//初始化排行列表
		public void initRankList ()
		{
				//初始化一个数据
				JSONNode RankInfo = new JSONClass ();

				//循环放置排行条目
				for (int i = 0; i < rankList.Count; i++) {
						// Row i sits at y = 218 − 115·i, so rows 0, 1, 2 land at 218, 103 and −12
						// under the scroll parent.
						RankInfo = rankList [i];
						//实例化、放置
						Transform GameObject = Instantiate (Viewer.BossFightRank) as Transform;
						Transform Parent = Viewer.FightRankScroll;
						GameObject.parent = Parent;
						GameObject.localPosition = new Vector3 (0, 218 - 115 * i, 0);
						GameObject.localScale = Vector3.one;

						//给预设挂载脚本
						C_BossFightRank _Controler = new C_BossFightRank ();
						//绑定脚本
						_Controler.Build (GameObject.gameObject, this.transform);
						//初始化数据
						_Controler.Modeler.setItemInfo (i, RankInfo);
						//加入列表
						controlList.Add (_Controler);
				}
		}
		//初始化个人战斗信息
		public void initBossFightInfo (EventData e)
		{
				//拿到data数据
				JSONNode recv_data = (e.Data as JSONNode) ["content"];
				//拿到玩家战斗记录
				JSONNode userbossfight = recv_data ["userbossfight"];
				//玩家的攻击次数
				Viewer.FightCount.text = (string)userbossfight ["attacks"];
				// Damage as a percentage of BossMaxHp, e.g. 2500 of 100000 gives 2.5, shown as
				// "2.50" by F2.
				float Percent = userbossfight ["damages"].AsFloat / BossMaxHp * 100;
				string percent = Percent.ToString ("F2");
				//玩家伤害
				Viewer.FightScore.text = (string)userbossfight ["damages"] + "(" + percent + "%)";
				//玩家排名
				Viewer.NowRank.text = (string)userbossfight ["ranking"] + string.Empty;
				//玩家复活消耗金币
				Viewer.ReliveCost.text = (userbossfight ["revivegolds"].AsInt + 10).ToString ();
				//玩家伤害加成
				Viewer.FightAddition.text = (string)userbossfight ["damagebuff"] + "%";
				//玩家复活状态
				if (userbossfight ["remainseconds"].AsInt > 0) {
						//开始离开开始战斗点得运算
						FightBlank = Time.realtimeSinceStartup;
						//计算再次战斗等待时间
						ReliveTime = userbossfight ["remainseconds"].AsInt;
						//再次战斗的剩余时间
						if (!IsInvoking ("getReliveTime")) {
								InvokeRepeating ("getReliveTime", 0.0f, 1.0f);
						}
				}
				//玩家鼓舞状态
				if (userbossfight ["buffremainseconds"].AsInt > 0) {
						//开始离开鼓舞点得运算
						BuffBlank = Time.realtimeSinceStartup;
						//剩余鼓舞时间
						BuffTime = userbossfight ["buffremainseconds"].AsInt;
						// getBuffColl clears canBuff while time remains; with no remaining buff
						// time the buff timer label is hidden.
						if (!IsInvoking ("getBuffColl")) {
								InvokeRepeating ("getBuffColl", 0.0f, 1.0f);
						}
				} else {
						Viewer.CoinTime.gameObject.SetActive (false);
				}
		}
		//初始化活动状态Socket广播数据
		public void initSocketData (EventData e)
		{
				//拿到data数据
				JSONNode recv_data = (e.Data as JSONNode) ["content"];
				// Socket broadcast of a stage change. On "inprogress" it only hides the pre-start
				// timer and shows StartFight; the fight panel appears after StartFight re-requests
				// 35-1.
				JSONNode bossinfo = recv_data ["bossinfo"];
				string _status = (string)bossinfo ["status"];
				if (_status == "inprogress") {
						Fighting = true;
						FightStage = "inprogress";
						Viewer.BeforTime.transform.parent.gameObject.SetActive (false);
						Viewer.StartFight.gameObject.SetActive (true);
				}
				// Clearing AutoFight stops the automatic attacks in getReliveTime, and Fighting
				// false makes that invoke cancel itself on its next tick.
				if (_status == "finished") {
						Fighting = false;
						AutoFight = false;
						FightStage = "finished";
						JSONArray LastBlood = bossinfo ["lastfight"] as JSONArray;
						// Picks the finish text: the index-1 name formatted into a language
						// string, or a fallback when missing or empty.
						if (LastBlood [1] != null && LastBlood [1] != string.Empty) {
								Viewer.FinishName.text = string.Format (_root.getLanguageByCode (10612), (string)LastBlood [1]);
						} else {
								Viewer.FinishName.text = _root.getLanguageByCode (10611);
						}
						Viewer.FinishPanel.gameObject.SetActive (true);
						// Requests the 35-6 record; fight_result_init, called from Php_35_6, fills
						// the reward fields now that the status is "finished".
						getBossFightInfo ();
				}
		}
		//刷新Boss血量数据
		public void refreshFightInfo (EventData e)
		{
				//拿到data数据
				JSONNode recv_data = (e.Data as JSONNode) ["content"];
				//Boss相关数据
				JSONNode bossinfo = recv_data ["bossinfo"];
				//Boss血量
				Viewer.BossHp.text = (string)bossinfo ["currenthp"] + "/" + (string)bossinfo ["totalhp"];
				// Reads bossinfo from the inspire reply and redraws the HP text and bar the same
				// way initMainView does.
				Viewer.BossHpSprite.SetDimensions (getDimensions (bossinfo ["currenthp"].AsFloat, bossinfo ["totalhp"].AsFloat, 230), 23);
		}

		//战斗事件响应
		public void on_Fight_click (EventData e)
		{
				//判断是否处于战斗状态
				if (!Fighting) {
						// Outside the fight stage every fight button is ignored.
						return;
				}
				//攻击
				if ((string)e.Data + string.Empty == "Fight" && canFight) {
						// A plain attack needs canFight, which Php_35_2 clears and getReliveTime
						// restores when the cooldown ends; relive has no such check.
						bossAttack ();
				}
				//复活
				if ((string)e.Data + string.Empty == "Relive") {
						getRelive ();
				}
				if ((string)e.Data + string.Empty == "FightAuto") {
						//拿到个人用户信息
						JSONNode UserInfo = _root.UserInfo;
						// Reads the VIP level from _root.UserInfo on each click; below 5 only a
						// tip is shown.
						VipLevel = UserInfo ["vip"].AsInt;
						//判断玩家vip等级
						if (VipLevel < 5) {
								//VIP5以上解锁一键战斗
								SceneConfig.instance ().show_systemTips (_root.getLanguageByCode (10079));
						} else if (!AutoFight) {
								SceneConfig.instance ().show_systemTips (_root.getLanguageByCode (10080));
								Viewer.FightAutoBtnText.text = _root.getLanguageByCode (10081);
								AutoFight = true;
								//自动战斗中断的状态，重新恢复自动战斗的状态
								if (ReliveTime == 0) {
										// Attacks at once only when no relive cooldown is pending;
										// otherwise getReliveTime attacks when the cooldown
										// reaches zero.
										bossAttack ();
								}
						} else {
								SceneConfig.instance ().show_systemTips (_root.getLanguageByCode (10082));
								Viewer.FightAutoBtnText.text = _root.getLanguageByCode (10083);
								// With AutoFight off again, later 35-2 replies go through
								// auto_fight_reward.
								AutoFight = false;
						}
				}
		}
		//鼓舞
		public void on_Addition_click (EventData e)
		{
				// InspireType keeps its last value between clicks.
				if ((string)e.Data + string.Empty == "CoinAddition") {
						InspireType = "copper";
				}
				if ((string)e.Data + string.Empty == "GoldAddition") {
						InspireType = "gold";
				}
				//铜钱鼓舞
				if (canBuff && InspireType == "copper") {
						// A copper inspire is blocked while canBuff is false during the buff
						// countdown; a gold inspire is sent regardless.
						getInspire ();
				}
				//金币鼓舞
				if (InspireType == "gold") {
						getInspire ();
				}
		}
		//鼓舞返回
		public void insprite_back (EventData e)
		{
				JSONNode recv_data = (e.Data as JSONNode) ["content"];
				// upgraderesult picks the tip: when true, the tip depends on whether bufftype is
				// "gold"; when false, a third tip is shown.
				bool Buff = recv_data ["upgraderesult"].AsBool;
				string BuffType = (string)recv_data ["bufftype"];
				if (Buff) {
						if (BuffType == "gold") {
								SceneConfig.instance ().show_systemTips (_root.getLanguageByCode (10352));
						} else {
								SceneConfig.instance ().show_systemTips (_root.getLanguageByCode (10353));
						}
				} else {
						SceneConfig.instance ().show_systemTips (_root.getLanguageByCode (10354));
				}
		}
		//排行按钮
		public void on_RankBtn_click (EventData e)
		{
				// Opens the panel first; rows are built when the Php_35_5 reply arrives.
				Viewer.RankPanel.gameObject.SetActive (true);
				getRankList ();
		}
		//点击请求刷新活动
		public void on_Start_click (EventData e)
		{
				getFightInfo ();
		}
		//刷新玩家货币
		public void refresh_Purse (EventData e)
		{
				JSONNode ret_data = (e.Data as JSONNode) ["content"];
				JSONNode purse = ret_data ["purse"];
				// Passes the reply's purse node to _root.RefreshPurse.
				_root.RefreshPurse (purse);
		}
		//刷新Boss的血量
		public void refresh_BossHp (EventData e)
		{
				JSONNode recv_data = (e.Data as JSONNode) ["content"];
				// Broadcast of someone's hit: the bar uses the broadcast currenthp against the
				// BossMaxHp stored from the last in-progress info.
				BossDamage = recv_data ["damage"].AsInt;
				BossDamageName = (string)recv_data ["nickname"] + string.Empty;
				BossHp = recv_data ["currenthp"].AsInt;
				Viewer.BossHp.text = BossHp + "/" + BossMaxHp;
				Viewer.BossHpSprite.SetDimensions (getDimensions (BossHp, BossMaxHp, 230), 23);
				// Spawns a floating damage number for this hit.
				boss_Drop (BossDamage, BossDamageName);
		}
		//Boss受击后飘数字
		private void boss_Drop (int Damage, string Name)
		{
				Transform GameObject = Instantiate (Viewer.BossDrop) as Transform;
				Transform Parent = Viewer.BossDropParent;
				GameObject.parent = Parent;
				// Random.Range with ints excludes the maximum, so x falls in [-140, 139] and y in
				// [-100, 99].
				GameObject.localPosition = new Vector3 (UnityEngine.Random.Range (-140, 140), UnityEngine.Random.Range (-100, 100), 0);
				GameObject.localScale = new Vector3 (1, 1, 1);
		
		
				//给预设挂载脚本
				C_BossDrop _Controler = new C_BossDrop ();
				//绑定脚本
				_Controler.Build (GameObject.gameObject, this.transform);
				//初始化数据
				_Controler.Modeler.init (BossDamage + string.Empty, BossDamageName);
		}
		//关闭活动界面
		public void on_CloseBtn_click (EventData e)
		{
				//活动战斗界面退出时，判断自动战斗是否开启
				if (AutoFight) {
						// With auto fight on, leaving goes through the ExitFight confirmation;
						// otherwise the Activity config loads immediately.
						Viewer.ExitFight.gameObject.SetActive (true);
				} else {
						_root.MVCManagerInc.add_control_json (_root.MVCConfig ["Activity"]);
				}
		}
		//自动战斗离开弹窗
		public void on_Auto_exit (EventData e)
		{
				// Confirm leaves for Activity; both the cancel and close buttons send
				// "AutoExitCancle" and only hide the popup.
				if ((string)e.Data + string.Empty == "AutoExitComfirm") {
						_root.MVCManagerInc.add_control_json (_root.MVCConfig ["Activity"]);
				}
				if ((string)e.Data + string.Empty == "AutoExitCancle") {
						Viewer.ExitFight.gameObject.SetActive (false);
				}
		}
		//离开boss战前结算奖励
		public void fight_result_init (EventData e)
		{
				//拿到data数据
				JSONNode recv_data = (e.Data as JSONNode) ["content"];
				//拿到Boss的状态
				string BossStatus = (string)recv_data ["bossinfo"]["status"];
				// Returns unless the boss status is "finished", so 35-6 replies during the fight
				// only update the record through initBossFightInfo.
				if(BossStatus != "finished"){
						return;
				}
				//获得个人Boss战的数据
				JSONNode userbossfight = recv_data ["userbossfight"];
				//获得战斗排名
				int Rank = userbossfight ["ranking"].AsInt;
				//获得战斗伤害
				int Damage = userbossfight ["damages"].AsInt;
				// Damage shows as a plain number; the rank is substituted for "$X$" in a language
				// string.
				Viewer.FinishAttack.text = Damage + string.Empty;
				Viewer.FinishRank.text = _root.getLanguageByCode (10084).Replace ("$X$", Rank + string.Empty);
				//拿到奖励物品数据
				string rewarddata = (string)recv_data ["rewarddata"];
				// Splits rewarddata on ',' and then each of the first two entries on '|', taking
				// index 2 of each, e.g. "a|b|500,c|d|20" gives coin "500" and prestige "20".
				string[] Reward = rewarddata.Split (',');
				//铜钱
				string coin = Reward [0].Split ('|') [2];
				//声望
				string prestige = Reward [1].Split ('|') [2];
				//铜钱和声望显示
				Viewer.FinishCoins.text = coin;
				Viewer.FinishPrestige.text = prestige;

		}
		//点击一键战斗后的回调
		public void auto_fight_reward (EventData e)
		{
				//拿到data
				JSONNode RewardData = (e.Data as JSONNode) ["content"] ["rewards"];
				//初始化VO模型
				global::RewardData _data = new global::RewardData ();
				//主要刷新伤害数据
				_data.init (_root, RewardData);
		}
		//确认
		public void on_Finish_click ()
		{
				// Loads the Activity config, as the close and exit handlers do.
				_root.MVCManagerInc.add_control_json (_root.MVCConfig ["Activity"]);
		}
		//关闭Rank界面
		public void on_RankBtn_close (EventData e)
		{
				//禁止显示排行面板
				Viewer.RankPanel.gameObject.SetActive (false);
		}
		//计时(50)
		public void getRemainTime ()
		{
				//剩余时间
				if (RemainTime - (int)(Time.realtimeSinceStartup - ActivityBlank) > 0) {
						//拿到小时
						int hours = (RemainTime - (int)(Time.realtimeSinceStartup - ActivityBlank)) / 3600;
						//拿到分钟
						int min = (RemainTime - (int)(Time.realtimeSinceStartup - ActivityBlank) - hours * 3600) / 60;
						//拿到秒
						int second = (RemainTime - (int)(Time.realtimeSinceStartup - ActivityBlank) - hours * 3600 - min * 60);
						//格式化时间格式，并赋值
						formatTime (hours, min, second);
				} else {
						// At zero the label keeps its last text; this invoke is never cancelled
						// here, only by CancelInvoke in Destroy.
						return;
				}
		}
		//复活按钮计时
		public void getReliveTime ()
		{
				// Outside the fight stage the button text is reset and this invoke cancels itself.
				if (!Fighting) {
						Viewer.FightBtnText.text = _root.getLanguageByCode (10111);
						CancelInvoke ("getReliveTime");
						return;
				}
				if (ReliveTime - (int)(Time.realtimeSinceStartup - FightBlank) > 0) {
						int second = ReliveTime - (int)(Time.realtimeSinceStartup - FightBlank);
						// Pads one-digit seconds, e.g. 7 shows "00:00:07".
						if (second > 9) {
								Viewer.FightBtnText.text = "00:00:" + second;
						} else {
								Viewer.FightBtnText.text = "00:00:0" + second;
						}
				} else {
						// The invoke is not cancelled here, so this branch repeats each second
						// after the cooldown until a new remainseconds restarts the countdown or
						// Fighting turns false.
						canFight = true;
						Viewer.FightBtnText.text = _root.getLanguageByCode (10111);
						if (AutoFight) {
								bossAttack ();
						}
				}
		}
		//增益计时
		public void getBuffColl ()
		{
				//剩余鼓舞时间
				if (BuffTime - (int)(Time.realtimeSinceStartup - BuffBlank) > 0) {
						// canBuff stays false while the buff countdown runs, which blocks copper
						// inspires in on_Addition_click.
						canBuff = false;
						Viewer.CoinTime.gameObject.SetActive (true);
						int second = BuffTime - (int)(Time.realtimeSinceStartup - BuffBlank);
						if (second > 9) {
								Viewer.CoinTime.text = "00:00:" + second;
						} else {
								Viewer.CoinTime.text = "00:00:0" + second;
						}
				} else {
						// On expiry it returns before the Fighting check, so the invoke keeps
						// running and keeps re-entering this branch.
						canBuff = true;
						Viewer.CoinTime.gameObject.SetActive (false);
						return;
				}
				// Only reached while time remains; leaving the fight stage hides the label and
				// stops this invoke.
				if (!Fighting) {
						Viewer.CoinTime.gameObject.SetActive (false);
						CancelInvoke ("getBuffColl");
				}
		}
		//时间戳转换时间格式
		public void formatTime (int hours, int min, int second)
		{
				// Pads each part to two digits, e.g. 1, 2, 5 gives "01", "02", "05"; an hour value
				// of 100 or more prints all its digits.
				string _hours;
				if (hours < 10) {
						_hours = "0" + hours;
				} else {
						_hours = hours + string.Empty;
				}
				string _min;
				if (min < 10) {
						_min = "0" + min;
				} else {
						_min = min + string.Empty;
				}
				string _second;
				if (second < 10) {
						_second = "0" + second;
				} else {
						_second = second + string.Empty;
				}
				// One method serves both countdowns; Fighting decides whether the fight or the
				// pre-start label is written.
				if (Fighting) {
						Viewer.RemainTime.text = _hours + ":" + _min + ":" + _second;
				} else {
						Viewer.BeforTime.text = _hours + ":" + _min + ":" + _second;
				}
		}
		//Boss血量显示
		public int getDimensions (float NowHp, float MaxHp, int Width)
		{
				//计算比例
				float _dimentions = NowHp / MaxHp;
				// The ratio is capped at 1, so HP above the maximum fills the bar exactly.
				if (_dimentions > 1) {
						_dimentions = 1;
				}
				//拿到进度条宽度长度
				float _width = _dimentions * Width;
				//判断和最小长度
				return (_width < 36) ? 36 : Mathf.FloorToInt (_width);
		}
		//销毁玩家列表
		public void destroyItem ()
		{
				//排行条目控制器
				C_BossFightRank _itemControlMedal;
				//循环释放每个排行条目脚本对象的生命周期
				for (int i = 0; i < controlList.Count; i++) {
						// Each row's Destroy unregisters that row's Php_18_20 listener.
						_itemControlMedal = controlList [i];
						_itemControlMedal.Destroy ();
				}
				//销毁脚本容器
				controlList.Clear ();
		}

		public void Destroy ()
		{
				// Removes the same nine events that init registered, so a destroyed model no
				// longer gets replies.
				EventCenter.instance ().remove (this, "Php_35_1");
				//战斗返回
				EventCenter.instance ().remove (this, "Php_35_2");
				//鼓舞返回
				EventCenter.instance ().remove (this, "Php_35_3");
				//复活返回
				EventCenter.instance ().remove (this, "Php_35_4");
				//获取排行返回
				EventCenter.instance ().remove (this, "Php_35_5");
				//战斗结果返回
				EventCenter.instance ().remove (this, "Php_35_6");
				//每人攻击结果socket广播
				EventCenter.instance ().remove (this, "Socket_35_2");
				//获取活动状态变化socket广播
				EventCenter.instance ().remove (this, "Socket_35_1");
				//鼓舞返回错误回调
				EventCenter.instance ().remove (this, "Php_35_3_error");
				// Stops every repeating timer on this component (the remaining-time, relive and
				// buff countdowns).
				this.CancelInvoke ();
				SceneConfig.instance ().ReleaseTexture ("BossFight");
		}
}
