/*
 * Fills one chat row from a message node and returns its height. setInfo records the row index and
 * whether the sender is the local user; the icon click later uses these to open the user's own
 * info or to send the index to the chat controller.
 */
using UnityEngine;
using SimpleJSON;

public class M_ChatItem : ModelBase 
{
    public V_ChatItem Viewer;
    public C_ChatItem Controler;

    private int index;
    private bool isUserSelf;
    
	public void init()
    {
        Viewer.IconBtn.onClick.Add(new EventDelegate(this, "on_IconBtn_click", new EventData(this, null)));
    }

    /// <summary>
    /// Writes headpic, stars and color back into info's userinfo node, so the caller's node is
    /// changed as well as the row.
    /// </summary>
    public int setInfo(JSONNode info, bool isUser, int mIndex, string _teamId, string _teamName)
    {
        index = mIndex;
        isUserSelf = isUser;

        int _gender = info["userinfo"]["gender"].AsInt;
        int hero_id = info["userinfo"]["hero_id"].AsInt;
        JSONNode _userInfo = HeroUtil.getRoleUserInfoByHeroId(hero_id);
        info["userinfo"]["headpic"] = HeroUtil.getUserIconSpriteName(_gender);
        info["userinfo"]["stars"] = _userInfo["stars"];
        info["userinfo"]["color"] = _userInfo["color"];

        Viewer.Icon.spriteName = info["userinfo"]["headpic"];

        int bg_color = _userInfo["color"].AsInt;
        Viewer.IconBg.spriteName = ColorBgUtil.getBgColor1ByIndex(bg_color);

        string _name = HeroUtil.getUserNameColor(_gender) + (string)info["userinfo"]["nickname"];
        string teamName = string.Empty;
        string team_color = string.Empty;

        JSONNode tmpTeamInfo = info["userinfo"]["teaminfo"];
        // The team tag appears only when the sender's team id equals _teamId; the user's own rows
        // put _teamName in front, other rows append the sender's team name and then _teamName.
        if (tmpTeamInfo != null && !_root.json_is_null(tmpTeamInfo) && tmpTeamInfo["id"].Value == _teamId)
        {
            teamName = "[ffff00][" + _teamName + "]";
            team_color = "[ffffff][" + tmpTeamInfo["name"].Value + "]";
        }

        if (isUser)
        {
            _name = teamName + _name;
        }
        else
        {
            _name = _name + team_color + teamName;
        }

        Viewer.Name.text = _name;
        Viewer.Content.text = (string)info["content"];

        // Names wider than 106 are moved to the outer edge: right pivot at x 50 for the user, left
        // pivot at x -50 for others.
        if (Viewer.Name.width > 106)
        {
            Vector3 lp = Viewer.Name.transform.localPosition;
            if (isUser) 
            {
                Viewer.Name.pivot = UIWidget.Pivot.Right;
                lp.x =  50;
            }
            else
            {
                Viewer.Name.pivot = UIWidget.Pivot.Left;
                lp.x =  -50;
            }
            Viewer.Name.transform.localPosition = lp;
        }

        // A content height of 28 or less counts as one line: the bubble shrinks to the printed
        // text width plus 33, and the user's own text is right-aligned.
        if (Viewer.Content.height <= 28)
        {
            if (isUser)
            {
                Viewer.Content.alignment = NGUIText.Alignment.Right ;
            }
            Viewer.ContentBg.width = (int)(Viewer.Content.printedSize.x + 33);
        }

        int _vip_level = info["userinfo"]["vip"].AsInt;
        if (_vip_level > 0)
        {
            Viewer.Vip.text = "VIP" + _vip_level;
        }
        
        // Example: content height 60 gives a bubble of 86 and a row of 136; height 28 gives 54,
        // then 104, which is raised to the 130 minimum.
        int _h = Viewer.Content.height + 26;
        Viewer.ContentBg.height = _h;

        _h+=50;
        return Mathf.Max(_h, 130);
    }

    public void on_IconBtn_click(EventData e)
    {
        if (isUserSelf)
        {
            C_UserInfo userInfoCtrl = new C_UserInfo();
            _root.MVCManagerInc.add_control("C_UserInfo", userInfoCtrl);
        }
        else
        {
            _root.MVCManagerInc.send("C_Chat", "iconClick", index);
        }
    }

}
