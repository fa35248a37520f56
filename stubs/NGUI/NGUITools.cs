// Stand-ins for NGUI's NGUITools and RealTime (the members the project uses).
using UnityEngine;

public static class NGUITools
{
	public static float soundVolume = 1f;
}

public static class RealTime
{
	public static float time { get { return Time.realtimeSinceStartup; } }
}
