/*
 * Connects the XY model plot and the online mount model view model in both directions. A left
 * click on a scatter point passes that point's X and Y to the view model. When the view model's
 * selected point changes, the matching point number is highlighted on the plot. The plot model is
 * resolved from the IoC container in the constructor. Cleanup removes the selection handler and
 * cleans up the plot model.
 */
using System;
using Norvetor.ModelCreator.Core.DependencyInjection;
using Norvetor.ModelCreator.Core.MountControl;
using Norvetor.ModelCreator.Core.ViewModels;
using OxyPlot;
using OxyPlot.Series;

namespace Norvetor.ModelCreator.ViewModels.MountModel
{
    internal sealed class XYModelPlotController : PlotController
    {
        private readonly XYModelPlotModel plotModel;
        private readonly MountModelOnlineViewModel viewModel;

        public XYModelPlotController(MountModelOnlineViewModel viewModel)
        {
            plotModel = IoC.Get<XYModelPlotModel>();
            BindLeftMouseClick();
            this.viewModel = viewModel;
            SubscribeToPointSelection();
        }

        public XYModelPlotModel PlotModel => plotModel;

        public void Cleanup()
        {
            viewModel.SelectedModelPoint.PropertyChanged -= SelectedModelPoint_PropertyChanged;
            PlotModel.Cleanup();
        }

        private void SelectedModelPoint_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The sender is the notifying property itself, so its Value is the new selection. A
            // null selection skips highlighting.
            var point = ((Core.Utilities.NotifyingProperty<ModelPointInformation>) sender).Value;
            if (point != null)
                PlotModel.HighlightPoint(point.PointNumber);
        }

        private void SubscribeToPointSelection()
        {
            viewModel.SelectedModelPoint.PropertyChanged += SelectedModelPoint_PropertyChanged;
        }

        private void BindLeftMouseClick()
        {
            this.BindMouseDown(OxyMouseButton.Left, new DelegatePlotCommand<OxyMouseDownEventArgs>(
                (view, controller, args) => LeftMouseClick(args)));
        }

        private void LeftMouseClick(OxyMouseDownEventArgs args)
        {
            if (args.HitTestResult == null || args.HitTestResult.Element == null) return;
            if (args.HitTestResult.Item == null) return;

            // Only hits on a scatter series are handled, found by comparing the element's string
            // form with the ScatterSeries type name, ignoring case.
            if (args.HitTestResult.Element.ToString()
                .Equals(typeof(ScatterSeries).FullName,
                    StringComparison.OrdinalIgnoreCase))
            {
                var scatterPoint = (ScatterPoint) args.HitTestResult.Item;

                viewModel.SetSelectedPointXY(scatterPoint.X, scatterPoint.Y);
            }
        }
    }
}
