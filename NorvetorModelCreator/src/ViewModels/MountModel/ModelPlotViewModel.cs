/*
 * Exposes an XY plot controller and its plot model to a view, and forwards cleanup to that
 * controller.
 */
using OxyPlot;

namespace Norvetor.ModelCreator.ViewModels.MountModel;

internal sealed class ModelPlotViewModel {
    public PlotController ModelPlotController { get; }

    public XYModelPlotModel ModelPlotModel { get; }

    public ModelPlotViewModel(XYModelPlotController controller) {
        ModelPlotController = controller;
        ModelPlotModel = controller.PlotModel;
    }

    /// <summary>
    /// The cast holds because the read-only property is set only from an XYModelPlotController.
    /// </summary>
    public void Cleanup() {
        ((XYModelPlotController)ModelPlotController).Cleanup();
    }
}
