/*
 * Runs a limited-time lottery wheel screen. init hooks the viewer buttons, listens for the
 * "Php_38_20" reply and sends an init request. Replies refresh the cost and the countdowns; the
 * init reply also builds the prize grid, the ranking and the reward tips. A spin reply stores the
 * results and sets runState to 1, so Update animates the selector until it lands on resultNum.
 * rewardwindow then resets runState to 0 and shows the rewards. Destroy removes the listener that
 * init added.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class M_LimitLottery : ModelBase
{
		public V_LimitLottery Viewer;
		public C_LimitLottery Controler;

		/// <summary>
		/// Remembers which request was sent last, so that Php_38_20 can tell an init reply from a
		/// spin reply.
		/// </summary>
		private RequestType nowType;
		private RewardData reward;
		private JSONArray scoreRankData;
		private JSONArray rewardTipsData;
		private JSONNode rewardsData;

		private int cost;
		private int freeTimes;
		private int activityTimes;
		private bool freeStatus;

		public int resultNum;
		/// <summary>
		/// 0 means idle, 1 means the selector is animating in Update, and 2 means it has landed and
		/// is waiting for rewardwindow; close, help and spin clicks are refused while this is not
		/// 0.
		/// </summary>
		public int runState;//奖励请求状态
		private int mod;

		/// <summary>
		/// Local positions of the 3x3 grid, where entry i uses column i % 3 and row i / 3; for
		/// example, index 5 sits at x -8, y 47.
		/// </summary>
		private int[] itemPosX = new int[] {-219, -113, -8};
		private int[] itemPosY = new int[] {157, 47, -57};

		/// <summary>
		/// count is a frame counter, the selector moves every rate frames, and maxRate counts
		/// moves; each time maxRate passes 20, rate grows and the wheel slows.
		/// </summary>
		private int count = 1;
		public int rate = 2;
		public int maxRate = 10;
	
		public void init ()
		{
				Viewer.CloseBtn.onClick.Add (new EventDelegate (this, "on_close_click", new EventData (this)));
				Viewer.RunOneBtn.onClick.Add (new EventDelegate (this, "on_RunOneBtn_click", new EventData (this)));
				Viewer.RunTenBtn.onClick.Add (new EventDelegate (this, "on_RunTenBtn_click", new EventData (this)));

				// One handler serves all three help buttons, and the bool in EventData chooses
				// whether to show or hide the panel.
				Viewer.HelpBtn.onClick.Add (new EventDelegate (this, "on_HelpBtn_click", new EventData (this, null, true)));
				Viewer.HelpCloseBtn.onClick.Add (new EventDelegate (this, "on_HelpBtn_click", new EventData (this, null, false)));
				Viewer.HelpConfirmBtn.onClick.Add (new EventDelegate (this, "on_HelpBtn_click", new EventData (this, null, false)));

				EventCenter.instance ().asyn_add (this, "Php_38_20");
				send_server (RequestType.init);
		}
	
		public void Destroy ()
		{
				EventCenter.instance ().remove (this, "Php_38_20");
		}

		//返回上一页
		public void on_close_click (EventData e)
		{
				if (runState != 0) {
						SceneConfig.instance ().show_systemTips (_root.getLanguageByCode (10573)); //翻牌过程中不能离开当前界面
						return;
				}

				_root.MVCManagerInc.add_control_json (_root.MVCConfig ["Home"]);
		}

		public void on_HelpBtn_click (EventData e)
		{
				if (runState != 0) {
						SceneConfig.instance ().show_systemTips (_root.getLanguageByCode (10573)); //翻牌过程中不能离开当前界面
						return;
				}

				// The bool comes from the EventData built for this button in init.
				bool show = (bool)(e.Data);
				Viewer.HelpObj.SetActive (show);
		}

  
		//请求抽卡
		private enum RequestType
		{
				init = 1, //数据初始化
				free = 2, //免费
				gold = 3, //花钻石
		}

		private void send_server (RequestType mType, int count = 1)
		{
				nowType = mType;
				SimpleJSON.JSONNode param = new SimpleJSON.JSONClass ();
				param ["data"] = new SimpleJSON.JSONClass ();
				param ["code"] = "38-20";
				// count is 10 only for the ten-spin button; every other request uses the default
				// of 1.
				param ["data"] ["type"].AsInt = (int)nowType;
				param ["data"] ["count"].AsInt = count;
				_root.NetProxyInc.send_to_socket_php (param, true);
		}

		public void Php_38_20 (EventData e)
		{
				JSONNode serData = (e.Data as JSONNode) ["content"];


				//消耗
				cost = serData ["cost"].AsInt;
				//转盘次数
				freeTimes = serData ["freeremaintime"].AsInt;
				//是否免费
				freeStatus = serData ["freestatus"].AsBool;
				//活动倒计时
				activityTimes = serData ["remaintime"].AsInt;

				Viewer.CostGold.text = cost.ToString () + _root.getLanguageByCode (10579); //金币
				Viewer.Scores.text = _root.getLanguageByCode (10578) + serData ["ranklist"] ["my"] ["score"].Value;         //我的积分：

				// Checking IsInvoking keeps a second repeating timer from starting on later
				// replies; the running timers pick up the new freeTimes and activityTimes values.
				if (!IsInvoking ("activityTimesCountDown")) {
						InvokeRepeating ("activityTimesCountDown", 0, 1);
				}

				if (!IsInvoking ("freeTimesCountDown")) {
						InvokeRepeating ("freeTimesCountDown", 0, 1);
				}


				// An init reply fills the lists at once, while a spin reply holds them until the
				// animation lands and rewardwindow shows them.
				if (nowType == RequestType.init) {
						//构建奖品展示道具
						initItemList (serData ["rewarddata"] as JSONArray);
            
						//积分排行
						setScoreRank (serData ["ranklist"] ["top"] as JSONArray);
            
						//奖励提示
						setRewardTips (serData ["rewardlist"] as JSONArray);
				} else {
						scoreRankData = serData ["ranklist"] ["top"] as JSONArray;
						rewardTipsData = serData ["rewardlist"] as JSONArray;
						rewardsData = serData ["rewards"];
                
						_root.RefreshPurse (serData ["purse"]);
                
						// These values restart the animation: at rate 8 the selector moves once
						// every 8 frames.
						rate = 8;
						maxRate = 10;
						resultNum = serData ["index"].AsInt;
						runState = 1;
				}
                
				// Sets the red-dot flag from the server's free status, then broadcasts it with
				// redTipsInfo.
				if (freeStatus) {
						_root.RedModeulesInfo ["limitrotary"].AsInt = 1;
				} else {
						_root.RedModeulesInfo ["limitrotary"].AsInt = 0;
				}
                
				EventCenter.instance ().asyn_send (this, "redTipsInfo");
		}

		private IEnumerator rewardwindow ()
		{
				// Waits half a second after landing before spinning is allowed again and the
				// reward window opens.
				yield return new WaitForSeconds (0.5f);
				runState = 0;//收到服务器消息
                
				reward = new RewardData ();
				reward.init (_root, rewardsData);
                
				// The reward window is placed under the viewer at its origin, and its controller
				// is registered with the MVC manager before being built and given the rewards.
				Transform tempMc = Instantiate (Viewer.RewardMC) as Transform;
				tempMc.parent = Viewer.transform;
				tempMc.localPosition = Vector3.zero;
				tempMc.localScale = Vector3.one;
                
				C_RewardWindow rewardControl = new C_RewardWindow ();
				_root.MVCManagerInc.add_control ("C_RewardWindow", rewardControl);
				rewardControl.Build (tempMc.gameObject, transform);
				rewardControl.Modeler.setInfo (reward);
                
				//显示积分提示
				setScoreRank (scoreRankData);
                
				//显示奖励提示
				setRewardTips (rewardTipsData);
		}

		//初始化活动倒计时
		public void activityTimesCountDown ()
		{
				// The value is checked before it is decremented, so the label shows the current
				// seconds; at 0 it clears the label and stops the timer.
				if (activityTimes == 0) {
						Viewer.ActivityTimes.text = string.Empty;
						CancelInvoke ("activityTimesCountDown");
				} else {
						Viewer.ActivityTimes.text = StringUtil.getFormatTimeCN (activityTimes);                        
				}
				activityTimes -= 1;
		}

		public void freeTimesCountDown ()
		{
				// When the free countdown reaches 0, freeStatus is set, so the next single spin is
				// sent as a free request.
				if (freeTimes == 0) {
						Viewer.FreeTimes.text = _root.getLanguageByCode (10577);                        //本次免费
						freeStatus = true;
						CancelInvoke ("freeTimesCountDown");
				} else {
						Viewer.FreeTimes.text = _root.getLanguageByCode (10576) + StringUtil.getFormatTime (freeTimes); //距离下次免费：
				}
				freeTimes -= 1;
		}

		//转盘十次
		public void on_RunTenBtn_click (EventData e)
		{
				if (runState != 0) {
						SceneConfig.instance ().show_systemTips (_root.getLanguageByCode (10573)); //翻牌过程中不能离开当前界面
						return;
				}
				// Ten spins are always sent as a gold request, even when a free spin is available.
				send_server (RequestType.gold, 10);                                                                                                             
		}

		//转盘一次
		public void on_RunOneBtn_click (EventData e)
		{
				if (runState != 0) {
						SceneConfig.instance ().show_systemTips (_root.getLanguageByCode (10573)); //翻牌过程中不能离开当前界面
						return;
				}

				if (freeStatus) {
						send_server (RequestType.free);
				} else {
						send_server (RequestType.gold);
				}
		}

		//设置排名
		private void setScoreRank (JSONArray _rankList)
		{
				Viewer.ScoreRankInfo.Clear ();

				int len = _rankList.Count;
				// $X$ is the 1-based rank, $Name$ is the gender-colored nickname and $Num$ is the
				// score.
				string temp = _root.getLanguageByCode (10575);                  //[0095FF]$X$、[-]$Name$ 在活动中勇夺[FFF40C]$Num$[-]积分

				string t1, userName;

				for (int i = 0; i < len; i++) {
						userName = HeroUtil.getUserNameColor (_rankList [i] ["userinfo"] ["gender"].AsInt) + _rankList [i] ["userinfo"] ["nickname"].Value;
						t1 = temp.Replace ("$X$", (i + 1).ToString ()).Replace ("$Name$", userName).Replace ("$Num$", _rankList [i] ["score"].Value);
						Viewer.ScoreRankInfo.Add (t1); 
				}
		}

		//设置奖励提示
		private void setRewardTips (JSONArray _rewardList)
		{
				int len = _rewardList.Count;
				Viewer.RewardInfo.Clear ();

				string temp = _root.getLanguageByCode (10574);                  //恭喜xx
				for (int i = 0; i < len; i++) {
						// The nickname goes into $X$ of the template, and the reward name, colored
						// by its level, is added at the end.
						string t1 = temp.Replace ("$X$", _rewardList [i] ["nickname"].Value) + getRewardName (_rewardList [i] ["rewardinfo"].Value);
						Viewer.RewardInfo.Add (t1); 
				}
		}

		private string getRewardName (string _reward)
		{
				// Turns the reward string into item info; its color level chooses the color prefix
				// put before the name.
				JSONNode rwdData = StringUtil.getRewardInfo (_root, _reward);
				int colorLevel = rwdData ["mInfo"] ["color"].AsInt;
				string name = ColorBgUtil.getNameColorBgIndex (colorLevel) + rwdData ["name"].Value;
				return name;
		}
        
		private void Update ()
		{
				// Example from rate 8 and maxRate 10: after 11 moves maxRate reaches 21, so rate
				// becomes 9 and maxRate drops by 10 - 4 to 15. After 6 more moves rate becomes 10,
				// and after 5 more rate becomes 11 and the selector lands, which makes 22 moves in
				// all.
				if (runState == 1) {
						count++;
						if (count % rate == 0) {
								mod = UnityEngine.Random.Range (0, 3);
								maxRate++;
								if (maxRate > 20) {
										rate++;
										maxRate -= 10 - rate / 2;
								} 

								if (rate > 10) {
										runState = 2;
										// Landing uses the same index mapping as initItemList, so
										// the selector stops on the prize the server chose.
										Viewer.SelectObj.localPosition = new Vector3 (itemPosX [resultNum % 3], itemPosY [resultNum / 3] - 7, 0);
										StartCoroutine (rewardwindow ());
								} else {
										// While spinning, the column and the row are picked at
										// random, each on its own.
										Viewer.SelectObj.localPosition = new Vector3 (itemPosX [mod], itemPosY [UnityEngine.Random.Range (0, 3) % 3] - 7, 0);
								}
						}
				}
		}

		//初始化9个获取道具(道具9选1转盘奖励展示)
		private void initItemList (JSONArray dataList)
		{
				Transform t; 
				Transform parent = Viewer.transform;
				// The position tables give places for nine entries, indexes 0 to 8; each entry's
				// object is named after its index.
				for (int i = 0; i < dataList.Count; i++) {
						int x = i % 3;
						int y = i / 3;

						t = Instantiate (Viewer.RewardItem) as Transform;
						t.name = i.ToString ();
						t.parent = parent;
						t.localPosition = new Vector3 (itemPosX [x], itemPosY [y], 0);
						t.localScale = new Vector3 (0.9f, 0.9f, 0.9f);
 
						C_CommonIcon ci = new C_CommonIcon ();
						ci.Build (t.gameObject, transform);
						ci.Modeler.setRewardInfo (dataList [i] ["rewards"].Value);
				}
		}                
}
