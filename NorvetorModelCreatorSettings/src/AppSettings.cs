using System.Drawing;
using System.Runtime.CompilerServices;

namespace Norvetor.ModelCreator.Settings
{
	public sealed partial class AppSettings
	{
		public static Color LogErrorColor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => Props.logErrorColor;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Props.logErrorColor = value;
		}

		public static double LogFontSize
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => Props.logFontSize;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Props.logFontSize = value;
		}

		public static Color LogInfoColor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => Props.logInfoColor;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Props.logInfoColor = value;
		}

		public static Color LogWarningColor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => Props.logWarningColor;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Props.logWarningColor = value;
		}

		public static double LogWindowHeight
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => Props.logWindowHeight;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Props.logWindowHeight = value;
		}

		public static double LogWindowLeft
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => Props.logWindowLeft;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Props.logWindowLeft = value;
		}

		public static double LogWindowTop
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => Props.logWindowTop;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Props.logWindowTop = value;
		}

		public static double LogWindowWidth
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => Props.logWindowWidth;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Props.logWindowWidth = value;
		}

		public static bool ShowDebugLogMessages
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => Props.showDebugLogMessages;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Props.showDebugLogMessages = value;
		}

		public static bool ShowLogOnError
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => Props.showLogOnError;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Props.showLogOnError = value;
		}

		public static double MainWindowHeight
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => Props.mainWindowHeight;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Props.mainWindowHeight = value;
		}

		public static double MainWindowLeft
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => Props.mainWindowLeft;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Props.mainWindowLeft = value;
		}

		public static double MainWindowTop
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => Props.mainWindowTop;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Props.mainWindowTop = value;
		}

		public static double MainWindowWidth
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => Props.mainWindowWidth;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Props.mainWindowWidth = value;
		}

		public static string LastProfileSelection
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => (string)Props.lastProfileSelection;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Props.lastProfileSelection = value;
		}

		public static bool ClearExistingAlignment
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => Props.clearExistingAlignment;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Props.clearExistingAlignment = value;
		}

		public static bool ExcludeSuccessfulPoints
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => Props.excludeSuccessfulPoints;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Props.excludeSuccessfulPoints = value;
		}

		public static bool IncludeBasePoints
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => Props.includeBasePoints;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Props.includeBasePoints = value;
		}

		public static bool IncludeRefinementPoints
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => Props.includeRefinementPoints;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Props.includeRefinementPoints = value;
		}

		public static bool DoDomeGeometryCalculations
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => Props.doDomeGeometryCalculations;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Props.doDomeGeometryCalculations = value;
		}

		public static double DomeDiameter
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => Props.domeDiameter;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Props.domeDiameter = value;
		}

		public static double EastOffset
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => Props.eastOffset;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Props.eastOffset = value;
		}

		public static double GemOffset
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => Props.gemOffset;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Props.gemOffset = value;
		}

		public static double NorthOffset
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => Props.northOffset;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Props.northOffset = value;
		}

		public static double VerticalOffset
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => Props.verticalOffset;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Props.verticalOffset = value;
		}

		public static short LastReadoutMode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => Props.lastReadoutMode;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { Props.lastReadoutMode = value; SaveSettings(); }
		}

		public static string BasePointColor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => (string)Props.basePointColor;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Props.basePointColor = value;
		}

		public static string BasePointNextColor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => (string)Props.basePointNextColor;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Props.basePointNextColor = value;
		}

		public static string BasePointSolveFailedColor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => (string)Props.basePointSolveFailedColor;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Props.basePointSolveFailedColor = value;
		}

		public static string BasePointSolveSuccessfulColor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => (string)Props.basePointSolveSuccessfulColor;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Props.basePointSolveSuccessfulColor = value;
		}

		public static string RefinementPointColor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => (string)Props.refinementPointColor;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Props.refinementPointColor = value;
		}

		public static string RefinementPointNextColor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => (string)Props.refinementPointNextColor;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Props.refinementPointNextColor = value;
		}

		public static string RefinementPointSolveFailedColor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => (string)Props.refinementPointSolveFailedColor;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Props.refinementPointSolveFailedColor = value;
		}

		public static string RefinementPointSolveSuccessfulColor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => (string)Props.refinementPointSolveSuccessfulColor;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Props.refinementPointSolveSuccessfulColor = value;
		}

		public static string FinalsSource
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => (string)Props.finalsSource;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Props.finalsSource = value;
		}

		public static string TAIUTCSource
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => (string)Props.taiUTCSource;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Props.taiUTCSource = value;
		}

		public static bool ClearedExistingModels
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => Props.clearedModels;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Props.clearedModels = value;
		}

		public static bool PointGeneratorEqualAzSpacing
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => Props.pointGeneratorEqualAzSpacing;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Props.pointGeneratorEqualAzSpacing = value;
		}

		public static int PointGeneratorMaxAltitude
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => Props.pointGeneratorMaxAltitude;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Props.pointGeneratorMaxAltitude = value;
		}

		public static int PointGeneratorMaxAzimuth
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => Props.pointGeneratorMaxAzimuth;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Props.pointGeneratorMaxAzimuth = value;
		}

		public static int PointGeneratorMinAltitude
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => Props.pointGeneratorMinAltitude;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Props.pointGeneratorMinAltitude = value;
		}

		public static int PointGeneratorMinAzimuth
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => Props.pointGeneratorMinAzimuth;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Props.pointGeneratorMinAzimuth = value;
		}

		public static int PointGeneratorPointsPerRow
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => Props.pointGeneratorPointsPerRow;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Props.pointGeneratorPointsPerRow = value;
		}

		public static int PointGeneratorRows
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => Props.pointGeneratorRows;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Props.pointGeneratorRows = value;
		}

		public static bool ShowPointNumber
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => Props.showPointNumber;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Props.showPointNumber = value;
		}

		public static string SGPServerAddress
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => (string)Props.sgpServerAddress;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Props.sgpServerAddress = value;
		}

		public static string NINAServerAddress
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => (string)Props.ninaServerAddress;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Props.ninaServerAddress = value;
		}

		public static string UpdateServer
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => (string)Props.updateServer;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Props.updateServer = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SaveSettings()
		{
			Props.Save();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void UpdateServerAddresses()
		{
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

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void UpdateSettings()
		{
			if (Props.upgradeRequired)
			{
				Props.Upgrade();
				Props.upgradeRequired = false;
				SaveSettings();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public AppSettings()
		{
		}

		private static Norvetor.ModelCreator.Settings.Properties.Settings Props => Norvetor.ModelCreator.Settings.Properties.Settings.Default;

		private static string GetResourceString(int index) => (string)SettingKeys.ol99ukmDA(index);
	}
}
