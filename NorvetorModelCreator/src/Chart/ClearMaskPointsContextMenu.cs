/*
 * Clears the mask points when its menu entry is clicked by calling the injected mask manager; the
 * model manager stays null.
 */
using System.Windows;
using Norvetor.ModelCreator.Core.Points;

namespace Norvetor.ModelCreator.Chart
{
    /// <summary>
    ///     The command for clearing mask points.
    /// </summary>
    internal sealed class ClearMaskPointsContextMenu : AbstractMenuItem
    {
        public ClearMaskPointsContextMenu(IMaskPointManager maskPointManager)
            : base(ChartResources.ClearMaskPoints, maskPointManager)
        {
        }

        protected override void Execute(object sender, RoutedEventArgs e)
        {
            maskPointManager.ClearPoints();
        }
    }
}
