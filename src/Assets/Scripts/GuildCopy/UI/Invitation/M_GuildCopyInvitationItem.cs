/*
 * Fills one row of the invitation list with a player's name, level, guild name, strength and head
 * icon, and keeps the player's user id. Its invite and hire buttons hide the row and pass that id
 * to the model registered as "C_GuildCopyInvitation". initData must run before either button is
 * clicked so the id is set.
 */
using UnityEngine;
using SimpleJSON;

public class M_GuildCopyInvitationItem : ModelBase
{
    public V_GuildCopyInvitationItem Viewer;
    public C_GuildCopyInvitationItem Controler;

    private string user_id;                         //用户id

    public void init()
    {
        // Either button may be absent from the view.
        if(null != Viewer.InvitationBtn)
        {
          Viewer.InvitationBtn.onClick.Add(new EventDelegate(this, "on_invitation_click"));
        }
        if (null != Viewer.HireBtn)
        {
            Viewer.HireBtn.onClick.Add(new EventDelegate(this, "on_hire_click"));
        }
    }

    void on_icon_click()
    {
        

    }

    //邀请
    void on_invitation_click()
    {
        // The row hides at once, and the list's next initData reactivates it.
        Viewer.gameObject.SetActive(false);
        ((M_GuildCopyInvitation)_root.MVCManagerInc.get_model("C_GuildCopyInvitation")).invationClick(user_id);
    }

    //雇佣
    void on_hire_click()
    {
        Viewer.gameObject.SetActive(false);
        ((M_GuildCopyInvitation)_root.MVCManagerInc.get_model("C_GuildCopyInvitation")).hireClick(user_id);
    }


    public void initData(JSONNode nodeData)
    {
      
        JSONNode userinfo = nodeData["userinfo"];

        //玩家名字
        Viewer.PlayerName.text = userinfo["nickname"];

        //玩家等级
        Viewer.PlayerLevel.text = userinfo["level"];

        //帮会名字
        Viewer.GuildName.text = "【" + userinfo["teaminfo"]["name"] + "】";

        //征召战力
        Viewer.PlayerFight.text = userinfo["strength"];

        //头像
        JSONNode hireInfo = _root.getData("sg_hero", userinfo["hero_id"]);
        // The icon only changes when the hero lookup succeeds. Otherwise a reused row keeps the
        // previous player's sprite.
        if (null != hireInfo)
        {
            Viewer.PlayerIcon.spriteName = hireInfo["headpic"];
        }
        
        user_id = nodeData["user_id"];
        
    }

    public void Destroy()
    {
    }
}
