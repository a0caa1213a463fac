/// <summary>
/// Values shared by the game's scripts.
/// </summary>
public static class GameConstants
{
	/// <summary>
	/// World units along z that count as one point of run distance.
	/// </summary>
	public const float runUnitDistance = 1f;
}
