/*
 * Converts between System.Drawing.Color and WPF Color by copying the alpha, red, green and blue
 * channels unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Media;
namespace Norvetor.ModelCreator.Converters;
internal sealed class MediaColorToDrawingColorConverter : System.Windows.Data.IValueConverter {
    public static readonly MediaColorToDrawingColorConverter Instance = new();
    private MediaColorToDrawingColorConverter() {

    }
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
        // Convert expects the System.Drawing type; null or any other type fails the unboxing cast.
        System.Drawing.Color color = (System.Drawing.Color) value;
        return Color.FromArgb(color.A, color.R, color.G, color.B);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
        Color color = (Color) value;
        // The round trip keeps all four 8-bit channels, but FromArgb yields an unnamed colour, so
        // named-colour identity is lost.
        return System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
    }
}
