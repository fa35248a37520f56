/*
 * Splits a string by regex into a List, and returns a random int with both ends included.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class DalnolixStd
{
	//按正则分隔, 如 "\\|"
	public static List<string> string_split(string str, string pattern)
	{
		return new List<string>(Regex.Split(str, pattern));
	}

	//[min, max] 之间的随机整数
	public static int rand_int(int min, int max)
	{
		// Unity's int Range excludes its max, hence the +1.
		return UnityEngine.Random.Range(min, max + 1);
	}
}

//同一工具的另一个名字
public class KunStd : DalnolixStd
{
}
