/*
 * Picks picture names for a player's look. A dress id is looked up in sg_dress, and the column for
 * the requested picture kind is narrowed to the player's gender. When the dress row is missing, a
 * gender-based default is used instead. The BySelf methods take the dress id from the hero's first
 * dress entry and use the hero's own pictures when it has none.
 */
using SimpleJSON;

//玩家形象(时装)的头像、全身像(DialogHead/)、战斗像(FightHead/)
//sg_dress 的 headpic/quanjiangpic/zhanjiangpic 按性别写成 "1|男,0|女"
public class HeroIconUtil
{
	public static string getHeadPicByOther(int dressId, int gender, MainCore root)
	{
		return dressPic(dressId, gender, root, "headpic", HeroUtil.getUserIconSpriteName(gender));
	}

	public static string getQuanjiangPicByOther(int dressId, int gender, MainCore root)
	{
		return dressPic(dressId, gender, root, "quanjiangpic", HeroUtil.getUserIconSpriteName(gender));
	}

	public static string getZhanjiangPicByOther(int dressId, int gender, MainCore root)
	{
		// Battle pictures fall back to one fixed sprite per gender, gender 0 taking the first.
		return dressPic(dressId, gender, root, "zhanjiangpic", gender == 0 ? "zhan_175" : "zhan_025");
	}

	//自己的武将: 穿着时装时用时装的图
	public static string getHeadPicBySelf(Hero hero, MainCore root)
	{
		int dressId = getDressId(hero);
		// Only a positive dress id counts; the gender comes from the player's UserInfo.
		return 0 < dressId ? getHeadPicByOther(dressId, root.UserInfo["gender"].AsInt, root) : hero.getHeadpic();
	}

	public static string getQuanjiangPicBySelf(Hero hero, MainCore root)
	{
		int dressId = getDressId(hero);
		return 0 < dressId ? getQuanjiangPicByOther(dressId, root.UserInfo["gender"].AsInt, root) : hero.getQuanjiangpic2();
	}

	//"1|男,0|女" 中性别对应的一项, 不分性别的原样返回
	public static string getGenderValue(string str, int gender)
	{
		// Strings without '|' come back unchanged. Otherwise the first item whose key equals the
		// gender wins, else the first item's value; e.g. "1|a,0|b" gives "b" for gender 0 and "a"
		// for gender 2.
		if (str == null || str.IndexOf('|') < 0)
		{
			return str;
		}
		string[] items = str.Split(',');
		foreach (string item in items)
		{
			string[] kv = item.Split('|');
			if (kv[0] == gender.ToString())
			{
				return kv[1];
			}
		}
		return items[0].Split('|')[1];
	}

	private static string dressPic(int dressId, int gender, MainCore root, string key, string defaultPic)
	{
		JSONNode data = root.getData("sg_dress", dressId.ToString());
		return data == null ? defaultPic : getGenderValue(data[key], gender);
	}

	//dressdata [[时装id, 背包id, 强化等级]]
	private static int getDressId(Hero hero)
	{
		JSONNode dress = hero.getDressdata();
		// Only the first entry's id is used; null or empty dress data means no dress (0).
		return dress != null && 0 < dress.Count ? dress[0][0].AsInt : 0;
	}
}
