/*
 * Draws a mount's model as an OxyPlot chart with one scatter series per model point, each coloured
 * by its error. The constructor subscribes to model-changed events, lets the subclass build the
 * chart, then draws any model the mount already holds. Each redraw stores the RMS spread between
 * the worst and best points, sets the axis limits and rebuilds the series. Subclasses supply the
 * chart setup, axis limits and per-point series. Callers must call Cleanup to drop the event
 * subscription.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Media;
using Norvetor.ModelCreator.Core.Eventing;
using Norvetor.ModelCreator.Core.MountControl;
using Norvetor.ModelCreator.Core.Points;
using Norvetor.ModelCreator.Core.ViewModels;
using OxyPlot;
using OxyPlot.Series;

namespace Norvetor.ModelCreator.ViewModels.MountModel;

internal abstract class AbstractPlotModel : PlotModel
{
    private readonly IEventRegistry eventRegistry;
    private readonly IMount mount;
    /// <summary>
    /// The worst point's RMS minus the best point's RMS. GetColorByOffset divides by this to scale
    /// an offset into the gradient's 0..1 range.
    /// </summary>
    private double modelErrorRange;

    protected const int defaultPointSize = 4;
    protected static readonly OxyColor LineColor;

    protected abstract void SetupChart();

    protected abstract ScatterSeries GetSeriesWithPoint(ModelPointInformation point,
        ModelInformation modelInformation);

    protected abstract void SetAxisLimits(ModelInformation modelInformation);

    public AbstractPlotModel(IEventRegistry eventRegistry, IMount mount)
    {
        this.eventRegistry = eventRegistry;
        this.mount = mount;
        // SetupChart and RestoreChartData run from the base constructor, before any subclass
        // constructor body, so subclass fields are not yet assigned when these overrides run.
        SubscribeToEvents();
        SetupChart();
        RestoreChartData();
    }

    private void RestoreChartData()
    {
        ModelInformation cachedModelInformation = mount.GetModelInformation();
        if (cachedModelInformation is not null)
        {
            HandleModelData(cachedModelInformation);
        }
    }

    public void Cleanup()
    {
        eventRegistry.UnregisterEventConsumer<MountModelEvent>(MountModelEventHandler);
    }

    protected void AddModelPoints(ModelInformation modelInformation)
    {
        Series.Clear();
        // One series is added per point, in ModelPoints order, so a series index equals a point's
        // position; HighlightPoint relies on this.
        modelInformation.ModelPoints.Value.ForEach(p => { Series.Add(GetSeriesWithPoint(p, modelInformation)); });
    }

    protected void HandleModelData(ModelInformation modelInformation)
    {
        if (modelInformation.WorstPoint is not null
            && modelInformation.BestPoint is not null)
        {
            modelErrorRange = modelInformation.WorstPoint.PointRMS - modelInformation.BestPoint.PointRMS;
            SetAxisLimits(modelInformation);
            AddModelPoints(modelInformation);
        }

        // The plot is redrawn even when the best or worst point is missing, and in that case the
        // earlier series stay in place.
        InvalidatePlot(true);
    }

    private void MountModelEventHandler(MountModelEvent e)
    {
        if (string.Equals(EventMessages.ModelChanged, e.Message, StringComparison.OrdinalIgnoreCase))
        {
            HandleModelData(mount.GetModelInformation());
        }
    }

    private void SubscribeToEvents()
    {
        eventRegistry.RegisterEventConsumer<MountModelEvent>(MountModelEventHandler);
    }

    public void HighlightPoint(int number)
    {
        ResetHighlight();

        // The index must be within Series, or this throws. After the reset, the doubling turns
        // size 4 into 8.
        ScatterSeries scatterSeries = (ScatterSeries)Series[number];
        scatterSeries.MarkerSize = scatterSeries.MarkerSize * 2;

        InvalidatePlot(true);
    }

    private void ResetHighlight()
    {
        Series.ForEach(s =>
        {
            ((ScatterSeries)s).MarkerSize = defaultPointSize;
        });
    }

    protected OxyColor GetColorByOffset(double offset)
    {
        GradientStop[] gradientStops = MountModelOnlineViewModel.GradientStops.OrderBy(x => x.Offset).ToArray();
        double normalizedOffset = modelErrorRange > 0 ? offset / modelErrorRange : 0;
        // These are the nearest stops at or below and at or above the scaled offset. An offset
        // outside the stops' range has no match, and Last or First then throws.
        GradientStop fullColorStop = gradientStops.Last(s => s.Offset <= normalizedOffset);
        GradientStop zeroColorStop = gradientStops.First(s => s.Offset >= normalizedOffset);

        double procentBasedOnStops = (normalizedOffset - fullColorStop.Offset) /
                                     (zeroColorStop.Offset - fullColorStop.Offset);
        double procentBasedOnStopsRounded = Math.Round(procentBasedOnStops, 2);
        // When the scaled offset lands exactly on a stop, both stops are the same, so the division
        // is 0/0 and yields NaN. Example: with stops 0 and 1, offset 0.5 and range 2 give 0.25,
        // and red running from 255 to 0 gives byte 191.
        if (double.IsNaN(procentBasedOnStopsRounded))
        {
            procentBasedOnStopsRounded = normalizedOffset;
        }

        byte a = (byte)((zeroColorStop.Color.A - fullColorStop.Color.A) * procentBasedOnStopsRounded +
                        fullColorStop.Color.A);
        byte r = (byte)((zeroColorStop.Color.R - fullColorStop.Color.R) * procentBasedOnStopsRounded +
                        fullColorStop.Color.R);
        byte g = (byte)((zeroColorStop.Color.G - fullColorStop.Color.G) * procentBasedOnStopsRounded +
                        fullColorStop.Color.G);
        byte b = (byte)((zeroColorStop.Color.B - fullColorStop.Color.B) * procentBasedOnStopsRounded +
                        fullColorStop.Color.B);
        return OxyColor.FromArgb(a, r, g, b);
    }

    /// <summary>
    /// Converts the system ControlLight colour to an OxyColor once for all instances.
    /// </summary>
    static AbstractPlotModel()
    {
        System.Drawing.Color lineColor = SystemColors.ControlLight;
        LineColor = OxyColor.FromArgb(lineColor.A, lineColor.R, lineColor.G, lineColor.B);
    }
}
