/*
 * Exposes a polar plot controller and its plot model to a view, and forwards cleanup to that
 * controller.
 */
using OxyPlot;

namespace Norvetor.ModelCreator.ViewModels.MountModel;

internal sealed class PolarPlotViewModel {
    public PlotController PolarPlotController { get; }

    public PolarPlotModel PolarPlotModel { get; }

    public PolarPlotViewModel(PolarPlotController controller) {
        PolarPlotController = controller;
        PolarPlotModel = controller.PlotModel;
    }

    /// <summary>
    /// The cast holds because the read-only property is set only from the constructor's
    /// PolarPlotController argument.
    /// </summary>
    public void Cleanup() {
        ((PolarPlotController)PolarPlotController).Cleanup();
    }
}
