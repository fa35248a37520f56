/*
 * Shows one guild join request and sends the player's choice on it. initData copies the
 * applicant's icon, name, level and strength from data["userinfo"] into the labels, and keeps the
 * root and user id. The two buttons then pass "agree" or "reject" with that id to the
 * M_GuildMember model. initData must run before any click, since the handlers go through _root.
 */
using UnityEngine;

public class GuildAuditItem : MonoBehaviour
{
    public MVCEventTrigger AgreenBtn;
    public MVCEventTrigger RejectBtn;

    public UISprite RoleIcon;
    public UISprite RoleIconBg;
    public UILabel Name;
    public UILabel Level;
    public UILabel Fight;
    public UILabel ArenaRank;

    private MainCore _root;
    void Awake()
    {
        // Each button is tied to its handler by method name, so renaming on_agreen_click or
        // on_reject_click breaks the click.
        this.AgreenBtn.onClick.Add(new EventDelegate(this, "on_agreen_click", new EventData(this, null)));
        this.RejectBtn.onClick.Add(new EventDelegate(this, "on_reject_click", new EventData(this, null)));
    }

    void on_agreen_click()
    {
        (this._root.MVCManagerInc.get_model("C_GuildMember") as M_GuildMember).OnAuditClick("agree", userid);
    }
    void on_reject_click()
    {
        (this._root.MVCManagerInc.get_model("C_GuildMember") as M_GuildMember).OnAuditClick("reject", userid);
    }

    private int userid = 0;
    public void initData(SimpleJSON.JSONNode data, MainCore root)
    {
        this._root = root;
        SimpleJSON.JSONNode userInfo = data["userinfo"];
        this.RoleIcon.spriteName = HeroUtil.getUserIconSpriteName(userInfo["gender"].AsInt);
        this.Name.text = userInfo["nickname"];
        this.Level.text = userInfo["level"];
        this.Fight.text = userInfo["strength"];
        this.ArenaRank.text = "10";
        // The id stays 0 until initData runs, and both handlers send whatever value it holds.
        this.userid = userInfo["user_id"].AsInt;
    }
}
