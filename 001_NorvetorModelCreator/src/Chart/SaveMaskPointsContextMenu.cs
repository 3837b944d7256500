using System.Windows;

namespace Norvetor.ModelCreator.Chart
{
    /// <summary>
    ///     The command for saving mask points.
    /// </summary>
    internal sealed class SaveMaskPointsContextMenu : AbstractMenuItem
    {
        protected override void Execute(object sender, RoutedEventArgs e)
        {
            maskPointManager.SavePoints();
        }
    }
}
