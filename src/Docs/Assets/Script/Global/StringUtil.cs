/*
 * Text and parsing helpers for UI code: time formats built from sg_code words, splitting of
 * "a|b,c|d" strings, JSON merging, and turning a reward string into the icon, frame, stars and
 * name that a reward icon shows.
 */
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class StringUtil
{
	//资源奖励(type 1)的图标与名字(sg_code), 下标为资源id: 0银币 1金币 2经验 3将魂 4魂玉 5体力 6耐力 7声望 9vip
	private static string[] resIcons = { "yinbi_xiao", "jinbi_xiao", "exp", "jianghun", "soul_jade", "tili_zhong", "naili_zhong", "shengwang", "", "vipicon" };
	/// <summary>
	/// A code of 0 means no name text; slot 8 has neither an icon nor a code.
	/// </summary>
	private static int[] resCodes = { 10014, 10015, 10161, 10017, 10018, 10055, 10056, 10041, 0, 0 };

	//功能未开放的提示
	public static string maintenanceCode
	{
		get { return SceneConfig.instance()._root.getLanguageByCode(ConstTextId.text_id_10024); }
	}

	public static void showSystemTip(int code)
	{
		SceneConfig.instance().show_systemTips(SceneConfig.instance()._root.getLanguageByCode(code));
	}

	//"a|b|c,d|e|f" => [[a,b,c],[d,e,f]]
	public static string[][] str2Array(string str)
	{
		if (string.IsNullOrEmpty(str))
		{
			// Null or empty input gives zero rows, not one empty row.
			return new string[0][];
		}
		string[] rows = str.Split(',');
		string[][] result = new string[rows.Length][];
		for (int i = 0; i < rows.Length; i++)
		{
			result[i] = rows[i].Split('|');
		}
		return result;
	}

	//去掉第二项(id)重复的行, 保留先出现的
	public static ArrayList RemoveRepeater(string[][] arr)
	{
		ArrayList list = new ArrayList();
		List<string> ids = new List<string>();
		foreach (string[] row in arr)
		{
			// A row of one item uses that item as its id.
			string id = row.Length > 1 ? row[1] : row[0];
			if (!ids.Contains(id))
			{
				ids.Add(id);
				list.Add(row);
			}
		}
		return list;
	}

	//把 src 的每一项写进 dst
	public static void updateJsonNode(JSONClass src, JSONNode dst)
	{
		if (src == null || dst == null)
		{
			return;
		}
		foreach (KeyValuePair<string, JSONNode> kv in src)
		{
			// Keys already in dst are overwritten.
			dst[kv.Key] = kv.Value;
		}
	}

	//秒数 => "HH:MM:SS"
	public static string getFormatTime(int sec)
	{
		if (sec < 0)
		{
			sec = 0;
		}
		// Hours don't wrap: 3725 gives "01:02:05", and 90000 gives "25:00:00".
		return string.Format("{0:D2}:{1:D2}:{2:D2}", sec / 3600, sec / 60 % 60, sec % 60);
	}

	//秒数 => "X时X分X秒"
	public static string getFormatTimeCN(int sec)
	{
		if (sec < 0)
		{
			sec = 0;
		}
		return timeCN(sec / 3600, sec / 60 % 60, sec % 60);
	}

	//秒数 => "X天X时X分X秒"
	public static string getFormatTimeCN1(int sec)
	{
		if (sec < 0)
		{
			sec = 0;
		}
		// Here hours wrap at 24: 90061 is 1 day, 1 hour, 1 minute and 1 second.
		return sec / 86400 + SceneConfig.instance()._root.getLanguageByCode(10258) + timeCN(sec / 3600 % 24, sec / 60 % 60, sec % 60);
	}

	private static string timeCN(int h, int m, int s)
	{
		MainCore root = SceneConfig.instance()._root;
		return h + root.getLanguageByCode(10259) + m + root.getLanguageByCode(10260) + s + root.getLanguageByCode(10261);
	}

	//vip等级的数字图(0-9)
	public static string getVipSmallSpriteNameByVipLevel(int vip)
	{
		return "vipnum_" + vip;
	}

	public static string getVipBigSpriteNameByVipLevel(int vip)
	{
		return "vip_" + vip;
	}

	public static string getTagNameByHeromark(int heromark)
	{
		return "herotag_" + heromark;
	}

	//奖励 "type|id|count" (1资源 3物品 4武将 5宠物) => type, icon, iconbg, stars, name, count, mInfo(物品/武将/宠物的表数据)
	public static JSONNode getRewardInfo(MainCore root, string reward)
	{
		string[] info = reward.Split('|');
		JSONNode result = new JSONClass();
		result["type"] = info[0];
		// A missing count defaults to "1".
		result["count"] = info.Length > 2 ? info[2] : "1";
		JSONNode row = null;
		string icon = "icon1";
		switch (info[0])
		{
		case "1":
			int id = int.Parse(info[1]);
			// The resource id indexes both tables directly.
			result["icon"] = resIcons[id];
			result["iconbg"] = ColorBgUtil.BgColorPic_Resource;
			result["stars"] = "5";
			// For example, id 1 gives "jinbi_xiao" and the text of code 10015.
			result["name"] = 0 < resCodes[id] ? root.getLanguageByCode(resCodes[id]) : string.Empty;
			break;
		case "3":
			row = root.BagDataInc.getItemInfoById(info[1]);
			break;
		case "4":
			row = root.getData("sg_hero", info[1]);
			icon = "headpic";
			break;
		case "5":
			row = root.getData("sg_pet", info[1]);
			break;
		}
		// Only the item, hero and pet types look up a row; resources keep the values set above,
		// and unknown types carry just type and count.
		if (row != null)
		{
			// Heroes read their headpic field, and other rows read icon1.
			result["icon"] = row[icon].Value;
			result["iconbg"] = ColorBgUtil.getBgColor1ByIndex(row["color"].AsInt);
			result["stars"] = row["stars"].Value;
			result["name"] = row["name"].Value;
			result["mInfo"] = row;
		}
		return result;
	}
}
