/*
 * Converts an enum value into the camera-chooser enabled result from
 * EnumUtil.GetCameraChooserEnabled for one-way WPF bindings, using one shared instance built in
 * the static constructor.
 */
using Norvetor.ModelCreator.Core.SupportedSoftware;
using Norvetor.ModelCreator.Core.Utilities;
using System;
using System.Globalization;
using System.Windows.Data;
namespace Norvetor.ModelCreator.Converters;
internal sealed class CameraChooserEnableConverter : IValueConverter {
    public static CameraChooserEnableConverter Instance;
    private CameraChooserEnableConverter() {
    }
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
        // A value that is not an enum fails the cast with InvalidCastException.
        return EnumUtil.GetCameraChooserEnabled((Enum) value);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
        // Only one-way bindings are supported; writing back always throws.
        throw new NotSupportedException();
    }

    static CameraChooserEnableConverter() {

        Instance = new CameraChooserEnableConverter();
    }
}
