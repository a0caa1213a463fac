/// <summary>
/// Builds the keys the game uses outside itself.
/// </summary>
public static class Key
{
	const string IAP_PREFIX = "iap.";

	/// <summary>
	/// The store product id of an item: store ids take lowercase letters, digits, '_' and '.'.
	/// </summary>
	public static string MakeIAPKey(string id)
	{
		return IAP_PREFIX + id.ToLowerInvariant();
	}
}
