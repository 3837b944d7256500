using OxyPlot;

namespace Norvetor.ModelCreator.ViewModels.MountModel;

internal sealed class PolarPlotViewModel {
    public PlotController PolarPlotController { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; }

    public PolarPlotModel PolarPlotModel { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public PolarPlotViewModel(PolarPlotController controller) {
        PolarPlotController = controller;
        PolarPlotModel = (PolarPlotModel)controller.PlotModel;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Cleanup() {
        ((PolarPlotController)PolarPlotController).Cleanup();
    }
}
