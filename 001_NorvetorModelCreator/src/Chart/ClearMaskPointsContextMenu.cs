using System.Windows;

namespace Norvetor.ModelCreator.Chart
{
    /// <summary>
    ///     The command for clearing mask points.
    /// </summary>
    internal sealed class ClearMaskPointsContextMenu : AbstractMenuItem
    {
        protected override void Execute(object sender, RoutedEventArgs e)
        {
            maskPointManager.ClearPoints();
        }
    }
}
