/*
 * WPF multi-binding converter that enables an equipment check box only when the first bound value
 * names a real equipment type and the second is the boolean false. One shared instance is exposed
 * through Instance because the constructor is private.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;

namespace Norvetor.ModelCreator.Converters
{
    internal sealed class EquipmentCheckBoxEnableConverter : IMultiValueConverter
    {
        public static readonly EquipmentCheckBoxEnableConverter Instance = new();

        private EquipmentCheckBoxEnableConverter()
        {
        }

        public object Convert(object[]? values,
                              Type targetType,
                              object? parameter,
                              CultureInfo? culture)
        {
            // A non-string first value becomes null and counts as not selected; the second value
            // must be a boxed false, so null or true disables the box.
            return IsEquipmentTypeSelected(values[0] as string) && values[1] is false;
        }

        private bool IsEquipmentTypeSelected(string value)
        {
            // "None" in any casing counts as no selection, the same as null or empty.
            return !string.IsNullOrEmpty(value) && !"None".Equals(value, StringComparison.OrdinalIgnoreCase);
        }

        public object[]? ConvertBack(object? value, Type[]? targetTypes, object? parameter, CultureInfo? culture)
        {
            throw new NotImplementedException();
        }
    }
}
