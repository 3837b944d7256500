using System;
using System.Globalization;
using System.Windows.Media;
using Norvetor.ModelCreator.Core.Logging;
using Norvetor.ModelCreator.Settings;

namespace Norvetor.ModelCreator.Converters
{
    internal sealed partial class LogSeverityToBrushConverter
    {
        /// <summary>
        ///     The brush of a log entry's severity, in the colours the customization window sets.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var color = (LogSeverity)value switch
            {
                LogSeverity.Error => AppSettings.LogErrorColor,
                LogSeverity.Notice => AppSettings.LogWarningColor,
                _ => AppSettings.LogInfoColor
            };
            return new SolidColorBrush(Color.FromArgb(color.A, color.R, color.G, color.B));
        }
    }
}
