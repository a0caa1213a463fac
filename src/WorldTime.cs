using System;

/// <summary>
/// Wall-clock time in whole seconds since 1970 (UTC), for timers that run while the app is closed.
/// </summary>
public static class WorldTime
{
	static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	public static int CurrentTime
	{
		get { return (int)(DateTime.UtcNow - Epoch).TotalSeconds; }
	}

	public static bool HasPassed(int time)
	{
		return CurrentTime >= time;
	}

	public static int SecondsFromNow(int time)
	{
		return time - CurrentTime;
	}

	/// <summary>
	/// Seconds as hours:minutes:seconds, e.g. 3725 gives "01:02:05"; a time past gives "00:00:00".
	/// </summary>
	public static string TimeString(int seconds)
	{
		TimeSpan span = TimeSpan.FromSeconds(Math.Max(seconds, 0));
		return string.Format("{0:00}:{1:00}:{2:00}", (int)span.TotalHours, span.Minutes, span.Seconds);
	}
}
