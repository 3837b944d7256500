/*
 * Links the mount-model polar chart to the online view model's point selection. Clicking a point
 * passes its polar coordinates to the view model, and a change of the selected point makes the
 * plot highlight it by number. The constructor takes the plot from the container and hooks the
 * selection; Cleanup unhooks it and cleans up the plot.
 */
using System;
using System.ComponentModel;
using Norvetor.ModelCreator.Core.DependencyInjection;
using Norvetor.ModelCreator.Core.Eventing;
using Norvetor.ModelCreator.Core.MountControl;
using Norvetor.ModelCreator.Core.Utilities;
using Norvetor.ModelCreator.Core.ViewModels;
using OxyPlot;
using OxyPlot.Series;

namespace Norvetor.ModelCreator.ViewModels.MountModel;

internal sealed class PolarPlotController : PlotController {
    private readonly MountModelOnlineViewModel viewModel;
    
    public PolarPlotModel PlotModel { get; }

    public PolarPlotController(MountModelOnlineViewModel viewModel) {
        this.viewModel = viewModel;

        PlotModel = IoC.Get<PolarPlotModel>();

        BindLeftMouseClick();
        SubscribeToPointSelection();
    }

    public void Cleanup() {
        viewModel.SelectedModelPoint.PropertyChanged -= SelectedModelPoint_PropertyChanged;
        PlotModel.Cleanup();
    }

    private void SelectedModelPoint_PropertyChanged(object sender, PropertyChangedEventArgs e) {
        if (((NotifyingProperty<ModelPointInformation>)sender).Value is { } modelPoint) {
            PlotModel.HighlightPoint(modelPoint.PointNumber);
        }
    }

    private void SubscribeToPointSelection() {
        viewModel.SelectedModelPoint.PropertyChanged += SelectedModelPoint_PropertyChanged;
    }

    private void BindLeftMouseClick() {
        this.BindMouseDown(OxyMouseButton.Left, new DelegatePlotCommand<OxyMouseDownEventArgs>(
                               (_, _, args) => LeftMouseClick(args)));
    }

    /// <summary>
    /// Each guard returns on a miss: no hit, no element, an element whose text isn't the full name
    /// of ScatterSeries, or an item that isn't a ScatterPoint.
    /// </summary>
    private void LeftMouseClick(OxyMouseDownEventArgs args) {
        if (args.HitTestResult is not { } hitTestResult) {
            return;
        }

        if (hitTestResult.Element == null) {
            return;
        }

        if (!hitTestResult.Element.ToString()!.Equals(typeof(ScatterSeries).FullName, StringComparison.OrdinalIgnoreCase)) {
            return;
        }

        if (hitTestResult.Item is not ScatterPoint scatterPoint) {
            return;
        }

        // X is the point's RMS and Y its error angle, as the plot model places them.
        viewModel.SetSelectedPointPolar(scatterPoint.X, scatterPoint.Y);
    }
}
