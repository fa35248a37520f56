/*
 * Shows one enemy's name and power and keeps the enemy's id. The fight button registers a
 * C_BattleProxy control and sends it request 46-5 with that id.
 */
using UnityEngine;
using SimpleJSON;

public class M_GangEnemyItem : ModelBase
{
	public V_GangEnemyItem Viewer;

	private string userId;

	//armylist中的一个敌人
	public void init(JSONNode _json, int _count)
	{
		userId = (string)_json["id"];
		Viewer.PlayerName.text = (string)_json["nickname"];
		Viewer.Power.text = (string)_json["power"];
		// The listener is added once per init, so calling init again on the same row would attach
		// a second handler.
		Viewer.FightBtn.onClick.Add(new EventDelegate(this, "on_FightBtn_click", new EventData(this, null)));
	}

	public void Destroy()
	{
	}

	//攻击该敌人, 战斗由C_BattleProxy发起(46-5)
	public void on_FightBtn_click(EventData e)
	{
		// The request carries the target only as data["user_id"].
		JSONNode data = new JSONClass();
		data["code"] = "46-5";
		data["user_id"] = userId;
		_root.MVCManagerInc.add_control("C_BattleProxy", new C_BattleProxy());
		_root.MVCManagerInc.send("C_BattleProxy", "get_data", data);
	}
}
