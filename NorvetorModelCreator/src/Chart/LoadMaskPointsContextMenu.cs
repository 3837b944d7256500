/*
 * Loads mask points when its menu entry is clicked by calling the injected mask manager; the model
 * manager stays null.
 */
using System.Windows;
using Norvetor.ModelCreator.Core.Points;

namespace Norvetor.ModelCreator.Chart
{
    /// <summary>
    ///     The command for loading mask points.
    /// </summary>
    internal sealed class LoadMaskPointsContextMenu : AbstractMenuItem
    {
        public LoadMaskPointsContextMenu(IMaskPointManager maskPointManager)
            : base(ChartResources.LoadMaskPoints, maskPointManager)
        {
        }

        protected override void Execute(object sender, RoutedEventArgs e)
        {
            maskPointManager.LoadPoints();
        }
    }
}
