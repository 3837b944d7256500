namespace Norvetor.ModelCreator.Converters
{
    using System;
    using System.Windows.Data;
    using ModelCreator.Core.DependencyInjection;
    using ModelCreator.Core.SupportedSoftware;
    using ModelCreator.Core.Utilities;
    using ModelCreator.ViewModels;

    internal abstract class AbstractAscomNameConverter : IValueConverter
    {
        protected string deviceType;

        /// <summary>
        ///     Takes a ASCOM device ID (name) and returns the Display display value
        ///     Used in the settings view to display the frienldy name of the ASCOM devices
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            using (AscomProfileHelper ascomProfileHelper = new AscomProfileHelper(deviceType, value as string))
            {
                return ascomProfileHelper.GetDisplayValue();
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    ///     Returns the Display display name for an ASCOM mount
    /// </summary>
    internal sealed class AscomMountNameConverter : AbstractAscomNameConverter
    {
        public AscomMountNameConverter() : base()
        {
            deviceType = Settings.BuiltinAscomDevices.MountDevice;
        }

        public static AscomMountNameConverter Instance = new AscomMountNameConverter();
    }

    /// <summary>
    ///     Returns the Display display name for an ASCOM dome
    /// </summary>
    internal sealed class AscomDomeNameConverter : AbstractAscomNameConverter
    {
        public AscomDomeNameConverter() : base()
        {
            deviceType = Settings.BuiltinAscomDevices.DomeDevice;
        }

        public static AscomDomeNameConverter Instance = new AscomDomeNameConverter();
    }

    /// <summary>
    ///     Returns the Display display name for an ASCOM observing conditions
    /// </summary>
    internal sealed class AscomObsCondNameConverter : AbstractAscomNameConverter
    {
        public AscomObsCondNameConverter() : base()
        {
            deviceType = Settings.BuiltinAscomDevices.ObsCondDevice;
        }

        public static AscomObsCondNameConverter Instance = new AscomObsCondNameConverter();
    }
}
