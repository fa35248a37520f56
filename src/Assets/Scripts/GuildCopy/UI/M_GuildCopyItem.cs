/*
 * Shows one guild copy entry. It looks up the copy's config by teamcopy_id in "sg_teamcopy" and
 * fills in the name, image, team count, boss texture and cleared state. A zero team id marks the
 * entry as locked: it shows the opening condition, turns grey, and ignores icon clicks. The drop
 * view opens whether or not the entry is locked.
 */
using UnityEngine;
using SimpleJSON;

public class M_GuildCopyItem : ModelBase
{
    public V_GuildCopyItem Viewer;
    public C_GuildCopyItem Controler;

    /// <summary>
    /// Zero means the entry is locked or its config is missing, and it blocks on_icon_click.
    /// </summary>
    int teamId = 0;
    string teamcopy_id = string.Empty;
    public void init()
    {
        Viewer.IconBtn.onClick.Add(new EventDelegate(this, "on_icon_click"));
        Viewer.CheckDropBtn.onClick.Add(new EventDelegate(this, "on_checkDrop_click"));
    }

    //查看副本
    void on_icon_click()
    {
        if (teamId != 0)
        {
            ((M_GuildCopy)_root.MVCManagerInc.get_model("C_GuildCopy")).OnCopyPointOpen(teamcopy_id);
        }
    }

    //查看掉落
    void on_checkDrop_click()
    {
        ((M_GuildCopy)_root.MVCManagerInc.get_model("C_GuildCopy")).OnCheckDropOpen(teamcopy_id);
    }


    public void initData(JSONNode data,int guildCopyLevel)
    {
        teamcopy_id = data["teamcopy_id"];
        SimpleJSON.JSONNode nodeData = _root.getData("sg_teamcopy",teamcopy_id);
        if (null != nodeData)
        {
            Viewer.Name.text = nodeData["name"];
            Viewer.Icon.spriteName = nodeData["image"];
            Viewer.TeamNum.text = "当前队伍：" + data["teams"];
            Viewer.BossIcon.mainTexture = SceneConfig.instance().LoadTexture("FightHead/" + nodeData["icon"], "GuildCopy");
            // A passtime of zero means the copy has not been cleared.
            int cnt = data["passtime"].AsInt;
            if (cnt == 0)
            {

                Viewer.ConditionDesc.text = "[55A31E]未通关";
            }
            else
            {
                Viewer.ConditionDesc.text = "[55A31E]已通关";
            }
           
            teamId = data["id"].AsInt;

            //队伍为0，灰屏
            if (this.teamId == 0)
            {
                // For example, with guildCopyLevel 2 and needlevel 3, the level condition is
                // shown. Once the level is reached, the row shows the required normal copy, looked
                // up in "sg_copy" by need_copy_id.
                if (guildCopyLevel < nodeData["needlevel"].AsInt)
                {
                    Viewer.ConditionDesc.text = "[ffffff]开启条件：镜像副本等级达到" + nodeData["needlevel"];
                }
                else
                {
                    JSONNode copynodeData = _root.getData("sg_copy",nodeData["need_copy_id"]);
                    Viewer.ConditionDesc.text = "[ffffff]开启条件：通关普通副本到" + copynodeData["name"];
                }

                Viewer.TeamNum.text = string.Empty;
                // The team count is cleared and the entry turned grey only for locked copies.
                Viewer.GrayColor.ChangeGrey();
            }
        }
        else
        {
            // With no config found, teamId is forced to 0 so icon clicks are ignored.
            teamId = 0;
            Viewer.ConditionDesc.text = "开启条件：数据出错！";
        }
       
    }

    public void Destroy()
    {
    }


   
}
