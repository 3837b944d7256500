/*
 * Takes the polar plot controller from the IoC container and exposes it and its plot model to the
 * view, while Cleanup forwards to the model's own cleanup.
 */
using Norvetor.ModelCreator.Chart;
using Norvetor.ModelCreator.Core.DependencyInjection;

namespace Norvetor.ModelCreator.ViewModels
{
	internal sealed class PolarChartViewModel
	{
		public PolarPlotController PolarPlotController { get; }
		public PolarPlotModel PolarPlotModel { get; }

		public PolarChartViewModel()
		{
			PolarPlotController = IoC.Get<PolarPlotController>();
			PolarPlotModel = PolarPlotController.PlotModel;
		}

		public void Cleanup()
		{
			PolarPlotModel.Cleanup();
		}
	}
}
