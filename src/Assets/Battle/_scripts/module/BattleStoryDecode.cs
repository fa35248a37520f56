/*
 * Turns sg_talk rows from the SQLite database into dialog script text for a battle. The
 * parameterless run picks the army for the current round from the point's story_army_ids. It then
 * reads that army's start, end and win story ids and builds one script block for each into
 * StartStr, EndStoryMap and WinStr. run(string) instead builds a single block into DTSstr. Every
 * block comes from create_story, which resolves a mainid to a talk id and lets
 * create_story_process append dialog commands row by row into the shared NowStr. ConnDBInc,
 * PointId, NowRound and HeroName must be set before either run is called.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;
public class BattleStoryDecode
{
	/// <summary>
	/// Every query in this class goes through this connection's DB.
	/// </summary>
	public ConnDB ConnDBInc;
    /// <summary>
    /// Filled only by the parameterless run; keys are the part before the pipe in each end_story_id
    /// entry, and values are finished script blocks.
    /// </summary>
    public Dictionary<string, string> EndStoryMap;
    public string PointId = string.Empty;
    /// <summary>
    /// 1-based: round 1 selects the first id in story_army_ids.
    /// </summary>
    public int NowRound = 1;
    public string HeroName = "-----";

    private string ArmyId = string.Empty;
    /// <summary>
    /// "0" for the start and win ids, and an empty end id, mean no story of that kind, so a point
    /// without an army produces no blocks.
    /// </summary>
    private string StartStoryId = "0";
    private string EndStoryId = string.Empty;
    private string WinStoryId = "0";
    /// <summary>
    /// Scratch buffer cleared at the start of each create_story(string); callers copy it right
    /// after the call because the next story overwrites it.
    /// </summary>
    private string NowStr = string.Empty;

    public string StartStr = string.Empty;
    public string WinStr = string.Empty;
    public string DTSstr = string.Empty;
    public virtual void run(string _talkId)
    {
        create_story(_talkId);
        // The single-talk block ends by closing the dialog and jumping to backToPoint.
        DTSstr = NowStr + "dialog delete;\njumpto backToPoint;\n";
    }
    public virtual void run()
    {
        // A fresh map on each run; a duplicate key inside one end_story_id list makes Add throw.
        EndStoryMap = new Dictionary<string, string>();

        create_code();
    }
	
	private void create_code ()
	{
		// get_all_story reads ArmyId and create_story reads the ids it sets, so this order is
		// required.
		get_round_story();
        get_all_story();
		
		create_story();
	}

    private void get_round_story()
    {
        string ArmyIds = db_get("sg_point", "story_army_ids", "id = " + PointId).Trim();

        if (ArmyIds != string.Empty)
        {
            // For story_army_ids "12,15,18" and NowRound 2 the army id is "15"; a round past the
            // end of the list throws.
            List<string> tmpStr = DalnolixStd.string_split(ArmyIds, ",");

            //从point中根据回合数找到对应的army
            ArmyId = tmpStr[NowRound - 1];
        }
    }
    private void get_all_story()
    {
        // Each of the three ids is read with its own query and trimmed.
        if (ArmyId != string.Empty)
        {
            //打开army
            StartStoryId = db_get("sg_army", "start_story_id", "id = " + ArmyId).Trim();
            EndStoryId = db_get("sg_army", "end_story_id", "id = " + ArmyId).Trim();
            WinStoryId = db_get("sg_army", "win_story_id", "id = " + ArmyId).Trim();
        }
    }
	
	private void create_story ()
	{
		//生成类容史
        if (StartStoryId != "0")
        {
            create_story(StartStoryId);

            StartStr = NowStr + "dialog delete;\n";
        }

        if (EndStoryId != string.Empty)
        {
            // Each comma entry has the form key|mainid, so "3|2200,5|2300" yields map keys "3" and
            // "5", built from the talks with mainid 2200 and 2300.
            List<string> Ids = DalnolixStd.string_split(EndStoryId, ",");

            for (int i = 0; i < Ids.Count; i++)
            {

                List<string> tmpMap = DalnolixStd.string_split(Ids[i], "\\|");

                create_story(tmpMap[1]);
				
                EndStoryMap.Add(tmpMap[0], NowStr + "dialog delete;\n");
            }

        }

        if (WinStoryId != "0")
        {
            create_story(WinStoryId);

            WinStr = NowStr + "dialog delete;\n";
        }
	}
	
	///////////////////////////////////////////////////////////////////////////////////
	//有了_MainId则根据此ID进行所有剧情的生成
	//
	//param _MainId	如：2200 (就是数据库的表sg_talk中的字段mainid)
	//
    private void create_story(string _MainId)
    { 
        //初始化专属文本
        NowStr = string.Empty;
		
		// The first sg_talk id whose mainid matches.
		string sTalkId=db_get("sg_talk","id","mainid = "+_MainId).Trim();

        // The 10000 offset keeps leading zeros when create_story_process turns the number back
        // into an id: "t0042" becomes 10042, which maps back to "t0042", and adding 1 gives the
        // next row "t0043"; this round trip holds for four-digit suffixes.
        int talkId = 10000 + int.Parse(sTalkId.Substring(1, sTalkId.Length - 1));
		
		create_story_process(talkId);
	}
	///////////////////////////////////////////////////////////////////////////////////
	//有了talkId则根据此ID进行所有剧情的生成
	//
	//param _id	talkId
	//
    private void create_story_process(int _id)
    {
        // Reverses the offset: 10043 becomes "10043", then the leading 1 is dropped and t is
        // prefixed.
        string tId = _id.ToString();
        tId = "t" + tId.Substring(1, tId.Length - 1);

        string sql = "select * from sg_talk where id='" + tId + "'";
        SQLiteQuery qr = new SQLiteQuery(ConnDBInc.DB, sql);
        JSONNode tmpJson = qr.GetAllData();
        qr.Release();
        qr = null;

        // Only the first matching row is used.
        tmpJson = tmpJson[0];

        
        string leftHeaderId = tmpJson["leftHeaderId"].Value;
        string rightHeaderId = tmpJson["rightHeaderId"].Value;

        // A header id of 999 on either side is replaced by 250 when the user's gender is 1, and by
        // 251 otherwise.
        int gender = SceneConfig.instance()._root.UserInfo["gender"].AsInt;
        if (leftHeaderId == "999")
        {
            if (gender == 1)
            {
                leftHeaderId = "250";
            }
            else
            {
                leftHeaderId = "251";
            }
        }
        if (rightHeaderId == "999")
        {
            if (gender == 1)
            {
                rightHeaderId = "250";
            }
            else
            {
                rightHeaderId = "251";
            }
        }
        // dir 0 shows the left header's image on the left side; any other value uses the right
        // header on the right side.
        if (tmpJson["dir"].AsInt == 0)
        {
            NowStr = NowStr + "dialog add " + db_get("sg_npcheader", "image", "A = " + leftHeaderId) + ";\n";
            NowStr += "dialog side left;\n";
        }
        else
        {
            NowStr = NowStr + "dialog add " + db_get("sg_npcheader", "image", "A = " + rightHeaderId) + ";\n";
            NowStr += "dialog side right;\n";
        }


        string talkName = tmpJson["talkName"].Value;
        // Only a name that is exactly [HERO] is replaced, while the message below has every [HERO]
        // inside it replaced.
        if (talkName == "[HERO]")
        {
            talkName = HeroName;
        }
        NowStr = NowStr + "dialog name \"" + talkName + "\";\n";

        NowStr = NowStr + "dialog content \"" + tmpJson["msg"].Value.Replace("[HERO]", HeroName) + "\";\n";

        NowStr += "dialog run;\n";
        NowStr += "\n";
		

		// Rows are chained by consecutive ids: each call appends one dialog block and recurses to
		// the next id until it reaches a row whose type2 is 6 or 1, which is still included. For
		// example, t0042 with type2 0 followed by t0043 with type2 1 gives two blocks.
		if (tmpJson["type2"].Value != "6" && tmpJson["type2"].Value != "1")
		{
			create_story_process(_id + 1);
		}
    }

    /// <summary>
    /// Looks up the image column of the sg_npcheader row whose A matches the id.
    /// </summary>
    private string get_hero_pic_name(object _id)
    {
        return db_get("sg_npcheader", "image", "A = " + _id);
    }

    private string db_get(string _dbname, string _col, string _condition)
    {
        // Builds the query by plain concatenation and returns the named column of the first result
        // row as text.
        string sql = "select " + _col + " from " + _dbname + " where " + _condition;
        SQLiteQuery qr = new SQLiteQuery(ConnDBInc.DB, sql);

        string e = qr.GetAllData()[0][_col].Value;
        qr.Release();
        qr = null;

        return e;
    }
    private bool json_is_null(JSONNode jsonData)
    {
        // True only when the node's runtime type is JSONData and it serializes to the quoted
        // string null.
        if (jsonData.GetType().Name == "JSONData" && jsonData.ToString() == "\"null\"")
        {
            return true;
        }
        return false;
    }
}
