using OxyPlot;

namespace Norvetor.ModelCreator.ViewModels.MountModel;

internal sealed class ModelPlotViewModel {
    public PlotController ModelPlotController { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; }

    public XYModelPlotModel ModelPlotModel { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public ModelPlotViewModel(XYModelPlotController controller) {
        ModelPlotController = controller;
        ModelPlotModel = (XYModelPlotModel)controller.PlotModel;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Cleanup() {
        ((XYModelPlotController)ModelPlotController).Cleanup();
    }
}
