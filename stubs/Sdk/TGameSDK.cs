// Stand-in for the TGame sign-in and payment SDK: signs in the account the player is started with; payments stay unpaid.
using System.Collections;
using System.Collections.Generic;

public static class TGameSDK
{
	public static string Account = "player1";
	public static bool IsLogined, isNewRole;
	public static string MACAddress = "00:00:00:00:00:00", IDFA = "", Device = "standin", DeviceVersion = "1.0";
	public static Hashtable TokenNode = new Hashtable();
	public static Hashtable DeviceInfoNode = new Hashtable { { "device", Device }, { "deviceversion", DeviceVersion } };
	public static string UserInfo;
	public static List<string> Orders = new List<string>();
	public static bool PaidForTests;

	public static void login()
	{
		TokenNode = new Hashtable { { "uid", Account }, { "token", "token-" + Account } };
		IsLogined = true;
	}

	public static void logoutTGameSDK()
	{
		TokenNode = new Hashtable();
		IsLogined = false;
	}

	public static void setUserInfo(string info)
	{
		UserInfo = info;
	}

	// records the order; returns whether it was paid (never, unless a test says so)
	public static bool buyTGameSDK(string order)
	{
		Orders.Add(order);
		UnityEngine.Debug.Log("TGameSDK: order unpaid " + order);
		return PaidForTests;
	}
}
