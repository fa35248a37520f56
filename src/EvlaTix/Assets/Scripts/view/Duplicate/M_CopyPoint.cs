/*
 * Model of a chapter's stage map. setCopyInfo fills the header and star boxes and must come before
 * anything that reads copyInfo, while setPointInfo and refreshPointInfo merge server stage records
 * with sg_point rows into pointList and rebuild one C_Point per stage. Clicking a stage opens a
 * difficulty panel, from which battleOnce goes through C_BattleProxy and battleMultiple, a sweep,
 * sends 17-2 over the socket. Server replies Php_17_2, 17_5 and 17_6 arrive through EventCenter
 * and refresh the purse, bag and stages; pointIndex, difficulty and boxIndex hold the current
 * selection that these calls share.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// M_CopyPoint.cs
/// 副本章节的关卡地图: 节点, 难度面板, 扫荡, 星级宝箱, 进入剧情
/// </summary>

public class M_CopyPoint : ModelBase
{
	public V_CopyPoint Viewer;
	public C_CopyPoint Controler;

	private JSONNode copyInfo;
	private JSONArray pointList = new JSONArray();
	private List<C_Point> pointControls = new List<C_Point>();
	private C_PointDifficult diffControl;
	private List<C_CommonIcon> boxIcons = new List<C_CommonIcon>();

	/// <summary>
	/// Index into pointList of the selected stage, set by pointClick and read by fights and the
	/// difficulty panel.
	/// </summary>
	private int pointIndex;
	private int difficulty;
	private int mulpTime;	//扫荡冷却剩余秒数
	private int boxIndex;

	public void init()
	{
		Viewer.BackBtn.onClick.Add(new EventDelegate(this, "on_BackBtn_click", new EventData(this, null)));
		Viewer.BoxRewardClose.onClick.Add(new EventDelegate(this, "on_BoxRewardClose_click", new EventData(this, null)));
		Viewer.BoxRewardBtn.onClick.Add(new EventDelegate(this, "on_BoxRewardBtn_click", new EventData(this, null)));
		for (int i = 0; i < Viewer.BoxBtns.Length; i++)
		{
			// Each box button carries its index as Data, which on_BoxBtn_click reads back.
			Viewer.BoxBtns[i].onClick.Add(new EventDelegate(this, "on_BoxBtn_click", new EventData(this, null, i)));
		}
		// Php_17_2 isn't listened for here; battleMultiple adds it for each sweep.
		EventCenter.instance().asyn_add(this, "Php_17_5");
		EventCenter.instance().asyn_add(this, "Php_17_6");
		EventCenter.instance().asyn_add(this, "RefreshUserInfo");
		RefreshUserInfo();
	}

	public void Destroy()
	{
		CancelInvoke();
		// Removing Php_17_2 also covers a sweep still awaiting its reply.
		EventCenter.instance().remove(this, "Php_17_2");
		EventCenter.instance().remove(this, "Php_17_5");
		EventCenter.instance().remove(this, "Php_17_6");
		EventCenter.instance().remove(this, "RefreshUserInfo");
	}

	public void RefreshUserInfo()
	{
		JSONNode info = _root.UserInfo;
		Viewer.Level.text = info["level"];
		Viewer.Exp.text = info["exp"] + "/" + info["maxexp"];
		// Max(1, ...) keeps the bar finite when maxexp is 0 or missing.
		Viewer.ExpProgress.value = info["exp"].AsFloat / Mathf.Max(1, info["maxexp"].AsFloat);
		Viewer.Physical.text = info["physical"] + "/" + info["physicaldata"][2];
	}

	//章节信息(M_Duplicate 的 copylist 一项, 已合并 sg_copy)
	public void setCopyInfo(JSONNode info)
	{
		copyInfo = info;
		Viewer.CopyName.text = info["name"];
		Viewer.CurrentStars.text = info["stars"];
		Viewer.MaxStars.text = "/" + info["maxStars"];
		Viewer.Bg.spriteName = info["copybg"];
		setBoxes();
	}

	//17-11 的节点列表, 合并 sg_point 的静态数据
	public void setPointInfo(JSONArray list)
	{
		// Cleared so that stages of a previous chapter don't remain.
		pointList = new JSONArray();
		refreshPointInfo(list);
	}

	//战斗后返回的节点(已有的更新, 新开的加入)
	public void refreshPointInfo(JSONArray list)
	{
		if (list == null)
			return;
		for (int i = 0; i < list.Count; i++)
		{
			JSONNode point = null;
			for (int j = 0; j < pointList.Count; j++)
			{
				// Records are matched to existing stages by point_id.
				if (pointList[j]["point_id"].Value == list[i]["point_id"].Value)
					point = pointList[j];
			}
			// A new stage gets every sg_point column first; the server fields below are written on
			// top, so they win on shared keys.
			if (point == null)
			{
				point = new JSONClass();
				SQLiteQuery qr = new SQLiteQuery(_root.ConnDBInc.DB, "SELECT * FROM sg_point WHERE id = " + list[i]["point_id"].AsInt);
				if (qr.Step())
				{
					foreach (KeyValuePair<string, JSONNode> k in qr.GetOneData() as JSONClass)
						point[k.Key] = k.Value;
				}
				qr.Release();
				pointList.Add(point);
			}
			foreach (KeyValuePair<string, JSONNode> k in list[i] as JSONClass)
				point[k.Key] = k.Value;
		}
		// Every stage control is rebuilt on each refresh, not just the changed ones.
		initPoints();
	}

	private void initPoints()
	{
		foreach (C_Point c in pointControls)
			c.Destroy();
		pointControls.Clear();
		for (int i = 0; i < pointList.Count; i++)
		{
			Transform t = Instantiate(Viewer.PointObj) as Transform;
			t.name = "point" + i;
			t.parent = Viewer.PointParent;
			// Stages zigzag upward: 0 sits at (-120, -300), 1 at (120, -150) and 2 at (-120, 0).
			t.localPosition = new Vector3((i % 2 == 0 ? -1 : 1) * 120, 150 * i - 300, 0);
			t.localScale = Vector3.one;
			C_Point c = new C_Point();
			c.Build(t.gameObject, transform);
			c.Modeler.setInfo(pointList[i], i);
			pointControls.Add(c);
		}
		// An open difficulty panel is refreshed with the selected stage's merged data.
		if (diffControl != null)
			diffControl.Modeler.refresh_reset(pointList[pointIndex]);
	}

	public JSONNode getPointData()
	{
		return pointList[pointIndex];
	}

	public int getDifficultyLevel()
	{
		return difficulty;
	}

	public void setMulpTimeCount(int remainSeconds, int count)
	{
		mulpTime = remainSeconds;
		// A running countdown is cancelled first so only one ticks; the first tick comes after one
		// second.
		CancelInvoke("mulpCountDown");
		if (mulpTime > 0)
			InvokeRepeating("mulpCountDown", 1, 1);
	}

	public void mulpCountDown()
	{
		// Starting from 3, the panel shows 00:00:02, 00:00:01 and 00:00:00, gets false from
		// activeMulpCount on the last tick, and the countdown stops.
		mulpTime--;
		if (diffControl != null)
		{
			diffControl.Modeler.setTime(StringUtil.getFormatTime(mulpTime));
			diffControl.Modeler.activeMulpCount(mulpTime > 0);
		}
		if (mulpTime <= 0)
			CancelInvoke("mulpCountDown");
	}

	//点击节点(M_Point), 打开难度面板
	public void pointClick(int index)
	{
		pointIndex = index;
		// Only one difficulty panel exists at a time.
		closePointDiff();
		Transform t = Instantiate(Viewer.PointDiffObj) as Transform;
		t.parent = Viewer.TipsPanel;
		t.localPosition = Vector3.zero;
		t.localScale = Vector3.one;
		diffControl = new C_PointDifficult();
		diffControl.Build(t.gameObject, transform);
		diffControl.Modeler.setInfo(pointList[index], mulpTime);
		// Queued, so checkNextNode listeners run on EventCenter's next Update.
		EventCenter.instance().asyn_send(this, "checkNextNode", null);
	}

	public void closePointDiff()
	{
		if (diffControl != null)
			diffControl.Destroy();
		diffControl = null;
	}

	private JSONNode fightData(int _difficulty)
	{
		// Records the difficulty as a side effect, and resetFightCount reuses it.
		difficulty = _difficulty;
		JSONNode data = new JSONClass();
		data["copy_id"] = copyInfo["copy_id"];
		data["point_id"] = pointList[pointIndex]["point_id"];
		data["difficulty"].AsInt = difficulty;
		return data;
	}

	//单次挑战: 有剧情的节点第一次打是剧情战斗(难度 -1)
	public void battleOnce(int _difficulty)
	{
		JSONNode point = pointList[pointIndex];
		// A stage that was never passed and has story armies plays its story battle once.
		if (point["passtime"].AsInt == 0 && point["story_army_ids"].Value.Trim() != string.Empty)
			_difficulty = -1;
		JSONNode data = fightData(_difficulty);
		data["code"] = "17-2";
		data["round"].AsInt = 1;
		data["name"] = point["name"];
		data["passtimes"] = point["passtimes"];
		// The proxy is created once and reused by later fights.
		if (_root.MVCManagerInc.get_model("C_BattleProxy") == null)
			_root.MVCManagerInc.add_control("C_BattleProxy", new C_BattleProxy());
		_root.MVCManagerInc.send("C_BattleProxy", "get_data", data);
		EventCenter.instance().asyn_send(this, "checkNextNode", null);
	}

	//扫荡: 17-2 带次数, 不播战斗
	public void battleMultiple(int _difficulty)
	{
		JSONNode point = pointList[pointIndex];
		JSONNode data = new JSONClass();
		data["code"] = "17-2";
		data["data"] = fightData(_difficulty);
		// The sweep count caps at 10: maxfight 20 with 15 used today gives 5, and maxfight 30 with
		// 5 used gives 10.
		data["data"]["count"] = Mathf.Min(10, point["maxfight"].AsInt - point["todaynums"].AsInt).ToString();
		data["data"]["round"] = "1";
		// Listened for only while a sweep is pending; Php_17_2 removes it.
		EventCenter.instance().asyn_add(this, "Php_17_2");
		_root.NetProxyInc.send_to_socket_php(data, true);
	}

	public void Php_17_2(EventData e)
	{
		EventCenter.instance().remove(this, "Php_17_2");
		JSONNode content = (e.Data as JSONNode)["content"];
		_root.RefreshPurse(content["purse"]);
		_root.BagDataInc.analyseArrayDatas(content["itemlist"].AsArray, false);
		// A pointlist that isn't an array arrives as null and changes no stage.
		refreshPointInfo(content["pointlist"] as JSONArray);
		setMulpTimeCount(content["multifightremainseconds"].AsInt, content["multifights"].AsInt);

		C_FightSettlement control = new C_FightSettlement();
		_root.MVCManagerInc.add_control("C_FightSettlement", control);
		// The settlement title is the selected stage's name.
		control.Modeler.setInfo(content["rewardlist"] as JSONArray, pointList[pointIndex]["name"]);
	}

	//重置今日挑战次数
	public void resetFightCount()
	{
		JSONNode data = new JSONClass();
		data["code"] = "17-5";
		// A reset uses the difficulty of the last fight or reset.
		data["data"] = fightData(difficulty);
		_root.NetProxyInc.send_to_socket_php(data, true);
	}

	public void Php_17_5(EventData e)
	{
		JSONNode content = (e.Data as JSONNode)["content"];
		_root.RefreshPurse(content["purse"]);
		_root.BagDataInc.analyseArrayDatas(content["itemlist"].AsArray, false);
		refreshPointInfo(content["pointlist"] as JSONArray);
	}

	#region 星级宝箱
	private int boxNeedStars(int index)
	{
		string[] need = copyInfo["boxstars"].Value.Split(',');
		int n = int.MaxValue;
		// A missing entry needs int.MaxValue stars, so that box never opens: with boxstars
		// "10,20", index 2 can't be claimed.
		if (index < need.Length)
			int.TryParse(need[index], out n);
		return n;
	}

	private bool canOpenBox(int index)
	{
		// A box is claimable when its status is 0 and the chapter's stars reach the need: 15 stars
		// against 10 is true.
		return copyInfo["boxstatus"][index].AsInt == 0 && copyInfo["stars"].AsInt >= boxNeedStars(index);
	}

	private void setBoxes()
	{
		// At most three boxes are set, even if the view has more.
		for (int i = 0; i < Viewer.BoxStars.Length && i < 3; i++)
		{
			Viewer.BoxStars[i].text = boxNeedStars(i).ToString();
			Viewer.BoxCompleteEffects[i].SetActive(canOpenBox(i));
		}
	}

	public void on_BoxBtn_click(EventData e)
	{
		boxIndex = (int)e.Data;
		// Indexes of 3 and up have no box1..box3 field and are ignored.
		if (boxIndex >= 3)
			return;
		foreach (C_CommonIcon c in boxIcons)
			c.Destroy();
		boxIcons.Clear();
		Viewer.BoxNeedStars.text = boxNeedStars(boxIndex).ToString();
		// Index 0 reads box1; each comma-separated entry is one reward string.
		foreach (string reward in copyInfo["box" + (boxIndex + 1)].Value.Split(','))
		{
			Transform t = Instantiate(Viewer.RewardItem) as Transform;
			t.parent = Viewer.RewardGrid.transform;
			t.localScale = Vector3.one;
			C_CommonIcon icon = new C_CommonIcon();
			icon.Build(t.gameObject, transform);
			icon.Modeler.setRewardInfo(reward);
			boxIcons.Add(icon);
		}
		Viewer.RewardGrid.Reposition();
		// The claim button shows only for a claimable box.
		Viewer.BoxRewardBtn.gameObject.SetActive(canOpenBox(boxIndex));
		Viewer.BoxRewardObj.SetActive(true);
	}

	public void on_BoxRewardClose_click(EventData e)
	{
		Viewer.BoxRewardObj.SetActive(false);
	}

	public void on_BoxRewardBtn_click(EventData e)
	{
		JSONNode data = new JSONClass();
		data["code"] = "17-6";
		data["data"] = new JSONClass();
		data["data"]["copy_id"] = copyInfo["copy_id"];
		// The server's box index is 1-based.
		data["data"]["index"].AsInt = boxIndex + 1;
		_root.NetProxyInc.send_to_socket_php(data, true);
	}

	public void Php_17_6(EventData e)
	{
		JSONNode content = (e.Data as JSONNode)["content"];
		_root.RefreshPurse(content["purse"]);
		RewardData rewardData = new RewardData();
		rewardData.init(_root, content["rewards"]);
		// Storing the new status lets setBoxes turn off the claimed box's effect.
		copyInfo["boxstatus"] = content["boxstatus"];
		Viewer.BoxRewardObj.SetActive(false);
		setBoxes();

		Transform t = Instantiate(Viewer.RewardMC) as Transform;
		t.parent = Viewer.transform;
		t.localPosition = Vector3.zero;
		t.localScale = Vector3.one;
		C_RewardWindow reward = new C_RewardWindow();
		_root.MVCManagerInc.add_control("C_RewardWindow", reward);
		reward.Build(t.gameObject, transform);
		reward.Modeler.setInfo(rewardData);
	}
	#endregion

	#region 剧情
	//战斗胜利回到关卡时与进入章节时相同: 章节的进入剧情每个玩家只播一次
	public void check_story()
	{
		checkCopyStory();
	}

	public void checkCopyStory()
	{
		string talkId = copyInfo["enterstory"].Value;
		// Keyed per user and chapter, so each account on a device sees each chapter's story once.
		string key = "enterstory_" + _root.Config["UserId"].Value + "_" + copyInfo["copy_id"].Value;
		if (talkId == string.Empty || talkId == "0" || PlayerPrefs.GetInt(key) == 1)
			return;
		// Marked before playing, so leaving mid-story won't replay it.
		PlayerPrefs.SetInt(key, 1);
		PlayerPrefs.Save();

		//剧情脚本以 "jumpto backToPoint" 结束, 回到 end_story
		BattleStoryDecode story = new BattleStoryDecode();
		story.ConnDBInc = _root.ConnDBInc;
		story.HeroName = _root.UserInfo["nickname"].Value;
		story.run(talkId);
		JSONNode data = new JSONClass();
		// SimpleJSON builds the nested content and reporter nodes on assignment.
		data["content"]["reporter"]["script"] = story.DTSstr;

		// The Battle view set must be applied first, or C_Battle has no model to fetch.
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["Battle"]);
		M_Battle battle = _root.MVCManagerInc.get_model("C_Battle") as M_Battle;
		battle.set_data("story", null);
		battle.data_in(new EventData(this, "story", data));
	}

	public void end_story()
	{
		// Restores the stage-map view set, deleting the controls it doesn't list.
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["DuplicateNode"]);
	}
	#endregion

	public void on_BackBtn_click(EventData e)
	{
		// Controls not listed in the Duplicate set are deleted.
		_root.MVCManagerInc.add_control_json(_root.MVCConfig["Duplicate"]);
	}
}
