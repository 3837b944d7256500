using System.Windows;

namespace Norvetor.ModelCreator.Chart
{
    /// <summary>
    ///     The command for saving model points.
    /// </summary>
    internal sealed class SaveModelPointsContextMenu : AbstractMenuItem
    {
        protected override void Execute(object sender, RoutedEventArgs e)
        {
            modelPointManager.SavePoints();
        }
    }
}
