/*
 * Makes AbstractEnumDescriptionConverter work over PinPointCatalogEnum, exposed through one static
 * Instance created in the static constructor.
 */
using Norvetor.ModelCreator.Core.PinPointCatalogHelper;
using System;
namespace Norvetor.ModelCreator.Converters;
internal sealed class PinPointCatalogEnumDescriptionConverter : AbstractEnumDescriptionConverter {
    public static PinPointCatalogEnumDescriptionConverter Instance;

    static PinPointCatalogEnumDescriptionConverter() {
        Instance = new PinPointCatalogEnumDescriptionConverter();
    }

    /// <summary>
    /// Supplies the enum whose descriptions the base class uses for conversion.
    /// </summary>
    protected override Type GetEnumType() {
        return typeof(PinPointCatalogEnum);
    }
}
