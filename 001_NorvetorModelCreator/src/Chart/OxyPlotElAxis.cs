using OxyPlot;
using OxyPlot.Annotations;
using OxyPlot.Axes;
using OxyPlot.Series;

namespace Norvetor.ModelCreator.Chart
{
    internal sealed class OxyPlotElAxis : AbstractOxyPlotAxis
    {
        protected override void BuildAxis()
        {
            Axis = new RadialAxis()
                   {
                       Maximum = 90,
                       Position = AxisPosition.Left,
                       MajorStep = 10,
                       TickStyle = TickStyle.Inside
                   };
        }
    }
}
