namespace Norvetor.ModelCreator.Settings
{
	/// <summary>
	///     The hidden string table that AppSettings reads by offset. Its encoded table is not part
	///     of this source, so every offset yields an empty string.
	/// </summary>
	internal static class SettingKeys
	{
		internal static object ol99ukmDA(int index) => string.Empty;
	}
}
