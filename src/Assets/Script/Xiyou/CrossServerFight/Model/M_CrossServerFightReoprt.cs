/*
 * Lists fight reports under "All" and "Mine" tabs on top of the shared M_CrossServerList list.
 * Callers set the match id, match info and return page and type, then ReportInfoRequest selects
 * "All" and sends 47-5. The reply may be narrowed to one zone's eight players before setList
 * builds one item per report through addItem. Each item shows both sides, marks the winner and
 * passes the report to M_CrossServerList.seeFight with the remembered page and type.
 */
using UnityEngine;
using SimpleJSON;

/// <summary>
/// 战报列表, 全部/我的两个标签. 跨服战: 47-5 {match_id, type 0 全部 1 我的}.
/// 擂台赛的 M_PKReoprt 继承它
/// </summary>
public class M_CrossServerFightReoprt : M_CrossServerList
{
	public V_CrossServerFightReoprt Viewer;
	public C_CrossServerFightReoprt Controler;

	protected MVCEventTrigger allBtn;
	protected MVCEventTrigger ownerBtn;
	//看录像后返回的界面, 赛区页(4 为决赛)
	protected int typeValue;
	/// <summary>
	/// Zone pages 0..3 filter the list to that zone; 4 or more shows every report.
	/// </summary>
	protected int page;
	/// <summary>
	/// 0 for all, 1 for own reports; sent as the type of 47-5.
	/// </summary>
	protected int reportType;

	private JSONNode matchInfo;
	private string match_id;

	public virtual void init()
	{
		initTabs("C_CrossServerFightReoprt", Viewer.CloseBtn, Viewer.AllReport, Viewer.OwnerReport, Viewer.ReportListGrid, Viewer.FightItem, Viewer.ReportScrollView);
		EventCenter.instance().asyn_add(this, "Php_47_5");
	}

	public override void Destroy()
	{
		// Only unsubscribes; list cleanup is left to the base class.
		EventCenter.instance().remove(this, "Php_47_5");
	}

	protected void initTabs(string name, MVCEventTrigger closeBtn, MVCEventTrigger all, MVCEventTrigger owner, UIGrid _grid, Transform _item, UIScrollView _scroll)
	{
		initList(name, closeBtn, _grid, _item, _scroll);
		allBtn = all;
		ownerBtn = owner;
		all.onClick.Add(new EventDelegate(this, "on_AllReport_click", new EventData(this, null)));
		owner.onClick.Add(new EventDelegate(this, "on_OwnerReport_click", new EventData(this, null)));
	}

	public void on_AllReport_click(EventData e)
	{
		setTab(0);
		reportRequest();
	}

	public void on_OwnerReport_click(EventData e)
	{
		setTab(1);
		reportRequest();
	}

	private void setTab(int type)
	{
		// Set before reportRequest reads it; the selected tab gets one sprite and the other tab
		// the other.
		reportType = type;
		(allBtn.GetComponent("UISprite") as UISprite).spriteName = type == 0 ? "ban_028" : "ban_027";
		(ownerBtn.GetComponent("UISprite") as UISprite).spriteName = type == 1 ? "ban_028" : "ban_027";
	}

	protected virtual void reportRequest()
	{
		JSONNode json = new JSONClass();
		json["code"] = "47-5";
		json["data"] = new JSONClass();
		json["data"]["match_id"] = match_id;
		json["data"]["type"].AsInt = reportType;
		_root.NetProxyInc.send_to_socket_php(json, true);
	}

	public void SetNeedInfo(JSONNode info)
	{
		matchInfo = info;
	}

	public void Setmatch_id(string id)
	{
		match_id = id;
	}

	public void SetType(int type, int _page)
	{
		// Passed to every item so a viewed replay can return to the same screen and page.
		typeValue = type;
		page = _page;
	}

	public void ReportInfoRequest()
	{
		// Always starts on the "All" tab.
		on_AllReport_click(null);
	}

	//赛区页只列该区8人的战报
	public void Php_47_5(EventData e)
	{
		JSONNode list = (e.Data as JSONNode)["content"]["fightlist"];
		if (page < 4 && matchInfo != null)
		{
			// Page p covers final32user entries p*8..p*8+7, e.g. page 2 keeps reports whose
			// attacker is among entries 16–23; ids are wrapped in commas so "12" cannot match
			// inside "112". Only the attacker id is checked.
			string ids = ",";
			for (int i = 0; i < 8; i++)
				ids += matchInfo["final32user"][page * 8 + i].Value + ",";
			JSONArray group = new JSONArray();
			foreach (JSONNode report in list)
			{
				if (ids.Contains("," + report["attacker_user_id"].Value + ","))
					group.Add(report);
			}
			list = group;
		}
		setList(list);
	}

	protected override ControlBase addItem(GameObject go, JSONNode data)
	{
		C_CrossServerFightReoprtItem c = new C_CrossServerFightReoprtItem();
		// Built under this list's transform.
		c.Build(go, transform);
		c.Modeler.setInfo(data, typeValue, page, match_id);
		return c;
	}
}

/// <summary>
/// 一条跨服战报: {race, reporter_id, attacker_user_id, defender_user_id, winner_user_id, attackerinfo, defenderinfo}
/// </summary>
public class M_CrossServerFightReoprtItem : ModelBase
{
	public V_CrossServerFightReoprtItem Viewer;
	public C_CrossServerFightReoprtItem Controler;

	private JSONNode report;
	private int typeValue;
	private int page;
	private string match_id;

	public void init()
	{
		Viewer.SeeFightProgress.onClick.Add(new EventDelegate(this, "on_SeeFightProgress_click", new EventData(this, null)));
	}

	public void Destroy()
	{
	}

	public void setInfo(JSONNode _report, int _typeValue, int _page, string _match_id)
	{
		report = _report;
		typeValue = _typeValue;
		page = _page;
		match_id = _match_id;

		JSONNode userA = report["attackerinfo"];
		JSONNode userB = report["defenderinfo"];
		Viewer.FightNum.text = M_CrossServerList.raceName(_root, report["race"]);
		Viewer.HeadLeft.spriteName = M_CrossServerList.heroPic(_root, userA["hero_id"].AsInt, "headpic");
		Viewer.HeadRight.spriteName = M_CrossServerList.heroPic(_root, userB["hero_id"].AsInt, "headpic");
		Viewer.NameLeft.text = userA["nickname"];
		Viewer.NameRight.text = userB["nickname"];
		// The left side is always the attacker; each win mark pairs with the lose mark on the
		// opposite side.
		bool leftWin = report["winner_user_id"].Value == report["attacker_user_id"].Value;
		Viewer.WinLeftT.gameObject.SetActive(leftWin);
		Viewer.LoseRightT.gameObject.SetActive(leftWin);
		Viewer.LoseLeftT.gameObject.SetActive(!leftWin);
		Viewer.WinRightT.gameObject.SetActive(!leftWin);
	}

	public void on_SeeFightProgress_click(EventData e)
	{
		// Sends the report with its return type, page and match id so the result screen can come
		// back here.
		M_CrossServerList.seeFight(_root, report, report["attackerinfo"], report["defenderinfo"], match_id, typeValue, page);
	}
}
