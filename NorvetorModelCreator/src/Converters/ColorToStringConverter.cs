/*
 * Turns colour text into a WPF Color through ColorConverter and writes it back as its ToString
 * text.
 */
using System;
using System.Globalization;
using System.Windows.Media;
namespace Norvetor.ModelCreator.Converters;
internal sealed class ColorToStringConverter : System.Windows.Data.IValueConverter {
    public static readonly ColorToStringConverter Instance = new();

    private ColorToStringConverter() {

    }
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
        // Accepts named colours or hex text such as "#FF0000"; unparseable text throws
        // FormatException.
        return (Color) ColorConverter.ConvertFromString((string) value);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
        // A WPF Color prints as "#AARRGGBB", so red becomes "#FFFF0000".
        return value.ToString();
    }
}
