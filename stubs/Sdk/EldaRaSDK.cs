// Stand-in for the EldaRa user-centre SDK: records each call; payments stay unpaid.
using System.Collections.Generic;

public static class EldaRaSDK
{
	public static List<string> Calls = new List<string>();

	public static void showCenterEldaRaSDK() { Calls.Add("showCenter"); }
	public static void openOfficeUrl() { Calls.Add("openOfficeUrl"); }
	public static void buyEldaRaSDK(string order) { Calls.Add("buy " + order); }
}
