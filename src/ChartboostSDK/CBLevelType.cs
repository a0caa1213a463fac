namespace ChartboostSDK
{
	/// <summary>
	/// This enum to be used for level gamification analytics. It specifies the type of level event.
	/// </summary>
	public enum CBLevelType
	{
		/// <summary>
		/// Numbering starts at 1, so OTHER_NONSEQUENTIAL is 5 and no member is 0.
		/// </summary>
		HIGHEST_LEVEL_REACHED = 1,
		CURRENT_AREA,
		CHARACTER_LEVEL,
		OTHER_SEQUENTIAL,
		OTHER_NONSEQUENTIAL
	}
}
