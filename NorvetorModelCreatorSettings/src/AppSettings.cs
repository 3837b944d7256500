/*
 * Exposes the application's persisted settings as static properties that read and write the shared
 * default settings instance. The properties cover log and main window layout, log colours,
 * alignment point options, dome geometry, point generator bounds and server sources. Setters
 * change only the in-memory instance, and values are stored when SaveSettings runs;
 * LastReadoutMode is the exception, since its setter saves at once. UpdateSettings carries
 * settings forward when the stored flag asks for it. UpdateServerAddresses rewrites the two source
 * settings when they match listed resource strings, which are fetched by index through
 * SettingKeys.
 */
using System.Drawing;

namespace Norvetor.ModelCreator.Settings
{
	public sealed partial class AppSettings
	{
		/// <summary>
		/// Like the other properties here, this one goes straight to the shared settings instance,
		/// so every reader sees a new value at once; unless noted otherwise, the value stays in
		/// memory only until SaveSettings runs.
		/// </summary>
		public static Color LogErrorColor
		{
			get => Props.logErrorColor;
			set => Props.logErrorColor = value;
		}

		public static double LogFontSize
		{
			get => Props.logFontSize;
			set => Props.logFontSize = value;
		}

		public static Color LogInfoColor
		{
			get => Props.logInfoColor;
			set => Props.logInfoColor = value;
		}

		public static Color LogWarningColor
		{
			get => Props.logWarningColor;
			set => Props.logWarningColor = value;
		}

		public static double LogWindowHeight
		{
			get => Props.logWindowHeight;
			set => Props.logWindowHeight = value;
		}

		public static double LogWindowLeft
		{
			get => Props.logWindowLeft;
			set => Props.logWindowLeft = value;
		}

		public static double LogWindowTop
		{
			get => Props.logWindowTop;
			set => Props.logWindowTop = value;
		}

		public static double LogWindowWidth
		{
			get => Props.logWindowWidth;
			set => Props.logWindowWidth = value;
		}

		public static bool ShowDebugLogMessages
		{
			get => Props.showDebugLogMessages;
			set => Props.showDebugLogMessages = value;
		}

		public static bool ShowLogOnError
		{
			get => Props.showLogOnError;
			set => Props.showLogOnError = value;
		}

		public static double MainWindowHeight
		{
			get => Props.mainWindowHeight;
			set => Props.mainWindowHeight = value;
		}

		public static double MainWindowLeft
		{
			get => Props.mainWindowLeft;
			set => Props.mainWindowLeft = value;
		}

		public static double MainWindowTop
		{
			get => Props.mainWindowTop;
			set => Props.mainWindowTop = value;
		}

		public static double MainWindowWidth
		{
			get => Props.mainWindowWidth;
			set => Props.mainWindowWidth = value;
		}

		public static string LastProfileSelection
		{
			get => Props.lastProfileSelection;
			set => Props.lastProfileSelection = value;
		}

		public static bool ClearExistingAlignment
		{
			get => Props.clearExistingAlignment;
			set => Props.clearExistingAlignment = value;
		}

		public static bool ExcludeSuccessfulPoints
		{
			get => Props.excludeSuccessfulPoints;
			set => Props.excludeSuccessfulPoints = value;
		}

		public static bool IncludeBasePoints
		{
			get => Props.includeBasePoints;
			set => Props.includeBasePoints = value;
		}

		public static bool IncludeRefinementPoints
		{
			get => Props.includeRefinementPoints;
			set => Props.includeRefinementPoints = value;
		}

		public static bool DoDomeGeometryCalculations
		{
			get => Props.doDomeGeometryCalculations;
			set => Props.doDomeGeometryCalculations = value;
		}

		public static double DomeDiameter
		{
			get => Props.domeDiameter;
			set => Props.domeDiameter = value;
		}

		public static double EastOffset
		{
			get => Props.eastOffset;
			set => Props.eastOffset = value;
		}

		public static double GemOffset
		{
			get => Props.gemOffset;
			set => Props.gemOffset = value;
		}

		public static double NorthOffset
		{
			get => Props.northOffset;
			set => Props.northOffset = value;
		}

		public static double VerticalOffset
		{
			get => Props.verticalOffset;
			set => Props.verticalOffset = value;
		}

		/// <summary>
		/// Unlike every other property in this class, the setter saves at once, so a new readout
		/// mode is stored even if SaveSettings is never called again.
		/// </summary>
		public static short LastReadoutMode
		{
			get => Props.lastReadoutMode;
			set { Props.lastReadoutMode = value; SaveSettings(); }
		}

		public static string BasePointColor
		{
			get => Props.basePointColor;
			set => Props.basePointColor = value;
		}

		public static string BasePointNextColor
		{
			get => Props.basePointNextColor;
			set => Props.basePointNextColor = value;
		}

		public static string BasePointSolveFailedColor
		{
			get => Props.basePointSolveFailedColor;
			set => Props.basePointSolveFailedColor = value;
		}

		public static string BasePointSolveSuccessfulColor
		{
			get => Props.basePointSolveSuccessfulColor;
			set => Props.basePointSolveSuccessfulColor = value;
		}

		public static string RefinementPointColor
		{
			get => Props.refinementPointColor;
			set => Props.refinementPointColor = value;
		}

		public static string RefinementPointNextColor
		{
			get => Props.refinementPointNextColor;
			set => Props.refinementPointNextColor = value;
		}

		public static string RefinementPointSolveFailedColor
		{
			get => Props.refinementPointSolveFailedColor;
			set => Props.refinementPointSolveFailedColor = value;
		}

		public static string RefinementPointSolveSuccessfulColor
		{
			get => Props.refinementPointSolveSuccessfulColor;
			set => Props.refinementPointSolveSuccessfulColor = value;
		}

		public static string FinalsSource
		{
			get => Props.finalsSource;
			set => Props.finalsSource = value;
		}

		public static string TAIUTCSource
		{
			get => Props.taiUTCSource;
			set => Props.taiUTCSource = value;
		}

		public static bool ClearedExistingModels
		{
			get => Props.clearedModels;
			set => Props.clearedModels = value;
		}

		public static bool PointGeneratorEqualAzSpacing
		{
			get => Props.pointGeneratorEqualAzSpacing;
			set => Props.pointGeneratorEqualAzSpacing = value;
		}

		public static int PointGeneratorMaxAltitude
		{
			get => Props.pointGeneratorMaxAltitude;
			set => Props.pointGeneratorMaxAltitude = value;
		}

		public static int PointGeneratorMaxAzimuth
		{
			get => Props.pointGeneratorMaxAzimuth;
			set => Props.pointGeneratorMaxAzimuth = value;
		}

		public static int PointGeneratorMinAltitude
		{
			get => Props.pointGeneratorMinAltitude;
			set => Props.pointGeneratorMinAltitude = value;
		}

		public static int PointGeneratorMinAzimuth
		{
			get => Props.pointGeneratorMinAzimuth;
			set => Props.pointGeneratorMinAzimuth = value;
		}

		public static int PointGeneratorPointsPerRow
		{
			get => Props.pointGeneratorPointsPerRow;
			set => Props.pointGeneratorPointsPerRow = value;
		}

		public static int PointGeneratorRows
		{
			get => Props.pointGeneratorRows;
			set => Props.pointGeneratorRows = value;
		}

		public static bool ShowPointNumber
		{
			get => Props.showPointNumber;
			set => Props.showPointNumber = value;
		}

		public static string SGPServerAddress
		{
			get => Props.sgpServerAddress;
			set => Props.sgpServerAddress = value;
		}

		public static string NINAServerAddress
		{
			get => Props.ninaServerAddress;
			set => Props.ninaServerAddress = value;
		}

		public static string UpdateServer
		{
			get => Props.updateServer;
			set => Props.updateServer = value;
		}

		/// <summary>
		/// Stores the shared instance through its Save method; within this class, only the
		/// LastReadoutMode setter and UpdateSettings call it besides outside callers.
		/// </summary>
		public static void SaveSettings()
		{
			Props.Save();
		}

		/// <summary>
		/// Replaces matching stored values of the TAI-UTC and finals sources with a fixed
		/// replacement, and two different stored values map to each replacement. The stored text is
		/// lowercased before comparing, so its case doesn't matter, but the resource string is
		/// compared exactly, so it can match only if that entry is lowercase. Nothing is saved
		/// here, so call SaveSettings afterwards to keep the change.
		/// </summary>
		public static void UpdateServerAddresses()
		{
			// A null stored source makes ToLower throw here, and a value that matches no entry is
			// left unchanged.
			if (GetResourceString(0).Equals(Props.taiUTCSource.ToLower()))
			{
				Props.taiUTCSource = GetResourceString(88);
			}
			if (GetResourceString(206).Equals(Props.finalsSource.ToLower()))
			{
				Props.finalsSource = GetResourceString(294);
			}
			if (GetResourceString(412).Equals(Props.taiUTCSource.ToLower()))
			{
				Props.taiUTCSource = GetResourceString(88);
			}
			if (GetResourceString(508).Equals(Props.finalsSource.ToLower()))
			{
				Props.finalsSource = GetResourceString(294);
			}
		}

		/// <summary>
		/// Runs the upgrade only while the stored upgradeRequired flag is set, so it happens at
		/// most once per flagged state.
		/// </summary>
		public static void UpdateSettings()
		{
			if (Props.upgradeRequired)
			{
				Props.Upgrade();
				Props.upgradeRequired = false;
				// Saving stores the cleared flag; without it, the upgrade would run again each
				// time this method is called.
				SaveSettings();
			}
		}

		public AppSettings()
		{
		}

		/// <summary>
		/// Evaluated on each access; every property and method in the class reaches the settings
		/// through this one accessor.
		/// </summary>
		private static Norvetor.ModelCreator.Settings.Properties.Settings Props => Norvetor.ModelCreator.Settings.Properties.Settings.Default;

		/// <summary>
		/// Casts the lookup result to string, so a non-string result throws InvalidCastException,
		/// while a null result passes through and fails later in the ToLower or Equals callers.
		/// </summary>
		private static string GetResourceString(int index) => (string)SettingKeys.ol99ukmDA(index);
	}
}
