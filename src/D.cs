using System.Diagnostics;

/// <summary>
/// Debug output chosen per file: a call is compiled only where the calling file defines one of
/// the levels named on the method (DEBUG_LEVEL_LOG prints all, DEBUG_LEVEL_WARN warnings and
/// errors, DEBUG_LEVEL_ERROR errors only).
/// </summary>
public static class D
{
	[Conditional("DEBUG_LEVEL_LOG")]
	public static void log(string format, params object[] args)
	{
		UnityEngine.Debug.Log(Format(format, args));
	}

	[Conditional("DEBUG_LEVEL_LOG"), Conditional("DEBUG_LEVEL_WARN")]
	public static void warn(string format, params object[] args)
	{
		UnityEngine.Debug.LogWarning(Format(format, args));
	}

	[Conditional("DEBUG_LEVEL_LOG"), Conditional("DEBUG_LEVEL_WARN"), Conditional("DEBUG_LEVEL_ERROR")]
	public static void assert(bool condition, string format, params object[] args)
	{
		if (!condition)
		{
			UnityEngine.Debug.LogError(Format(format, args));
		}
	}

	static string Format(string format, object[] args)
	{
		return args.Length > 0 ? string.Format(format, args) : format;
	}
}
