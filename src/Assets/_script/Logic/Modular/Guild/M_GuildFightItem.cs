/*
 * Fills one fight-round row from a node holding a "roundinfo" object: the round caption, both
 * names and icons, and the win and lose markers.
 */
using System;
using SimpleJSON; 

public class M_GuildFightItem : ModelBase
{
    public V_GuildFightItem Viewer;
    public C_GuildFightItem Controller;

    public M_GuildFightItem()
    {
    }

    public void init(JSONNode _json)
    {
        // For example, round "3" gives "第 3 场".
        Viewer.RoundNum.text = "第 " + _json["roundinfo"]["round"].Value + " 场";
        Viewer.LeftName.text = _json["roundinfo"]["attackername"];
        Viewer.RightName.text = _json["roundinfo"]["defendername"];
        Viewer.LeftIconMc.spriteName = _json["roundinfo"]["attackericon"].Value;
        Viewer.RightIconMc.spriteName = _json["roundinfo"]["defendericon"].Value;
        // Only the exact string "attacker" makes the left side the winner. Any other result shows
        // the right side as the winner. Markers are only switched on, so this expects a freshly
        // built row.
        if (_json["roundinfo"]["result"].Value.Equals("attacker"))
        {
            Viewer.WinLeftMc.gameObject.SetActive(true);
            Viewer.LoseRightMc.gameObject.SetActive(true);
        } else
        {
            Viewer.WinRightMc.gameObject.SetActive(true);
            Viewer.LoseLeftMc.gameObject.SetActive(true);
        }
    }

    public void Destroy()
    {

    }

}
