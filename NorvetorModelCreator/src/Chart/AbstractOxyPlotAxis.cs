/*
 * Base class for linear chart axes: each starts at zero, cannot be panned, hides minor ticks, and
 * uses the shared LinearColor for major gridlines and text.
 */
using OxyPlot;
using OxyPlot.Axes;

namespace Norvetor.ModelCreator.Chart;

internal abstract class AbstractOxyPlotAxis : LinearAxis
{
    public static readonly OxyColor LinearColor;

    static AbstractOxyPlotAxis()
    {
        LinearColor = OxyColor.Parse("#DDDDDD");
    }

    protected AbstractOxyPlotAxis()
    {
        Minimum = 0;
        IsPanEnabled = false;
        MajorGridlineStyle = LineStyle.Solid;
        MajorGridlineColor = LinearColor;
        TextColor = LinearColor;
        MinorTickSize = 0;
    }
}
