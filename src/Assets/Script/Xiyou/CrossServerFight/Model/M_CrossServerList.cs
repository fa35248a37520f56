/*
 * Holds the shared list-panel logic: initList stores the grid, the row template and the scroll
 * view, and wires an optional close button. setList destroys the previous row controllers and
 * clones the template once per entry, asking the subclass's addItem to build each controller. The
 * static helpers read a hero picture column from the local SQLite data, find a player by user_id,
 * turn a race code into text and start a match replay through C_BattleProxy.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// 跨服战与擂台赛共用: 带关闭按钮的列表面板(列表项由模板生成), 以及查表, 找人, 看录像
/// </summary>
public class M_CrossServerList : ModelBase
{
	/// <summary>
	/// The control name deleted on close. It is null for nested lists that have no close button.
	/// </summary>
	protected string ctrlName;
	protected UIGrid grid;
	protected Transform itemT;
	protected UIScrollView scroll;
	/// <summary>
	/// The row controllers this panel owns. setList destroys all of them before building the new
	/// set.
	/// </summary>
	protected List<ControlBase> items = new List<ControlBase>();

	protected void initList(string _ctrlName, MVCEventTrigger closeBtn, UIGrid _grid, Transform _item, UIScrollView _scroll)
	{
		ctrlName = _ctrlName;
		grid = _grid;
		itemT = _item;
		scroll = _scroll;
		if (closeBtn != null)
			closeBtn.onClick.Add(new EventDelegate(this, "on_CloseBtn_click", new EventData(this, null)));
	}

	public virtual void Destroy()
	{
	}

	public void on_CloseBtn_click(EventData e)
	{
		_root.MVCManagerInc.del_control(ctrlName);
	}

	//重建列表, 每项由 addItem 生成
	protected void setList(JSONNode list)
	{
		// Old rows are destroyed first so a refresh replaces the list instead of adding to it.
		foreach (ControlBase c in items)
			c.Destroy();
		items.Clear();
		for (int i = 0; i < list.Count; i++)
		{
			Transform t = Instantiate(itemT) as Transform;
			// Rows are named item0, item1, … in list order.
			t.name = "item" + i;
			t.parent = grid.transform;
			t.localPosition = Vector3.zero;
			t.localScale = Vector3.one;
			items.Add(addItem(t.gameObject, list[i]));
		}
		// Reposition lays out the new children, then the scroll view is moved back to its start.
		grid.Reposition();
		scroll.ResetPosition();
	}

	/// <summary>
	/// Subclasses override this to build a controller for each row.
	/// </summary>
	protected virtual ControlBase addItem(GameObject go, JSONNode data)
	{
		return null;
	}

	//sg_hero 的图片字段(headpic 小头像, quanjiangpic 全身像)
	public static string heroPic(MainCore root, int hero_id, string column)
	{
		// An empty string is returned when no sg_hero row matches hero_id.
		string str = string.Empty;
		SQLiteQuery qr = new SQLiteQuery(root.ConnDBInc.DB, "SELECT " + column + " FROM sg_hero WHERE id = " + hero_id);
		if (qr.Step())
			str = qr.GetString(column);
		// The query is released whether or not a row was found.
		qr.Release();
		return str;
	}

	/// <summary>
	/// Linear search comparing the user_id string. When nothing matches it returns a new empty
	/// JSONClass rather than null, so callers can still index fields on the result.
	/// </summary>
	public static JSONNode findUser(JSONNode users, string user_id)
	{
		for (int i = 0; i < users.Count; i++)
		{
			if (users[i]["user_id"].Value == user_id)
				return users[i];
		}
		return new JSONClass();
	}

	//final01..final32 => 冠军赛..32强赛
	public static string raceName(MainCore root, string race)
	{
		// The position in this array selects the text id. For example, "final01" gives 10389,
		// "final04" gives 10391 and "final32" gives 10394; any other code gives an empty string.
		int i = System.Array.IndexOf(new string[] { "final01", "final02", "final04", "final08", "final16", "final32" }, race);
		return i < 0 ? string.Empty : root.getLanguageByCode(10389 + i);
	}

	//看跨服战一局的录像(47-9); 结算界面按 typevalue 返回: 偶数回赛区 page, 奇数回决赛界面
	public static void seeFight(MainCore root, JSONNode report, JSONNode attacker, JSONNode defender, string match_id, int typeValue, int page)
	{
		// Registers C_BattleProxy only when it does not exist yet, then sends typevalue before the
		// data so the proxy knows which screen to go back to.
		if (root.MVCManagerInc.get_model("C_BattleProxy") == null)
			root.MVCManagerInc.add_control("C_BattleProxy", new C_BattleProxy());
		JSONNode type = new JSONClass();
		type["typevalue"].AsInt = typeValue;
		root.MVCManagerInc.send("C_BattleProxy", "setClickType", type);

		JSONNode data = new JSONClass();
		data["code"] = "47-9";
		data["currentpage"].AsInt = page;
		data["attackerinfo"] = attacker;
		data["defenderinfo"] = defender;
		// 0 means the attacker won and 1 means the defender won. For example, winner_user_id "12"
		// with attacker_user_id "12" gives 0.
		data["winner"].AsInt = report["winner_user_id"].Value == report["attacker_user_id"].Value ? 0 : 1;
		data["data"] = new JSONClass();
		data["data"]["match_id"] = match_id;
		data["data"]["reporter_id"] = report["reporter_id"];
		root.MVCManagerInc.send("C_BattleProxy", "get_data", data);
	}
}
