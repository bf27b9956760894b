using System.Reflection;

/// <summary>
/// iG_cmdSender decides its local mode once per process, as in the game; the example runs one theme a process.
/// Tests run several themes in one process, so they set the mode that the host would have set.
/// </summary>
public static class ThemeTestHost
{
	public static void UseLocalMode(bool local)
	{
		typeof(iG_cmdSender).GetField("m_bUseLocal", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(iG_cmdSender.Instance, local);
	}
}
