/*
 * Runs the guild building panel: it shows the player's coins, gold and contribution and the
 * guild's level and build experience, lists who has built, and sends build requests. init must run
 * first, because it subscribes to the 36-13 and 36-9 server replies, wires the buttons, fills the
 * labels and asks for the build list. The 36-9 reply writes new guild data into _root.GuildInfo
 * before initData reads it again, and Destroy removes both subscriptions.
 */
using UnityEngine;
using System.Text;

public class M_GuildBuild : ModelBase
{
    public V_GuildBuild Viewer;
    public C_GuildBuild Controller;

    //是否已经建设过
    private bool builded = false;

    // Use this for initialization
    public void init()
    {
        EventCenter.instance().asyn_add(this, "Php_36_13");
        EventCenter.instance().asyn_add(this, "Php_36_9");

        Viewer.CloseBtn.onClick.Add(new EventDelegate(this, "on_close_click", new EventData(this, null)));
        for (int j = 0, length = Viewer.Btns.Length; j < length; j++)
        {
            // Each build button passes its array index as a string, which on_build_click parses
            // and then sends as the build index.
            Viewer.Btns[j].onClick.Add(new EventDelegate(this, "on_build_click", new EventData(this, j.ToString())));
        }

        initData();
        sendCode();
        // The C_GuildMain model is fetched by name and used without a null check, so it must exist
        // when this panel opens.
        M_GuildMain modelScript = _root.MVCManagerInc.get_model("C_GuildMain") as M_GuildMain;
        modelScript.refrashGuildStatus(2);
    }

    private void on_close_click()
    {
        // Reopens the main guild panel before this one is removed.
        _root.MVCManagerInc.add_control("C_GuildMain",null);
        _root.MVCManagerInc.del_control("C_GuildBuild");

    }

    private void on_build_click(EventData e)
    {
        // Indexes above 2 need VIP 5 or more: button "3" with vip 4 shows the tip with 5 filled in
        // and sends nothing.
        if (2 < int.Parse(e.Name) && _root.UserInfo["vip"].AsInt < 5)
        {
            SceneConfig.instance().show_systemTips(string.Format(_root.getLanguageByCode(10619),5));
            return;
        }

        SimpleJSON.JSONNode node = new SimpleJSON.JSONClass();
        node["code"] = "36-9";
        node["data"] = new SimpleJSON.JSONClass();
        node["data"]["index"] = e.Name;
        _root.NetProxyInc.send_to_socket_php(node, true);
    }

    /// <summary>
    /// Reply to 36-13 that rebuilds the builder list as NGUI colour-tagged text, one line per entry
    /// with a yellow nickname and green experience, and greys the buttons if the player has already
    /// built. A non-zero code changes nothing.
    /// </summary>
    private void Php_36_13(EventData _v)
    {
        int Code = (_v.Data as SimpleJSON.JSONNode)["code"].AsInt;
        if (Code == 0)
        {
            SimpleJSON.JSONNode json = (_v.Data as SimpleJSON.JSONNode)["content"];

            SimpleJSON.JSONArray buildList = json["teambuildlist"].AsArray;
            int length = buildList.Count;
            StringBuilder list = new StringBuilder(string.Empty);
            for (int i = 0; i < length; i++)
            {

                list.Append("[ffff00]");
                list.Append(buildList[i]["userinfo"]["nickname"]);
                list.Append("[ffffff]");
                list.Append(_root.getLanguageByCode(10356));
                list.Append("[00ff00]");
                list.Append(buildList[i]["exp"]);
                list.Append("[ffffff]");
                list.Append("[ffffff]" + _root.getLanguageByCode(10357) + ".\n");
            }
            Viewer.BuildDynamic.text = list.ToString();

            builded = json["builded"].AsBool;
            if (builded)
            {
                // Loops over Btns but greys BtnColors, so the two arrays must line up index for
                // index.
                for (int j = 0; j < Viewer.Btns.Length; j++)
                {
                    Viewer.BtnColors[j].ChangeGrey();
                }
            }
        }
    }

    private void Php_36_9(EventData _v)
    {
        int Code = (_v.Data as SimpleJSON.JSONNode)["code"].AsInt;
        if (Code == 0)
        {
            SimpleJSON.JSONNode json = (_v.Data as SimpleJSON.JSONNode)["content"];
            // The team and member data are stored first because initData reads its labels back
            // from _root.GuildInfo.
            _root.GuildInfo["teaminfo"] = json["teaminfo"];
            _root.GuildInfo["teammemberinfo"] = json["teammemberinfo"];
            _root.RefreshPurse(json["purse"]);
            initData();
            SimpleJSON.JSONArray buildList = json["teambuildlist"].AsArray;
            int length = buildList.Count;
            StringBuilder list = new StringBuilder(string.Empty);
            for (int i = 0; i < length; i++)
            {
                list.Append("[ffff00]");
                list.Append(buildList[i]["userinfo"]["nickname"]);
                list.Append("[ffffff]");
                list.Append(_root.getLanguageByCode(10356));
                list.Append("[00ff00]");
                list.Append(buildList[i]["exp"]);
                list.Append("[ffffff]");
                list.Append("[ffffff]" + _root.getLanguageByCode(10357) + ".\n");
            }
            Viewer.BuildDynamic.text = list.ToString();
        }
    }

    public void initData()
    {
        Viewer.Coin.text = _root.UserInfo["copper"];
        Viewer.Gold.text = _root.UserInfo["gold"];
        Viewer.PersonalContribute.text = _root.GuildInfo["teammemberinfo"]["worth"];
        int level = _root.GuildInfo["teaminfo"]["level"].AsInt;
        // Reads the next level's column from the sg_levelup row for M_GuildMain.levelUpIds[0]:
        // guild level 3 reads "lv4". If the row is missing, the label keeps its old text.
        SimpleJSON.JSONNode node = _root.getData("sg_levelup", M_GuildMain.levelUpIds[0]);
        if (null != node)
        {

            Viewer.NextLevelNeed.text = node["lv" + (level + 1)];
        }
        Viewer.GuildLv.text = level.ToString();
        Viewer.BulidExp.text = _root.GuildInfo["teaminfo"]["exp"];

    }

    /// <summary>
    /// Asks for the build list; the reply is handled by Php_36_13.
    /// </summary>
    public void sendCode()
    {
        SimpleJSON.JSONNode node = new SimpleJSON.JSONClass();
        node["code"] = "36-13";
        node["data"] = new SimpleJSON.JSONClass();
        _root.NetProxyInc.send_to_socket_php(node, true);
    }

    public void Destroy()
    {

        // Removes the two subscriptions made in init; the names must match those strings.
        EventCenter.instance().remove(this, "Php_36_13");
        EventCenter.instance().remove(this, "Php_36_9");


    }
}
