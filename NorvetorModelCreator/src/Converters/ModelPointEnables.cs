namespace Norvetor.ModelCreator.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;

    /// <summary>
    ///  Converter is used to set the enable state for the controls which are used to launch and
    ///  control the ASCOM model file.
    /// </summary>
    internal sealed class FileModelControlsEnableConverter : IMultiValueConverter
    {
        /// <summary>
        ///     Gets the single instance of this value converter.
        /// </summary>
        public static readonly FileModelControlsEnableConverter Instance = new FileModelControlsEnableConverter();

        //* This is a singleton, hence the private constructor.
        private FileModelControlsEnableConverter()
        {
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            return values[0] is not null && values[1] is not null && (int)values[0] > 0 ? (bool)values[1] : false;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }

    /// <summary>
    ///  Converter is used to set the enable state for the remove worst model point controls
    /// </summary>
    internal sealed class RemoveWorstModelPointEnableConverter : IMultiValueConverter
    {
        public static RemoveWorstModelPointEnableConverter Instance = new RemoveWorstModelPointEnableConverter();

        //* This is a singleton, hence the private constructor.
        private RemoveWorstModelPointEnableConverter()
        {
        }

        public object Convert(object[] values, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return values == null
                ? false
                : values[0] == null
                            ? false
                            : !(bool)values[0] && values[1] is not null ? true : false;
        }

        public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    ///  Converter is used to set the enable state for the remove selected model point controls
    /// </summary>
    internal sealed class RemoveSelectedModelPointEnableConverter : System.Windows.Data.IMultiValueConverter
    {
        public static RemoveSelectedModelPointEnableConverter Instance = new RemoveSelectedModelPointEnableConverter();

        //* This is a singleton, hence the private constructor.
        private RemoveSelectedModelPointEnableConverter()
        {
        }

        public object Convert(object[] values, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return values == null
                ? false
                : values[0] == null
                            ? false
                            : !(bool)values[0] && values[1] is not null
                                ? true
                                : false;
        }

        public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
