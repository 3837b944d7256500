/*
 * Clears the model points when its menu entry is clicked by calling ClearPoints on the injected
 * model manager; the mask manager stays null.
 */
using System.Windows;
using Norvetor.ModelCreator.Core.Points;

namespace Norvetor.ModelCreator.Chart
{
    /// <summary>
    ///     The command for clearing model points.
    /// </summary>
    internal sealed class ClearModelPointsContextMenu : AbstractMenuItem
    {
        public ClearModelPointsContextMenu(IModelPointManager modelPointManager)
            : base(ChartResources.ClearModelPoints, modelPointManager)
        {
        }

        protected override void Execute(object sender, RoutedEventArgs e)
        {
            modelPointManager.ClearPoints();
        }
    }
}
