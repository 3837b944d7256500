namespace Norvetor.ModelCreator.Converters
{
    using System.Windows.Data;
    using ModelCreator.Core.SupportedSoftware;

    /// <summary>
    ///     Returns whether the utility named by the converter parameter is installed
    /// </summary>
    internal sealed class IsUtilityInstalledConverter : IValueConverter
    {
        /// <summary>
        ///     Gets the single instance of this value converter.
        /// </summary>
        public static IsUtilityInstalledConverter Instance = new IsUtilityInstalledConverter();

        //* This is a singleton, hence the private constructor.
        private IsUtilityInstalledConverter()
        {
        }

        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ISoftwareRegistry softwareRegistry = ModelCreator.Core.DependencyInjection.IoC.Get<ISoftwareRegistry>();

            _ = System.Enum.TryParse((string)parameter, out UtilitiesSupported utility);

            return softwareRegistry.GetUtilityDetails(utility) is not null;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }
}
