/*
 * Loads model points when its menu entry is clicked by calling the injected model manager; the
 * mask manager stays null.
 */
using System.Windows;
using Norvetor.ModelCreator.Core.Points;

namespace Norvetor.ModelCreator.Chart
{
    /// <summary>
    ///     The command for loading model points.
    /// </summary>
    internal sealed class LoadModelPointsContextMenu : AbstractMenuItem
    {
        public LoadModelPointsContextMenu(IModelPointManager modelPointManager)
            : base(ChartResources.LoadModelPoints, modelPointManager)
        {
        }

        protected override void Execute(object sender, RoutedEventArgs e)
        {
            modelPointManager.LoadPoints();
        }
    }
}
