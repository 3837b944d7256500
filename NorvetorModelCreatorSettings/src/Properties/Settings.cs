// Persisted user settings behind AppSettings; each value is stored in the user's settings file.
using System.Configuration;
using System.Drawing;

namespace Norvetor.ModelCreator.Settings.Properties
{
	/// <summary>
	/// Typed access over ApplicationSettingsBase. Each property reads and writes the base indexer
	/// under its own name and casts the stored object back to the declared type. Every property
	/// here is user scoped, so values are kept per user. DefaultSettingValue is the text used when
	/// the user's file holds no value yet, and it is converted to the property's type.
	/// </summary>
	internal sealed class Settings : ApplicationSettingsBase
	{
		/// <summary>
		/// The one shared instance, wrapped by ApplicationSettingsBase.Synchronized so that reads
		/// and writes from several threads go through one lock. A second new Settings() would be a
		/// separate copy with its own values.
		/// </summary>
		public static Settings Default { get; } = (Settings)Synchronized(new Settings());

		/// <summary>
		/// Color defaults are colour names, converted to System.Drawing.Color when no stored value
		/// exists.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue("Red")]
		public Color logErrorColor
		{
			// The key must equal the property name, because ApplicationSettingsBase finds settings
			// by property name. Renaming the property therefore changes the key, and a value
			// stored under the old name is no longer read.
			get => (Color)this[nameof(logErrorColor)];
			set => this[nameof(logErrorColor)] = value;
		}

		/// <summary>
		/// "14" is converted to a double on first read. The unboxing cast needs the boxed value to
		/// be exactly double, so the declared type and the cast must change together.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue("14")]
		public double logFontSize
		{
			get => (double)this[nameof(logFontSize)];
			set => this[nameof(logFontSize)] = value;
		}

		[UserScopedSetting, DefaultSettingValue("Black")]
		public Color logInfoColor
		{
			get => (Color)this[nameof(logInfoColor)];
			set => this[nameof(logInfoColor)] = value;
		}

		[UserScopedSetting, DefaultSettingValue("DarkOrange")]
		public Color logWarningColor
		{
			get => (Color)this[nameof(logWarningColor)];
			set => this[nameof(logWarningColor)] = value;
		}

		[UserScopedSetting, DefaultSettingValue("450")]
		public double logWindowHeight
		{
			get => (double)this[nameof(logWindowHeight)];
			set => this[nameof(logWindowHeight)] = value;
		}

		[UserScopedSetting, DefaultSettingValue("-1")]
		public double logWindowLeft
		{
			get => (double)this[nameof(logWindowLeft)];
			set => this[nameof(logWindowLeft)] = value;
		}

		[UserScopedSetting, DefaultSettingValue("-1")]
		public double logWindowTop
		{
			get => (double)this[nameof(logWindowTop)];
			set => this[nameof(logWindowTop)] = value;
		}

		[UserScopedSetting, DefaultSettingValue("800")]
		public double logWindowWidth
		{
			get => (double)this[nameof(logWindowWidth)];
			set => this[nameof(logWindowWidth)] = value;
		}

		/// <summary>
		/// Boolean defaults are the strings "True" and "False", converted on first read.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue("False")]
		public bool showDebugLogMessages
		{
			get => (bool)this[nameof(showDebugLogMessages)];
			set => this[nameof(showDebugLogMessages)] = value;
		}

		[UserScopedSetting, DefaultSettingValue("True")]
		public bool showLogOnError
		{
			get => (bool)this[nameof(showLogOnError)];
			set => this[nameof(showLogOnError)] = value;
		}

		[UserScopedSetting, DefaultSettingValue("700")]
		public double mainWindowHeight
		{
			get => (double)this[nameof(mainWindowHeight)];
			set => this[nameof(mainWindowHeight)] = value;
		}

		[UserScopedSetting, DefaultSettingValue("-1")]
		public double mainWindowLeft
		{
			get => (double)this[nameof(mainWindowLeft)];
			set => this[nameof(mainWindowLeft)] = value;
		}

		[UserScopedSetting, DefaultSettingValue("-1")]
		public double mainWindowTop
		{
			get => (double)this[nameof(mainWindowTop)];
			set => this[nameof(mainWindowTop)] = value;
		}

		[UserScopedSetting, DefaultSettingValue("1000")]
		public double mainWindowWidth
		{
			get => (double)this[nameof(mainWindowWidth)];
			set => this[nameof(mainWindowWidth)] = value;
		}

		[UserScopedSetting, DefaultSettingValue("")]
		public string lastProfileSelection
		{
			get => (string)this[nameof(lastProfileSelection)];
			set => this[nameof(lastProfileSelection)] = value;
		}

		/// <summary>
		/// These four back the run options that ModelRunOptionsViewModel binds through AppSettings.
		/// The view model writes each change back, so a value given on the command line is kept for
		/// the next start.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue("True")]
		public bool clearExistingAlignment
		{
			get => (bool)this[nameof(clearExistingAlignment)];
			set => this[nameof(clearExistingAlignment)] = value;
		}

		[UserScopedSetting, DefaultSettingValue("False")]
		public bool excludeSuccessfulPoints
		{
			get => (bool)this[nameof(excludeSuccessfulPoints)];
			set => this[nameof(excludeSuccessfulPoints)] = value;
		}

		[UserScopedSetting, DefaultSettingValue("True")]
		public bool includeBasePoints
		{
			get => (bool)this[nameof(includeBasePoints)];
			set => this[nameof(includeBasePoints)] = value;
		}

		[UserScopedSetting, DefaultSettingValue("True")]
		public bool includeRefinementPoints
		{
			get => (bool)this[nameof(includeRefinementPoints)];
			set => this[nameof(includeRefinementPoints)] = value;
		}

		/// <summary>
		/// The dome geometry values that DomeGeometrySetupViewModel reads and writes through
		/// AppSettings; the diameter default is 3 and each offset default is 0.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue("False")]
		public bool doDomeGeometryCalculations
		{
			get => (bool)this[nameof(doDomeGeometryCalculations)];
			set => this[nameof(doDomeGeometryCalculations)] = value;
		}

		[UserScopedSetting, DefaultSettingValue("3")]
		public double domeDiameter
		{
			get => (double)this[nameof(domeDiameter)];
			set => this[nameof(domeDiameter)] = value;
		}

		[UserScopedSetting, DefaultSettingValue("0")]
		public double eastOffset
		{
			get => (double)this[nameof(eastOffset)];
			set => this[nameof(eastOffset)] = value;
		}

		[UserScopedSetting, DefaultSettingValue("0")]
		public double gemOffset
		{
			get => (double)this[nameof(gemOffset)];
			set => this[nameof(gemOffset)] = value;
		}

		[UserScopedSetting, DefaultSettingValue("0")]
		public double northOffset
		{
			get => (double)this[nameof(northOffset)];
			set => this[nameof(northOffset)] = value;
		}

		[UserScopedSetting, DefaultSettingValue("0")]
		public double verticalOffset
		{
			get => (double)this[nameof(verticalOffset)];
			set => this[nameof(verticalOffset)] = value;
		}

		/// <summary>
		/// Stored as a short; reading it through an int cast would throw, since unboxing needs the
		/// exact type.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue("0")]
		public short lastReadoutMode
		{
			get => (short)this[nameof(lastReadoutMode)];
			set => this[nameof(lastReadoutMode)] = value;
		}

		/// <summary>
		/// Point colours are kept as text, unlike the log colours above, which are Color values;
		/// code that draws with them has to convert the text.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue("#FF1E90FF")]
		public string basePointColor
		{
			get => (string)this[nameof(basePointColor)];
			set => this[nameof(basePointColor)] = value;
		}

		[UserScopedSetting, DefaultSettingValue("#FFFFFF00")]
		public string basePointNextColor
		{
			get => (string)this[nameof(basePointNextColor)];
			set => this[nameof(basePointNextColor)] = value;
		}

		[UserScopedSetting, DefaultSettingValue("#FFFF0000")]
		public string basePointSolveFailedColor
		{
			get => (string)this[nameof(basePointSolveFailedColor)];
			set => this[nameof(basePointSolveFailedColor)] = value;
		}

		[UserScopedSetting, DefaultSettingValue("#FF00FF00")]
		public string basePointSolveSuccessfulColor
		{
			get => (string)this[nameof(basePointSolveSuccessfulColor)];
			set => this[nameof(basePointSolveSuccessfulColor)] = value;
		}

		[UserScopedSetting, DefaultSettingValue("#FFFFA500")]
		public string refinementPointColor
		{
			get => (string)this[nameof(refinementPointColor)];
			set => this[nameof(refinementPointColor)] = value;
		}

		[UserScopedSetting, DefaultSettingValue("#FFFFFF00")]
		public string refinementPointNextColor
		{
			get => (string)this[nameof(refinementPointNextColor)];
			set => this[nameof(refinementPointNextColor)] = value;
		}

		[UserScopedSetting, DefaultSettingValue("#FFFF0000")]
		public string refinementPointSolveFailedColor
		{
			get => (string)this[nameof(refinementPointSolveFailedColor)];
			set => this[nameof(refinementPointSolveFailedColor)] = value;
		}

		[UserScopedSetting, DefaultSettingValue("#FF00FF00")]
		public string refinementPointSolveSuccessfulColor
		{
			get => (string)this[nameof(refinementPointSolveSuccessfulColor)];
			set => this[nameof(refinementPointSolveSuccessfulColor)] = value;
		}

		/// <summary>
		/// Both sources default to remote files; only the text of each location is stored here.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue("http://maia.usno.navy.mil/ser7/finals.all")]
		public string finalsSource
		{
			get => (string)this[nameof(finalsSource)];
			set => this[nameof(finalsSource)] = value;
		}

		[UserScopedSetting, DefaultSettingValue("http://maia.usno.navy.mil/ser7/tai-utc.dat")]
		public string taiUTCSource
		{
			get => (string)this[nameof(taiUTCSource)];
			set => this[nameof(taiUTCSource)] = value;
		}

		[UserScopedSetting, DefaultSettingValue("False")]
		public bool clearedModels
		{
			get => (bool)this[nameof(clearedModels)];
			set => this[nameof(clearedModels)] = value;
		}

		/// <summary>
		/// Equal spacing is on by default, so every generated row gets the full PointsPerRow count.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue("True")]
		public bool pointGeneratorEqualAzSpacing
		{
			get => (bool)this[nameof(pointGeneratorEqualAzSpacing)];
			set => this[nameof(pointGeneratorEqualAzSpacing)] = value;
		}

		/// <summary>
		/// The default altitude range runs from 20 to 80 degrees. Over 3 rows, Generate places the
		/// rows at 20, 50 and 80 degrees.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue("80")]
		public int pointGeneratorMaxAltitude
		{
			get => (int)this[nameof(pointGeneratorMaxAltitude)];
			set => this[nameof(pointGeneratorMaxAltitude)] = value;
		}

		/// <summary>
		/// With MinAzimuth 0, the default span is exactly 360. Generate treats that as a full
		/// circle, so no point is placed twice at 0 and 360.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue("360")]
		public int pointGeneratorMaxAzimuth
		{
			get => (int)this[nameof(pointGeneratorMaxAzimuth)];
			set => this[nameof(pointGeneratorMaxAzimuth)] = value;
		}

		[UserScopedSetting, DefaultSettingValue("20")]
		public int pointGeneratorMinAltitude
		{
			get => (int)this[nameof(pointGeneratorMinAltitude)];
			set => this[nameof(pointGeneratorMinAltitude)] = value;
		}

		[UserScopedSetting, DefaultSettingValue("0")]
		public int pointGeneratorMinAzimuth
		{
			get => (int)this[nameof(pointGeneratorMinAzimuth)];
			set => this[nameof(pointGeneratorMinAzimuth)] = value;
		}

		/// <summary>
		/// With 8 points over a full circle, the default rows get points 45 degrees apart, at 0,
		/// 45, and so on up to 315.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue("8")]
		public int pointGeneratorPointsPerRow
		{
			get => (int)this[nameof(pointGeneratorPointsPerRow)];
			set => this[nameof(pointGeneratorPointsPerRow)] = value;
		}

		/// <summary>
		/// A stored value below 1 still gives one row, because Generate raises it to 1.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue("3")]
		public int pointGeneratorRows
		{
			get => (int)this[nameof(pointGeneratorRows)];
			set => this[nameof(pointGeneratorRows)] = value;
		}

		[UserScopedSetting, DefaultSettingValue("False")]
		public bool showPointNumber
		{
			get => (bool)this[nameof(showPointNumber)];
			set => this[nameof(showPointNumber)] = value;
		}

		[UserScopedSetting, DefaultSettingValue("True")]
		public bool upgradeRequired
		{
			get => (bool)this[nameof(upgradeRequired)];
			set => this[nameof(upgradeRequired)] = value;
		}

		/// <summary>
		/// The web interface base addresses are kept as plain text; a trailing slash stays as
		/// entered.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue("http://localhost:59590")]
		public string sgpServerAddress
		{
			get => (string)this[nameof(sgpServerAddress)];
			set => this[nameof(sgpServerAddress)] = value;
		}

		[UserScopedSetting, DefaultSettingValue("http://localhost:1888")]
		public string ninaServerAddress
		{
			get => (string)this[nameof(ninaServerAddress)];
			set => this[nameof(ninaServerAddress)] = value;
		}

		/// <summary>
		/// Kept as plain text like the addresses above; nothing here checks its form.
		/// </summary>
		[UserScopedSetting, DefaultSettingValue("http://localhost:8180/modelcreator")]
		public string updateServer
		{
			get => (string)this[nameof(updateServer)];
			set => this[nameof(updateServer)] = value;
		}
	}
}
