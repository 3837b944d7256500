/*
 * Adds the chart menu item that saves mask points, captioned from ChartResources.
 */
using System.Windows;
using Norvetor.ModelCreator.Core.Points;

namespace Norvetor.ModelCreator.Chart
{
    /// <summary>
    ///     The command for saving mask points.
    /// </summary>
    internal sealed class SaveMaskPointsContextMenu : AbstractMenuItem
    {
        public SaveMaskPointsContextMenu(IMaskPointManager maskPointManager)
            : base(ChartResources.SaveMaskPoints, maskPointManager)
        {
        }

        /// <summary>
        /// Hands the save to the mask point manager that the constructor passed to the base class.
        /// </summary>
        protected override void Execute(object sender, RoutedEventArgs e)
        {
            maskPointManager.SavePoints();
        }
    }
}
