/*
 * Takes a camera description string and returns EnumUtil's DSLR port setting result for
 * CameraEnum, for one-way bindings through a single static Instance.
 */
using Norvetor.ModelCreator.Core.Equipment;
using Norvetor.ModelCreator.Core.SupportedSoftware;
using Norvetor.ModelCreator.Core.Utilities;
using System;
using System.Globalization;
using System.Windows.Data;
namespace Norvetor.ModelCreator.Converters;
internal sealed class HasDSLRPortSettingConverter : IValueConverter {
    public static HasDSLRPortSettingConverter Instance;
    private HasDSLRPortSettingConverter() {
    }
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
        // The input must be the description text rather than the member name; a non-string value
        // fails the cast.
        return EnumUtil.GetHasDSLRPortSettingAttributeFromDescription((string) value, typeof(CameraEnum));
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
        // No reverse mapping exists, so two-way bindings throw.
        throw new NotSupportedException();
    }

    static HasDSLRPortSettingConverter() {

        Instance = new HasDSLRPortSettingConverter();
    }
}
