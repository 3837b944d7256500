/*
 * Multi-binding converter that enables a profile update button only when both bound values are
 * profiles with non-empty names that are equal ignoring case. If either value is null or either
 * name is empty, it returns false.
 */
using Norvetor.ModelCreator.Core.EquipmentProfiles;
using System;
using System.Windows.Data;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;

namespace Norvetor.ModelCreator.Converters
{
    internal sealed class ProfileUpdateButtonEnableConverter : IMultiValueConverter
    {
        public static readonly ProfileUpdateButtonEnableConverter Instance = new();

        private ProfileUpdateButtonEnableConverter()
        {
        }

        public object Convert(object[]? values,
                              Type targetType,
                              object? parameter,
                              CultureInfo? culture)
        {
            if (values[0] != null && values[1] != null)
            {
                // Each non-null value is cast to IProfile, so any other bound type throws
                // InvalidCastException.
                if (string.IsNullOrEmpty(((IProfile)values[0]).ProfileName) || string.IsNullOrEmpty(((IProfile)values[1]).ProfileName))
                {
                    return false;
                }

                // For example, names "Main" and "MAIN" give true, while "Main" and "Backup" give
                // false.
                return ((IProfile)values[0]).ProfileName.Equals(((IProfile)values[1]).ProfileName, StringComparison.OrdinalIgnoreCase);
            }

            return false;
        }

        public object[]? ConvertBack(object? value, Type[]? targetTypes, object? parameter, CultureInfo? culture)
        {
            throw new NotImplementedException();
        }
    }
}
