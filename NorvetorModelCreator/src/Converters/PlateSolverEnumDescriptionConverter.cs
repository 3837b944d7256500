/*
 * Makes AbstractEnumDescriptionConverter work over PlateSolverEnum, exposed through one static
 * Instance created in the static constructor.
 */
using Norvetor.ModelCreator.Core.PlateSolveParameterHelper;
using System;
namespace Norvetor.ModelCreator.Converters;
internal sealed class PlateSolverEnumDescriptionConverter : AbstractEnumDescriptionConverter {
    public static PlateSolverEnumDescriptionConverter Instance;

    static PlateSolverEnumDescriptionConverter() {
        Instance = new PlateSolverEnumDescriptionConverter();
    }

    /// <summary>
    /// Supplies the enum whose descriptions the base class uses.
    /// </summary>
    protected override Type GetEnumType() {
        return typeof(PlateSolverEnum);
    }
}
