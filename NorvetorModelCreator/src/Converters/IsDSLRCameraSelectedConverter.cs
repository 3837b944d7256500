/*
 * Multi-binding converter that decides whether a DSLR camera applies, given the selected camera
 * description in values[0] and a second string in values[1]. A blank camera gives false at once.
 * Otherwise a camera whose EvoKit description EnumUtil reports as DSLR gives true. For other
 * cameras, the result is true only when the camera equals the CameraSoftwareSupported description
 * and the second value matches one of two fixed names.
 */
using Norvetor.ModelCreator.Core.SupportedSoftware;
using Norvetor.ModelCreator.Core.Utilities;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Data;

namespace Norvetor.ModelCreator.Converters
{
    internal sealed class IsDSLRCameraSelectedConverter : IMultiValueConverter
    {
        public static IsDSLRCameraSelectedConverter Instance = new();

        private IsDSLRCameraSelectedConverter()
        {
        }

        public object Convert(object[]? values,
                              Type targetType,
                              object? parameter,
                              CultureInfo? culture)
        {
            // Direct casts accept null but throw InvalidCastException when a bound value is some
            // other non-string type.
            string cameraSelected = (string)values[0];
            string value = (string)values[1];

            // there is a possibility that UI get value from this converter before any _camera in ComboBox is selected
            if (string.IsNullOrWhiteSpace(cameraSelected))
            {
                return false;
            }

            value = value == null ? null : value.ToLower();

            // This check runs before the second value is looked at, so a DSLR camera returns true
            // whatever values[1] holds.
            if (EnumUtil.GetIsDSLRCameraAttributeFromDescription(cameraSelected, typeof(EvoKit)) == true)
            {
                return true;
            }

            // Any non-DSLR camera other than the CameraSoftwareSupported one returns false.
            if (!cameraSelected.Equals(CameraSoftwareSupported.CameraSoftwareSupported.GetDescriptionFromEnum(), StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            if ("Skywatcher EQ6-R Pro".Equals(value, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            // Both comparisons ignore case, and a null value matches neither name, giving false.
            return "Other supported model".Equals(value, StringComparison.OrdinalIgnoreCase);
        }

        public object[]? ConvertBack(object? value, Type[]? targetTypes, object? parameter, CultureInfo? culture)
        {
            throw new NotImplementedException();
        }
    }
}
