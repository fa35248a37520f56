/*
 * Binds one team row in a guild copy team list. initData fills the row's labels from a team JSON
 * node and picks which buttons show, while init wires the join and fight buttons to the private
 * handlers. Joining sends a "43-5" socket request carrying the team id kept by initData, and
 * fighting hands off to the captain model's fight(). Viewer must be assigned before init or
 * initData is called.
 */
using UnityEngine;
using System;
using SimpleJSON;

public class M_GuildCopyPointItem:ModelBase
{
    public C_GuildCopyPointItem Controler;
    public V_GuildCopyPointItem Viewer;
    private int type;  //1(normal),2(captain)
    /// <summary>
    /// Set by initData and sent by on_join_click, so a join before initData sends an empty id.
    /// </summary>
    private string team_copy_team_id = string.Empty;

	public M_GuildCopyPointItem()
	{
	}

    public void init()
    {
        Viewer.JoinBtn.onClick.Add(new EventDelegate(this, "on_join_click", new EventData(this, null)));
        Viewer.FightBtn.onClick.Add(new EventDelegate(this, "on_fight_click", new EventData(this, null)));
    }

    private void on_join_click()
    {
        JSONNode getData = new JSONClass();
        getData["code"] = "43-5";
        JSONNode getParam = new JSONClass();
        getParam["team_copy_team_id"] = this.team_copy_team_id;
        getData["data"] = getParam;
        _root.NetProxyInc.send_to_socket_php(getData, true);
    }

    private void on_fight_click()
    {
        (_root.MVCManagerInc.get_model("C_GuildCopyPoint_Captain") as M_GuildCopyPoint).fight();
    }

    public void initData(JSONNode data, int index, string capterid)
    {
		string _user_id = data ["user_id"];
		// A row counts as the captain row when its user_id equals the passed captain id.
		type = capterid.Equals (_user_id) ? 2 : 1;
        team_copy_team_id = data["id"];
		Viewer.Number.text = index.ToString ();
		JSONNode userinfo = data["userinfo"];
		Viewer.TeamName.text = userinfo ["nickname"] + "的队伍";
		Viewer.CaptainName.text = userinfo["nickname"];
		Viewer.CaptainLevel.text = userinfo["level"];
		Viewer.GuildName.text = "【" + userinfo["teaminfo"]["name"] + "】";
		Viewer.FightValue.text = userinfo["strength"];
		Viewer.UserIcon.spriteName = HeroUtil.getUserIconSpriteName (userinfo ["gender"].AsInt);

        if (type==1)
        {
			// A captain id of "0" shows the join button and a count from data against the limit of
			// the "C_GuildCopyPoint" model. Any other id hides both the join button and the first
			// line.
			if ("0".Equals (capterid)) {
				Viewer.JoinBtn.gameObject.SetActive (true);
				M_GuildCopyPoint gc_model = _root.MVCManagerInc.get_model ("C_GuildCopyPoint") as M_GuildCopyPoint;
				Viewer.TeamsNum.text = string.Format ("人数： {0}/{1}", data["count"].AsInt, gc_model.getPlayerNumLimit());
			} else {
				Viewer.JoinBtn.gameObject.SetActive (false);
				Viewer.FirstLine.SetActive (false);
			}
			Viewer.WaitFightBtn.SetActive (false);
            Viewer.FightBtn.gameObject.SetActive(false);
        }
        else
        {
			// Only the local user who is the captain gets the fight button. Everyone else sees the
			// waiting indicator.
			string userid = _root.UserInfo ["user_id"];
            if (userid.Equals(capterid))
            {
                Viewer.FightBtn.gameObject.SetActive(true);
                Viewer.WaitFightBtn.SetActive(false);
            }
            else
            {
                Viewer.WaitFightBtn.SetActive(true);
            }
		    Viewer.FirstLine.SetActive (true);
            Viewer.JoinBtn.gameObject.SetActive(false);
			M_GuildCopyPoint gc_model = _root.MVCManagerInc.get_model ("C_GuildCopyPoint_Captain") as M_GuildCopyPoint;
			// The count here comes from the captain model, not from the row's data.
			Viewer.TeamsNum.text = string.Format ("人数： {0}/{1}", gc_model.getNowPlayerNum(), gc_model.getPlayerNumLimit());
        }
    }

	public void Destroy()
	{

	}
}
