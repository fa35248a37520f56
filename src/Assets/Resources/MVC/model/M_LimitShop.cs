/*
 * Runs the limited-time shop window. init registers for the Php_38_24 event and sends a 38-24
 * request with empty data. Each reply sets the activity period, starts the per-second countdown if
 * it is not already running, and then takes one of two paths. It either rebuilds the item rows or,
 * when its tag is "2", refreshes the purse, opens a delayed reward window and updates the existing
 * rows in place. The row controllers live in controlList, which cleanList empties and ResetInfo
 * walks by index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class M_LimitShop : ModelBase
{
	public V_LimitShop Viewer;
	/// <summary>
	/// This instance is replaced when C_LimitShop.Build assigns itself here.
	/// </summary>
	public C_LimitShop Controler = new C_LimitShop ();
	private List<C_LimitShopItem> controlList;

	public JSONNode rewardsData;
	private int validTime;
	private int restTime;
	private string tag;
	JSONArray jsonRewardArray = new JSONArray ();

	public void init ()
	{
		controlList = new List<C_LimitShopItem> ();
		EventCenter.instance ().asyn_add (this, "Php_38_24");
		GetRewardData ();
	}
	
	public void Destroy ()
	{
		EventCenter.instance ().remove (this, "Php_38_24");
	}

	private void GetRewardData ()
	{
		JSONNode param = new JSONClass ();
		param ["code"] = "38-24";
		param ["data"] = "";
		_root.NetProxyInc.send_to_socket_php (param, true);
	}
	
	private IEnumerator rewardwindow ()
	{
		// rewardsData is read only after the half-second wait, so the window shows the rewards
		// stored by the latest reply.
		yield return new WaitForSeconds (0.5f);
		JSONNode reward = rewardsData;
		RewardData rd = new RewardData (); 
		rd.init (_root, (reward));
		Transform tempMc = Instantiate (Viewer.RewardMC) as Transform;
		tempMc.parent = Viewer.transform;
		tempMc.localPosition = Vector3.zero;
		tempMc.localScale = Vector3.one;
		C_RewardWindow rewardControl = new C_RewardWindow ();
		// The window controller is registered with the manager before Build and setInfo run on it.
		_root.MVCManagerInc.add_control ("C_RewardWindow", rewardControl);
		rewardControl.Build (tempMc.gameObject, transform);
		rewardControl.Modeler.setInfo (rd);
	}

	private void Php_38_24 (EventData e)
	{
		JSONNode serData = (e.Data as JSONNode) ["content"];

		long startUTCTime = long.Parse ((string)serData ["starttime"]);
		long endUTCTime = long.Parse ((string)serData ["endtime"]);
		setActivityTime (startUTCTime, endUTCTime);

		restTime = int.Parse ((string)serData ["remaintime"]);
		// The IsInvoking check keeps a repeated reply from starting a second timer; a later reply
		// only resets restTime, and the timer already running keeps counting it down.
		if (restTime > 0 && !IsInvoking ("remainCountTime")) {
			InvokeRepeating ("remainCountTime", 0, 1);
		}
		tag = (string)serData ["tag"];

		if (tag == "2") {
			_root.RefreshPurse (serData ["purse"]);
			JSONNode _rewardsData = serData ["rewards"];
			rewardsData = _rewardsData;
			StartCoroutine (rewardwindow ());
			ResetInfo (serData ["shoplist"] as JSONArray);
		} else {
			StartCoroutine (setItemList (serData ["shoplist"] as JSONArray));
		}
	}
	
	private IEnumerator setItemList (JSONArray datas)
	{
		cleanList ();
		int len = datas.Count;
		Transform parentMc = Viewer.grid.transform;
		for (int i = 0; i < len; i++) {
			Transform tempMc = Instantiate (Viewer.item) as Transform;
			tempMc.parent = parentMc;
			tempMc.localPosition = Vector3.zero;
			tempMc.localScale = Vector3.one;
			C_LimitShopItem tempControl = new C_LimitShopItem ();
			tempControl.Build (tempMc.gameObject, transform);
			tempControl.Modeler.setInfo (datas [i], i);
			controlList.Add (tempControl);
		}

		// Reposition lays out the new rows, and the scroll view is reset only after the end of the
		// frame.
		Viewer.grid.Reposition ();
		yield return new WaitForEndOfFrame ();
		Viewer.scrollView.ResetPosition ();
	}
	
	private void cleanList ()
	{
		int len = controlList.Count;
		ControlBase control;
		for (int i = 0; i < len; i++) {
			control = controlList [i];
			control.Destroy ();
		}
		controlList.Clear ();
		// Detaching the old children keeps them out of the next Reposition.
		Viewer.grid.transform.DetachChildren ();
	}
	
	private void remainCountTime ()
	{
		if (restTime <= 0) {
			Viewer.restTime.text = _root.getLanguageByCode (10257);
			CancelInvoke ("remainCountTime");
		} else {
			// A default DateTime starts at day 1 of year 1, so adding restTime splits it into
			// fields: 90061 seconds gives DayOfYear 2, shown as 1 day, 1 hour, 1 minute and 1
			// second.
			System.DateTime sysTime = new System.DateTime ();
			System.DateTime tempTime = sysTime.AddSeconds (restTime);
			Viewer.restTime.text = (tempTime.DayOfYear - 1) + _root.getLanguageByCode (10258) + tempTime.Hour + _root.getLanguageByCode (10259) + tempTime.Minute + _root.getLanguageByCode (10260) + tempTime.Second + _root.getLanguageByCode (10261);
			restTime--;
		}
	}

	private void setActivityTime (long startTime, long endTime)
	{
		// The Unix seconds are shifted by 28800 before formatting, and the end is taken one second
		// earlier, so an end at 12:00:00 shows as 11:59.
		System.DateTime timeStart = new System.DateTime (1970, 1, 1, 0, 0, 0, 0).AddSeconds (startTime + 28800L);
		System.DateTime timeEnd = new System.DateTime (1970, 1, 1, 0, 0, 0, 0).AddSeconds (endTime + 28800L - 1L);
		string s = timeStart.ToString ("yyyy-MM-dd HH:mm");
		string s2 = timeEnd.ToString ("yyyy-MM-dd HH:mm");
		Viewer.time.text = s + " ~ " + s2;
	}

	public void ResetInfo (JSONArray _info)
	{
		// Loops over the rows already built and gives each one the reply entry at the same
		// position.
		int shopInfoArrayCount = controlList.Count;
		for (int i = 0; i < shopInfoArrayCount; i++) {
			controlList [i].Modeler.setInfo (_info [i], i);
		}
	}
}
