/*
 * Maps a quality index to sprite names, name color tags and Colors; every lookup clamps the index
 * to 1..6 first.
 */
using UnityEngine;

//品质颜色(1白 2绿 3蓝 4紫 5橙 6红)对应的底框、名字颜色
public class ColorBgUtil
{
	public const int ColorIndex_Purple = 4;
	public const int ColorIndex_Orange = 5;

	//资源(银币、金币等)的底框与名字颜色: 紫
	public static string BgColorPic_Resource = "props_5";
	public static string NameColor_Resource = "[ff00ff]";

	/// <summary>
	/// Slot 0 is never read because of the clamp.
	/// </summary>
	private static string[] nameColors = { "", "[ffffff]", "[00ff00]", "[00c8ff]", "[ff00ff]", "[ff6400]", "[ff0000]" };
	private static Color[] colors = { Color.white, Color.white, Color.green, new Color(0f, 200f / 255f, 1f), new Color(1f, 0f, 1f), new Color(1f, 100f / 255f, 0f), Color.red };

	private static int index(int color)
	{
		// For example, 0 becomes 1 and 9 becomes 6.
		return Mathf.Clamp(color, 1, 6);
	}

	//物品、武将图标的底框(与星级边框 props_2..props_7 同一套)
	public static string getBgColor1ByIndex(int color)
	{
		// Frames are offset by one: quality 3 gives "props_4".
		return "props_" + (index(color) + 1);
	}

	//阵容、将魂图标的底框
	public static string getBgColor2ByIndex(int color)
	{
		return "pinzhi_" + index(color);
	}

	//武将标签底图
	public static string getTagColorBgIndex(int color)
	{
		return "biaoqian_" + index(color);
	}

	//名字颜色前缀, 如 "[00ff00]"
	public static string getNameColorBgIndex(int color)
	{
		return nameColors[index(color)];
	}

	public static Color getColorBgIndex(int color)
	{
		return colors[index(color)];
	}

	//由底框名反查品质
	public static int getColorLvByBgColor(string sprite)
	{
		int lv;
		if (sprite != null && sprite.StartsWith("props_") && int.TryParse(sprite.Substring(6), out lv))
		{
			// Inverse of getBgColor1ByIndex: "props_4" gives 3, and names not of that form give 1.
			return index(lv - 1);
		}
		return 1;
	}
}
