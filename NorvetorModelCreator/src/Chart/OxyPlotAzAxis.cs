/*
 * Sets up a bottom plot axis with a maximum of 360, a major step of 30 and ticks drawn outside.
 */
using Norvetor.ModelCreator.Core.Helpers;
using OxyPlot.Axes;

namespace Norvetor.ModelCreator.Chart
{
    internal sealed class OxyPlotAzAxis : AbstractOxyPlotAxis
    {
        public OxyPlotAzAxis()
        {
            // The settings are applied through SystemHelper.RunSTATask, and Wait blocks the
            // constructor until they are set.
            SystemHelper.RunSTATask(() =>
            {
                Maximum = 360;
                Position = AxisPosition.Bottom;
                MajorStep = 30;
                TickStyle = TickStyle.Outside;
            }).Wait();
        }
    }
}
