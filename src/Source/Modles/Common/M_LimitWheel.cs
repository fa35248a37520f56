/*
 * Runs a limited-time prize wheel. init sends request 38-25 with type init, and every reply
 * arrives in Php_38_25, which refreshes the cost, the activity period and a per-second countdown.
 * An init reply lays out the reward icons in a ring and records their positions. A spin reply
 * stores the rewards and the target index and sets runState to 1. Update then steps the selector
 * around the ring, slowing down until it lands on the target, and rewardwindow shows the prize and
 * unlocks the start button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using SimpleJSON;

public class M_LimitWheel : ModelBase
{
	public V_LimitWheel Viewer;
	public C_LimitWheel Controler;

	/// <summary>
	/// Cell positions in creation order; Update indexes this list from 0 to 15 and at resultNum, so
	/// the ring needs at least 16 cells.
	/// </summary>
	private List<Vector3> tmpPos;
	private RequestType nowType;
	private RewardData reward;

	private JSONArray scoreRankData;
	private JSONArray rewardTipsData;
	private JSONNode rewardsData;

	private int cost;
	private int freeTimes;
	private int activityTimes;
	private bool freeStatus;
	private int remainsTime;

	private int startIndex;
	public int resultNum;
	/// <summary>
	/// 0 means idle, 1 means spinning in Update, and 2 means landed and waiting for rewardwindow,
	/// which sets it back to 0.
	/// </summary>
	public int runState;

	/// <summary>
	/// Top-left cell of the ring; with a spacing of 105, the ring spans from (-210, 290) to (210,
	/// -130).
	/// </summary>
	private int x = -210;//x起始位置
	private int y = 290;//y起始位置
	private int xOffset = 105;//间隔位置
	private int yOffset = 105;//间隔位置

	private int count = 1;
	public int speed = 2;
	public int maxSpeed = 10;

	private int mod;
	/// <summary>
	/// A spin runs for more than cycle + 8 frames, and after that it stops only when the selector
	/// reaches resultNum.
	/// </summary>
	private int cycle = 160;
	private int rollTimes;
	private int currentIndex;
	private int limitSpeed = 150;
	
	public void init()
	{
		tmpPos = new List<Vector3> ();
		Viewer.startBtn.onClick.Add(new EventDelegate (this, "on_StartBtn_Click",new EventData(this, null, false)));

		EventCenter.instance().asyn_add(this, "Php_38_25");

		send_server(RequestType.init);
	}

	public void Destroy()
	{
		EventCenter.instance().remove(this, "Php_38_25");
	}

	public void on_StartBtn_Click(EventData e)
	{
		if (cost > _root.UserInfo["gold"].AsInt) {
			_root.showGuideRecharge();
			return;
		}
		Viewer.startBtn.gameObject.GetComponent<UIButton>().enabled = false;
		Viewer.startBtn.gameObject.GetComponent<UIButton>().isEnabled = false;
		Viewer.startBtn.gameObject.GetComponent<BoxCollider>().enabled = false;
		Viewer.startBtn.gameObject.GetComponent<UISprite>().color = Color.blue;

		// A click during a spin leaves the button disabled; rewardwindow re-enables it after the
		// spin lands.
		if (runState != 0) {
			return;
		}
		send_server(RequestType.gold);
	}
	
	void send_server (RequestType mType, int count = 1)
	{
		// Php_38_25 reads nowType to tell an init reply from a spin reply.
		nowType = mType;
		JSONNode sendInfo = new JSONClass ();
		sendInfo ["data"] = new JSONClass ();

		sendInfo ["code"] = "38-25";
		sendInfo ["data"] ["type"].AsInt = (int)nowType;
		sendInfo ["data"] ["count"].AsInt = count;

		_root.NetProxyInc.send_to_socket_php (sendInfo, true);
	}

	public void Php_38_25(EventData e)
	{
		JSONNode content = (e.Data as JSONNode) ["content"];
		long startTime = content["starttime"].AsInt;
		long endTime = content["endtime"].AsInt;
		
		DateTime curTime = DateTime.Now;
		// Both operands are in local time, so this gives seconds since the Unix epoch, and
		// remainsTime becomes the seconds left until endtime.
		long nowTimeStamp = (long)(curTime - new DateTime (1970, 1, 1, 0, 0, 0, 0).ToLocalTime ()).TotalSeconds;
		remainsTime = (int)(endTime - nowTimeStamp);
		// The guard keeps later replies from starting a second countdown.
		if (remainsTime > 0 && !IsInvoking("remainCountTime")) {
			InvokeRepeating("remainCountTime",0,1);
		}
		setActivityTime(startTime, endTime);

		cost = content["cost"].AsInt;
		Viewer.costKC.text = cost.ToString();

		if (nowType == RequestType.init) {
			initItemList(content["rewarddata"] as JSONArray);
		} else {
			rewardsData = content["rewards"];
			_root.RefreshPurse(content["purse"]);

			// Resetting speed and maxSpeed restarts the slowdown, traced in Update, for every
			// spin; setting runState hands control to Update.
			speed = 3;
			maxSpeed = 10;
			resultNum = content ["index"].AsInt;
			runState = 1;
		}
	}

	IEnumerator rewardwindow ()
	{
		yield return new WaitForSeconds (0.5f);

		runState = 0;

		JSONNode reward = rewardsData;
		RewardData rd = new RewardData();
		rd.init(_root, reward);

		Transform tempMc = Instantiate(Viewer.RewardMC) as Transform;
		tempMc.parent = Viewer.transform;
		tempMc.localPosition = Vector3.zero;
		tempMc.localScale = Vector3.one;

		C_RewardWindow rewardControl = new C_RewardWindow ();
		_root.MVCManagerInc.add_control ("C_RewardWindow", rewardControl);
		rewardControl.Build (tempMc.gameObject, transform);
		rewardControl.Modeler.setInfo (rd);

		Viewer.startBtn.gameObject.GetComponent<UIButton> ().enabled = true;
		Viewer.startBtn.gameObject.GetComponent<UIButton> ().isEnabled = true;
		Viewer.startBtn.gameObject.GetComponent<BoxCollider> ().enabled = true;
		Viewer.startBtn.gameObject.GetComponent<UISprite> ().color = Color.white;
	}

	void Update ()
	{
		if (runState == 1) {
			rollTimes ++;
			if (rollTimes > cycle + 8 && currentIndex == resultNum) {
				runState = 2;
				Viewer.SelectObj.localPosition = tmpPos [resultNum];
				StartCoroutine (rewardwindow ());
				currentIndex = resultNum;
				rollTimes = 0;
				speed = 3;
			} else {
				// The selector takes one step every speed frames. maxSpeed rises by one per step,
				// and once it passes 30, speed also grows by one per step. Starting from speed 3
				// and maxSpeed 10, the first 21 steps come every 3 frames; after that speed
				// becomes 4, 5 and so on, so the steps thin out.
				if (rollTimes % speed == 0) {
					currentIndex ++;
					// The index wraps after 15, which makes a 16-cell loop.
					if (currentIndex > 15) {
						currentIndex = 0;
					}
					Viewer.SelectObj.localPosition = tmpPos [currentIndex];
					
					maxSpeed ++;
					if (maxSpeed > 30) {
						speed ++;
					}
				}
			}
		}
	}

	void setActivityTime(long _startTime, long _endTime)
	{
		DateTime start = new DateTime(1970, 1, 1, 0, 0, 0, 0).AddSeconds(_startTime);
		DateTime end = new DateTime(1970, 1, 1, 0, 0, 0, 0).AddSeconds(_endTime);
		string str = start.Date.Year + _root.getLanguageByCode(10252) + start.Date.Month + _root.getLanguageByCode(10253) + start.Date.Day + _root.getLanguageByCode(10254) + "——" + end.Date.Year + _root.getLanguageByCode(10252) + end.Date.Month + _root.getLanguageByCode(10253) + end.Date.Day + _root.getLanguageByCode(10254);
		Viewer.ActivityPeriod.text = str;
	}

	void remainCountTime ()
	{
		if (remainsTime <= 0) {
			Viewer.EndLeftTime.text = _root.getLanguageByCode(10257);
			CancelInvoke("remainCountTime");
		} else {
			// The remaining time is read as a date counted from the epoch. For example, 90061
			// seconds gives 2 January 01:01:01, which is shown as 1 day (Day - 1), 1 hour, 1
			// minute and 1 second.
			DateTime endtime = new DateTime(1970, 1, 1, 0, 0, 0, 0).AddSeconds(remainsTime);
			Viewer.EndLeftTime.text = string.Concat(new object[] {endtime.Day-1, _root.getLanguageByCode(10258), endtime.Hour, _root.getLanguageByCode(10259), endtime.Minute, _root.getLanguageByCode(10260), endtime.Second, _root.getLanguageByCode(10261)});
			
			// Past the first month, a month count of Month - 1 is put in front.
			if (endtime.Month > 1) {
				Viewer.EndLeftTime.text = (endtime.Month - 1) + _root.getLanguageByCode(10253) + Viewer.EndLeftTime.text;
			}
			remainsTime--;
		}
	}

	void initItemList(JSONArray dataList)
	{
		Transform parent = Viewer.rewardParent;

		int offsetX = 0;
		int offsetY = 0;

		// Indices 0 to 4 run along the top from left to right, 5 to 7 go down the right side, 8 to
		// 12 run along the bottom from right to left, and 13 onward go up the left side. For
		// example, i = 10 gives (0, -130) and i = 14 gives (-210, 80).
		for (int i = 0; i < dataList.Count; i++) {
			if (i < 5) {
				offsetX = x + i * xOffset;
				offsetY = y;
			}
			if (i >= 5 && i <= 7) {
				offsetX = x + xOffset * 4;
				offsetY = y - (i - 4) * yOffset;
			}
			if (i > 7 && i <= 12) {
				offsetX = x + (12 - i) * xOffset;
				offsetY = y - 4 * yOffset;
			}
			if (i > 12) {
				offsetX = x;
				offsetY = y - (16 - i) * yOffset;
			}
			Transform temp = Instantiate(Viewer.item) as Transform;
			temp.name = i.ToString ();
			temp.parent = parent;
			temp.localPosition = new Vector3(offsetX , offsetY , 0);
			tmpPos.Add (temp.localPosition);
			temp.localScale = new Vector3(0.9f, 0.9f, 0.9f);
			
			C_CommonIcon cControl = new C_CommonIcon();
			cControl.Build(temp.gameObject, transform);
			cControl.Modeler.setRewardInfo(dataList[i]["rewards"].Value);
		}
	}

	enum RequestType
	{
		init = 1,
		gold = 2
	}
}
