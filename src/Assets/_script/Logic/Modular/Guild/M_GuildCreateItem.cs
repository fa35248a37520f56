/*
 * One guild row in a list. setInfo fills the row's view from a JSON record and keeps its status,
 * team id and list index. A click asks the M_GuildCreate model to apply to that team or cancel,
 * passing the stored index. refreshBtn flips the local status and swaps the label. init must run
 * once Viewer is assigned, and setInfo before any click, so that status and team_id are set.
 */
using SimpleJSON;
/*
 * 联盟列表项目
 */

public class M_GuildCreateItem : ModelBase
{

		public V_GuildCreateItem Viewer;
		public C_GuildCreateItem Controler;
        //"guest" （未申请） or "applied"（已申请
		private string status;
        //团队的ID
        private int team_id;
        //清单的下标
        private int index;

		public M_GuildCreateItem ()
		{	
		}

		public void init ()
		{
            // The handler is bound by its method name as a string, so it must keep the name
            // on_Btn_click.
            Viewer.Btn.onClick.Add(new EventDelegate(this, "on_Btn_click", new EventData(this, null)));
		}

        public void on_Btn_click(EventData e)
        {
            M_GuildCreate m = _root.MVCManagerInc.get_model("C_GuildCreate") as M_GuildCreate;
            // Any other status, including null before setInfo has run, makes the click do nothing.
            if (status == "applied")
            {
                m.join_leave_guild(team_id, "cancel", index);
            }
            else if (status == "guest")
            {
                m.join_leave_guild(team_id, "apply", index);
            }
        }

        public void setInfo(JSONNode info, int mIndex, int tag)
        {
            index = mIndex;
            status = info["status"];
            team_id = info["id"].AsInt;
            Viewer.Name.text = info["name"];
            Viewer.Level.text = info["level"];
            Viewer.Notice.text = info["intro"];
            Viewer.Ranking.text = info["ranking"];
            // Each node is cast to a string before joining, so members 12 and maxmembers 30 show
            // as "12/30".
            Viewer.Members.text = (string)info["members"] + "/" + (string)info["maxmembers"];
            Viewer.Power.text = info["strength"];
            Viewer.LeaderName.text = info["userinfo"]["nickname"];
            Viewer.LeaderLevel.text = info["userinfo"]["level"];
            // Statuses other than "applied" and "guest" leave the label unchanged.
            if (status == "applied")
            {
                Viewer.BtnLabel.text = _root.getLanguageByCode(10227);
            }
            else if (status == "guest")
            {
                Viewer.BtnLabel.text = _root.getLanguageByCode(10228);
            }

            // A tag of 0 hides the button, and any other value shows it.
            if (tag == 0)
            {
                Viewer.Btn.gameObject.SetActive(false);
                
            }
            else
            {
                Viewer.Btn.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// This changes only local state and the label. The stored status then decides whether the
        /// next click sends "apply" or "cancel".
        /// </summary>
        public void refreshBtn()
        {
            if (status == "applied")
            {
                status = "guest";
                Viewer.BtnLabel.text = _root.getLanguageByCode(10228);
            }
            else if (status == "guest")
            {
                status = "applied";
                Viewer.BtnLabel.text = _root.getLanguageByCode(10227);
            }
        }
}
