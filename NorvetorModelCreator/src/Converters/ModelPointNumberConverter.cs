namespace Norvetor.ModelCreator.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;

    /// <summary>
    ///     Converter is used to turn a zero-based model point index into a one-based point number.
    /// </summary>
    internal sealed class ModelPointNumberConverter : IValueConverter
    {
        public static ModelPointNumberConverter Instance = new ModelPointNumberConverter();

        private ModelPointNumberConverter()
        {
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (int)value + 1;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
