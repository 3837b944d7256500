using System.Windows;

namespace Norvetor.ModelCreator.Chart
{
    /// <summary>
    ///     The command for clearing model points.
    /// </summary>
    internal sealed class ClearModelPointsContextMenu : AbstractMenuItem
    {
        protected override void Execute(object sender, RoutedEventArgs e)
        {
            modelPointManager.ClearPoints();
        }
    }
}
