// Stand-in for the Bugly crash-report agent: does nothing.
public static class BuglyAgent
{
	public static void ConfigDebugMode(bool on) { }
	public static void InitWithAppId(string id) { }
	public static void EnableExceptionHandler() { }
}
