/*
 * Sets up the left vertical axis up to 90 in steps of 10, which the controller finds by that
 * maximum.
 */
using OxyPlot;
using OxyPlot.Annotations;
using OxyPlot.Axes;
using OxyPlot.Series;

namespace Norvetor.ModelCreator.Chart
{
    internal sealed class OxyPlotElAxis : AbstractOxyPlotAxis
    {
        public OxyPlotElAxis()
        {
            Maximum = 90;
            Position = AxisPosition.Left;
            MajorStep = 10;
            TickStyle = TickStyle.Inside;
        }
    }
}
