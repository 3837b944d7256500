using System.Windows;

namespace Norvetor.ModelCreator.Chart
{
    /// <summary>
    ///     The command for loading model points.
    /// </summary>
    internal sealed class LoadModelPointsContextMenu : AbstractMenuItem
    {
        protected override void Execute(object sender, RoutedEventArgs e)
        {
            modelPointManager.LoadPoints();
        }
    }
}
