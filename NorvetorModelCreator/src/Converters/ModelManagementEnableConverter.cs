/*
 * Decides whether model management is enabled for the equipment selection passed as the binding
 * parameter. For "Mount" or "Telescope", in any case, it first requires values[0] to be non-blank
 * and values[1] false. It then defers to the IoC-resolved mount's CanManageModels.
 */
using Norvetor.ModelCreator.Core.DependencyInjection;
using Norvetor.ModelCreator.Core.MountControl;
using System;
using System.Globalization;
using System.Windows.Data;
namespace Norvetor.ModelCreator.Converters;
internal sealed class ModelManagementEnableConverter : IMultiValueConverter {
    public static readonly ModelManagementEnableConverter Instance = new();

    private ModelManagementEnableConverter() {

    }
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
        // The parameter must be a string; null makes the Equals calls below throw.
        string currentEquipmentSelection = (string) parameter;
        // The mount is resolved on every call, even when the early false return is taken.
        var mount = IoC.Get<IMount>();

        if (currentEquipmentSelection.Equals("Mount", StringComparison.OrdinalIgnoreCase) || currentEquipmentSelection.Equals("Telescope", StringComparison.OrdinalIgnoreCase)) {
            // For example, parameter "mount" with values ("", false) gives false, while ("EQ6",
            // false) goes on to CanManageModels.
            if (string.IsNullOrWhiteSpace((string) values[0]) || ((bool) values[1])) {
                return false;
            }
        }
        return mount.CanManageModels();
    }

    private bool IsEquipmentTypeSelected(string value) {
        // True for any non-empty text except "Undefined", compared ignoring case.
        return !string.IsNullOrEmpty(value) && !"Undefined".Equals(value, StringComparison.OrdinalIgnoreCase);
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
        throw new NotSupportedException();
    }
}
