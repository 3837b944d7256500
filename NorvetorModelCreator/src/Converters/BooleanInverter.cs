namespace Norvetor.ModelCreator.Converters
{
    using System;
    using System.Windows.Data;

    /// <summary>
    ///     Converts a boolean value to an inverted boolean value
    /// </summary>
    internal sealed class BooleanInverter : IValueConverter
    {
        /// <summary>
        ///     Gets the single instance of this value converter.
        /// </summary>
        public static BooleanInverter Instance = new BooleanInverter();

        //* This is a singleton, hence the private constructor.
        private BooleanInverter()
        {
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
