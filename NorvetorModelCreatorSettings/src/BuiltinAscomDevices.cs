namespace Norvetor.ModelCreator.Settings
{
	/// <summary>
	///     The ASCOM device types the program drives.
	/// </summary>
	public static class BuiltinAscomDevices
	{
		public const string MountDevice = "Telescope";

		public const string DomeDevice = "Dome";

		public const string ObsCondDevice = "ObservingConditions";
	}
}
