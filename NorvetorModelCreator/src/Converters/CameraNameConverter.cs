/*
 * Builds a camera display name for a multi-binding from the profile in values[1], choosing the
 * model field by the profile's camera software. For ASCOM it reads the name through a short-lived
 * AscomProfileHelper, and any blank model becomes a fixed unavailable message.
 */
using Norvetor.ModelCreator.Core.EquipmentProfiles;
using Norvetor.ModelCreator.Core.SupportedSoftware;
using Norvetor.ModelCreator.Core.Utilities;
using System;
using System.Globalization;
using System.Windows.Data;
namespace Norvetor.ModelCreator.Converters;
internal sealed class CameraNameConverter : IMultiValueConverter {
    public static CameraNameConverter Instance;
    private CameraNameConverter() {
    }
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
        // A null or non-profile second value yields an empty string instead of throwing.
        if (values[1] is not IProfile profile) return string.Empty;
        // The first value is cast and discarded, so a non-null, non-string value still throws
        // InvalidCastException.
        _ = (string) values[0];
        switch (profile.CameraType) {
            case CameraSoftwareSupported.SGP:
                return GetDisplayName(profile.SGPCameraModel);
            case CameraSoftwareSupported.NINA:
                return GetDisplayName(profile.NINACameraModel);
            case CameraSoftwareSupported.ASCOM:
                // The helper gets the "Camera" device type and is disposed as soon as the display
                // value has been read.
                using (var helper = new AscomProfileHelper("Camera", profile.AscomCameraModel)){
                    return GetDisplayName(helper.GetDisplayValue());
                }
        }
        // Camera types without a case here show nothing.
        return string.Empty;
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
        throw new NotSupportedException();
    }

    private string GetDisplayName(string cameraModel) {
        // Null, empty or whitespace models give placeholder text, e.g. "" becomes "(Unavailable)
        // Unavailable cameraModel".
        if (string.IsNullOrWhiteSpace(cameraModel)) {

            return "(Unavailable) " + "Unavailable cameraModel";
        }
        return cameraModel;
    }

    static CameraNameConverter() {

        Instance = new CameraNameConverter();
    }
}
