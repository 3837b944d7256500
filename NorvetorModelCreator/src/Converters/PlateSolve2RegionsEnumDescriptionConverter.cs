/*
 * Makes AbstractEnumDescriptionConverter work over PlateSolve2RegionsEnum, exposed through one
 * static Instance created in the static constructor.
 */
using Norvetor.ModelCreator.Core.PlateSolveParameterHelper;
using System;
namespace Norvetor.ModelCreator.Converters;
internal sealed class PlateSolve2RegionsEnumDescriptionConverter : AbstractEnumDescriptionConverter {
    public static PlateSolve2RegionsEnumDescriptionConverter Instance;

    static PlateSolve2RegionsEnumDescriptionConverter() {
        Instance = new PlateSolve2RegionsEnumDescriptionConverter();
    }

    /// <summary>
    /// Supplies the enum whose descriptions the base class uses for conversion.
    /// </summary>
    protected override Type GetEnumType() {
        return typeof(PlateSolve2RegionsEnum);
    }
}
