/*
 * Registers the chart's OxyPlotController with Ninject bound to itself, so requests construct that
 * concrete type.
 */
namespace Norvetor.ModelCreator.DependencyInjection
{
    using ModelCreator.Chart;
    using Ninject.Modules;

    internal sealed class ModelCreatorUIModule : NinjectModule
    {
        public override void Load()
        {
            Bind<OxyPlotController>().To<OxyPlotController>();
        }
    }
}
