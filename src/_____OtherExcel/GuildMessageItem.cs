/*
 * Fills one message row from JSON: sender name, level and icon come from userinfo, time and
 * content from the node, plus one rank marker.
 */
using UnityEngine;

public class GuildMessageItem : MonoBehaviour
{
    public UISprite Icon;
    public UISprite IconBg;
    public UILabel Name;
    public UILabel Level;
    public UILabel Time;
    public UILabel Prof;
    public UILabel Content;
    public GameObject[] Rank;
    public void initData(SimpleJSON.JSONNode data)
    {
        Icon.spriteName = string.Empty;
        var array = data["userinfo"];
        Name.text = array["nickname"];
        Level.text = array["level"];
		Time.text = DateTimeUtil.time_to_string_e8 (data["createtime"].AsDouble);
        Icon.spriteName = HeroUtil.getUserIconSpriteName(array["gender"].AsInt);
        Content.text = data["content"];
        var rankIndex = data["rank"].AsInt;
        // Only Rank[rank] stays active: rank 1 shows Rank[1] and hides the others, and a rank
        // outside 0 to 2 hides all three.
        for (int i = 0; i < 3; i++)
        {
            if (i == rankIndex)
            {
                Rank[i].SetActive(true);
            }
            else
            {
                Rank[i].SetActive(false);
            }
        }
    }
    public void Destroy()
	{

		Object.Destroy (gameObject);
	}

}
