using System.Windows;

namespace Norvetor.ModelCreator.Chart
{
    /// <summary>
    ///     The command for loading mask points.
    /// </summary>
    internal sealed class LoadMaskPointsContextMenu : AbstractMenuItem
    {
        protected override void Execute(object sender, RoutedEventArgs e)
        {
            maskPointManager.LoadPoints();
        }
    }
}
