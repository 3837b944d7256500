/*
 * Saves model points when its menu entry is clicked by calling SavePoints on the injected model
 * manager; the mask manager stays null.
 */
using System.Windows;
using Norvetor.ModelCreator.Core.Points;

namespace Norvetor.ModelCreator.Chart
{
    /// <summary>
    ///     The command for saving model points.
    /// </summary>
    internal sealed class SaveModelPointsContextMenu : AbstractMenuItem
    {
        public SaveModelPointsContextMenu(IModelPointManager modelPointManager)
            : base(ChartResources.SaveModelPoints, modelPointManager)
        {
        }

        protected override void Execute(object sender, RoutedEventArgs e)
        {
            modelPointManager.SavePoints();
        }
    }
}
