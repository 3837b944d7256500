/*
 * Converter for log severity, exposed as one shared instance through Instance. ConvertBack throws,
 * so bindings must be one-way.
 */
using Norvetor.ModelCreator.Core.Logging;
using Norvetor.ModelCreator.Settings;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Data;

namespace Norvetor.ModelCreator.Converters
{
    internal sealed partial class LogSeverityToBrushConverter : IValueConverter
    {
        public static readonly LogSeverityToBrushConverter Instance = new();

        private LogSeverityToBrushConverter()
        {
        }

        /// <summary>
        /// Throws on every call, so a two-way binding fails when it writes back.
        /// </summary>
        public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo? culture)
        {
            throw new NotImplementedException();
        }
    }
}
