/*
 * Builds the guild fight report list. init stores the report JSON and indexes each soldier's
 * userinfo by user id. It then clones one row per round in allround[0]. For each row, the
 * defender's name and icon are read from the SQLite tables sg_army and sg_point, and the
 * attacker's name and icon come from the soldier index. initAllSoldiersInfo must run before
 * initReportList, because the rows read AllSoldiersInfo.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class M_GuildFightReport : ModelBase
{
	public V_GuildFightReport Viewer;
	public C_GuildFightReport Controler;
    public ConnDB ConnDBInc;

    private JSONNode ReportInfo = new JSONClass();
    private JSONNode AllSoldiersInfo = new JSONClass();

    private int RoundNum;

    public M_GuildFightReport()
	{
	}

	public void init(JSONNode _json)
	{
        // This must be set before initReportList, because every db_get call goes through it.
        ConnDBInc = _root.ConnDBInc;
        AddBtnEvent();
        ReportInfo = _json;
        initAllSoldiersInfo();
        initReportList();
       
	}

    private void AddBtnEvent()
    {
        Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_CloseBtn_click", new EventData(this, null)));
    }

    private void initReportList()
    {
        // Only the first entry of allround is read, and its element count sets how many rows are
        // built.
        JSONArray rounds = ReportInfo["allround"][0] as JSONArray;
        RoundNum = rounds.Count;
        for (int i = 0; i < RoundNum; i++)
        {
            // Each clone is parented under Viewer.Node at zero position and unit scale, and is
            // named by its index.
            Transform item = UnityEngine.Object.Instantiate(Viewer.ReportItem) as Transform;
            item.parent = Viewer.Node;
            item.localPosition = Vector3.zero;
            item.localScale = Vector3.one;
            item.gameObject.name = i.ToString();
            C_GuildFightItem controller = new C_GuildFightItem();
            controller.Build(item.gameObject, transform);
            
            JSONNode info = new JSONClass();
            string c_id = (string)ReportInfo["allround"][0][i]["defender"]["army_id"];
            info["roundinfo"]["defendername"] = db_get("sg_army", "name", "id = " + sqlValue(c_id));
            
            // Takes the defender army's point id, then that point's comma-separated headicon and
            // army_ids0 lists.
            string point_id = db_get("sg_army", "pointid", "id = " + sqlValue((string)ReportInfo["allround"][0][i]["defender"]["army_id"]));
            string headicon = db_get("sg_point", "headicon", "id = " + sqlValue(point_id));
            string ids = db_get("sg_point", "army_ids0", "id = " + sqlValue(point_id));
            // The icon is picked by position. With army_ids0 "5,7,9" and army id "9", the order is
            // 2, so the third headicon entry is used.
            info["roundinfo"]["defendericon"] = getArmyIcon(getArmyOrder(c_id, ids), headicon);
            info["roundinfo"]["attackername"] = getSoldierName((string)ReportInfo["allround"][0][i]["attacker"]["user_id"]);
            // int.Parse throws if the stored gender is missing or not a number.
            info["roundinfo"]["attackericon"] = HeroUtil.getUserIconSpriteName(int.Parse(getSoldierGender((string)ReportInfo["allround"][0][i]["attacker"]["user_id"])));
            info["roundinfo"]["battleid"] = string.Empty;
            info["roundinfo"]["result"] = ReportInfo["allround"][0][i]["winner"];
            // Rounds are numbered from 1, so i = 0 gives "1".
            info["roundinfo"]["round"] = (i + 1) + string.Empty ;
            controller.Modeler.init(info);

        }
    }

    private void initAllSoldiersInfo()
    {
        // A later entry with the same user_id overwrites an earlier one.
        JSONArray soldiers = ReportInfo["allsoldiers"] as JSONArray;
        int characterNum = soldiers.Count;
        for (int i = 0; i < characterNum; i++)
        {
            string user_id = (string)soldiers[i]["user_id"];
            AllSoldiersInfo[user_id] = soldiers[i]["userinfo"];
        }
    }

    /// <summary>
    /// Builds a quoted SQL literal by doubling single quotes, so O'Neil becomes 'O''Neil'. A null
    /// value becomes ''.
    /// </summary>
    private string sqlValue(string _value)
    {
        if (_value == null)
        {
            return "''";
        }
        return "'" + _value.Replace("'", "''") + "'";
    }

    /// <summary>
    /// Table and column names are inserted unquoted. Only the first result row's column is
    /// returned, and the query is released before returning.
    /// </summary>
    private string db_get(string _dbname, string _col, string _condition)
    {
        string SQL = "select " + _col + " from " + _dbname + " where " + _condition;
        SQLiteQuery q = new SQLiteQuery(ConnDBInc.DB, SQL);
        string Value = q.GetAllData()[0][_col].Value;
        q.Release();
        q = null;
        return Value;
    }

    private int getArmyOrder(string _id, string _ids)
    {
        List<string> ids = KunStd.string_split(_ids, ",");
        for (int i =0; i < ids.Count; i++)
        {
            if (ids[i].Equals(_id))
                return i;
        }
        // If no entry matches exactly, the order is 0, so the first icon is used.
        return 0;
        
    }

    private string getArmyIcon(int _n, string _icons)
    {
        List<string> ids = KunStd.string_split(_icons, ",");
        // An order past the end of the icon list makes the indexer throw.
        return ids[_n];
    }

    private string getSoldierName(string _id)
    {
        return (string)AllSoldiersInfo[_id]["nickname"];
    }

    private string getSoldierGender(string _id)
    {
        return (string)AllSoldiersInfo[_id]["gender"];
    }

    private void on_CloseBtn_click(EventData e)
    {
        // Closes the report by deleting its controller under the fixed key.
        _root.MVCManagerInc.del_control("C_GuildFightReport");
    }

    public void Destroy()
    {

    }
}
