/*
 * Fills one lineup row from an entry: name, level, bracketed guild name, strength and a
 * gender-based icon. The row object is named after user_id.
 */
using UnityEngine;

public class M_GuildCopyFightSortItem : ModelBase
{
	public V_GuildCopyFightSortItem Viewer;
	public C_GuildCopyFightSortItem Controler;

    public void init()
    {
    }

    public void initData(SimpleJSON.JSONNode nodeData)
    {

        SimpleJSON.JSONNode user = nodeData["userinfo"];
        Viewer.PlayerName.text = user["nickname"];
        Viewer.PlayerLevel.text = user["level"];
        Viewer.GuildName.text = "【" + user["teaminfo"]["name"] + "】";
		Viewer.PlayerFight.text = user["strength"];
		Viewer.PlayerIcon.spriteName= HeroUtil.getUserIconSpriteName(user["gender"].AsInt);
		Viewer.gameObject.name=nodeData["user_id"];

    }
}
