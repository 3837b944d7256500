/*
 * Builds the polar chart of model points: an angle axis of 0–360, a magnitude axis of 0–90, one
 * scatter series for each point type and state fed by a filtered view of the point manager's list,
 * and one series for the mount's position. The chart redraws when that list changes, when a
 * customization event recolours the series, and when mount events move or clear the position
 * marker. Cleanup detaches what the constructor attached: the list handler and the three event
 * consumers.
 */
using System;
using System.Collections.Specialized;
using Norvetor.ModelCreator.Core.Eventing;
using Norvetor.ModelCreator.Core.Points;
using Norvetor.ModelCreator.Settings;
using Norvetor.ModelCreator.Utilities;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;

#region

using static Norvetor.ModelCreator.Core.Utilities.EnumUtil;

#endregion

namespace Norvetor.ModelCreator.Chart;

internal sealed class PolarPlotModel : PlotModel
{
    private readonly IEventRegistry eventRegistry;
    private readonly IModelPointManager pointManager;
    /// <summary>
    /// Set by InitSeries during construction and then used by the mount event handlers.
    /// </summary>
    private OxyPlotPointScatterSeries MountPositionSeries = default!;

    public PolarPlotModel(IModelPointManager pointManager, IEventRegistry eventRegistry)
    {
        this.pointManager = pointManager;
        pointManager.PointList.CollectionChanged += HandlePointChanges;
        this.eventRegistry = eventRegistry;
        SetupChart();
        SubscribeToEvents();
    }

    public void Cleanup()
    {
        pointManager.PointList.CollectionChanged -= HandlePointChanges;
        UnsubscribeFromEvents();
    }

    private static AngleAxis GetAngleAxis() => new()
    {
        MajorGridlineStyle = LineStyle.Dot,
        MinorGridlineStyle = LineStyle.None,
        MajorStep = 30d,
        MinorStep = 30d,
        MajorGridlineColor = AbstractOxyPlotAxis.LinearColor,
        Minimum = 0,
        Maximum = 360d,
        TextColor = AbstractOxyPlotAxis.LinearColor,
        StartAngle = 90,
        EndAngle = 450d
    };

    /// <summary>
    /// Runs 0 to 90 with hidden labels; elevation is plotted as 90 minus it, so the centre stands
    /// for 90 and the rim for 0.
    /// </summary>
    private static MagnitudeAxis GetMagnitudeAxis() => new()
    {
        MajorGridlineStyle = LineStyle.Solid,
        MinorGridlineStyle = LineStyle.None,
        MajorGridlineColor = AbstractOxyPlotAxis.LinearColor,
        MajorStep = 30d,
        TextColor = OxyColors.Transparent,
        Minimum = 0,
        Maximum = 90
    };

    private void HandlePointChanges(object? sender, NotifyCollectionChangedEventArgs e) => InvalidatePlot(true);

    /// <summary>
    /// Walks the enum in declaration order and adds series in that order; skipping MaskPoint keeps
    /// the first eight series indexes equal to their enum values, which the Customize methods rely
    /// on.
    /// </summary>
    private void InitSeries()
    {
        foreach (OxyPlotPointSeries pointSeries in Enum.GetValues(typeof(OxyPlotPointSeries)))
        {
            var seriesDetails = GetAttribute<SeriesDetailsAttribute>(pointSeries);

            switch (pointSeries)
            {
                case OxyPlotPointSeries.MaskPoint:
                    continue;
                case OxyPlotPointSeries.MountPosition:
                    // The mount marker has no item source; the mount handlers set its points
                    // directly.
                    MountPositionSeries = new OxyPlotPointScatterSeries(null, seriesDetails);
                    ChartUtility.ConfigureAsPolarSeries(MountPositionSeries);
                    Series.Add(MountPositionSeries);
                    continue;
            }

            // Each series is bound to a view of the shared point list that passes only points
            // whose type and state match its SeriesDetails.
            var series = new OxyPlotPointScatterSeries(
                ChartUtility.CreateCollectionView<ModelPoint>(pointSeries, seriesDetails, pointManager.PointList),
                seriesDetails);

            ChartUtility.ConfigureAsPolarSeries(series);

            Series.Add(series);
        }
    }

    /// <summary>
    /// Axes go in before the series; the click controller finds them by their maximums of 90 and
    /// 360.
    /// </summary>
    private void SetupChart()
    {
        PlotType = PlotType.Polar;
        PlotAreaBorderThickness = new OxyThickness(0);
        var angleAxis = GetAngleAxis();
        Axes.Add(angleAxis);
        var magnitudeAxis = GetMagnitudeAxis();
        Axes.Add(magnitudeAxis);
        InitSeries();
    }

    /// <summary>
    /// Recolours the series from AppSettings, then asks for a full redraw so the new colours show.
    /// </summary>
    private void CustomizationHandler(AppCustomizationEvent e)
    {
        ApplyCustomizations();
        InvalidatePlot(true);
    }

    private void
        EquipmentConnectedDisconnectedHandler(EquipmentConnectedDisconnectedEvent e)
    {
        // Any connect or disconnect message for the mount clears the marker, whichever way the
        // state changed.
        if (MessageConstants.Mount.Equals(e.Message, StringComparison.OrdinalIgnoreCase))
        {
            MountPositionSeries.Points.Clear();
            InvalidatePlot(true);
        }
    }

    private void MountPositionEventHandler(MountPositionEvent e)
    {
        if (MessageConstants.Location.Equals(e.Message, StringComparison.OrdinalIgnoreCase))
        {
            MountPositionSeries.Points.Clear();
            // The magnitude is 90 minus elevation and the angle is azimuth, so elevation 30 at
            // azimuth 120 plots at (60, 120).
            MountPositionSeries.Points.Add(new ScatterPoint(90 - e.El, e.Az));
            InvalidatePlot(true);
        }
    }

    private void SubscribeToEvents()
    {
        eventRegistry.RegisterEventConsumer<EquipmentConnectedDisconnectedEvent>(EquipmentConnectedDisconnectedHandler);
        eventRegistry.RegisterEventConsumer<AppCustomizationEvent>(CustomizationHandler);
        eventRegistry.RegisterEventConsumer<MountPositionEvent>(MountPositionEventHandler);
    }

    private void UnsubscribeFromEvents()
    {
        eventRegistry.UnregisterEventConsumer<EquipmentConnectedDisconnectedEvent>(
            EquipmentConnectedDisconnectedHandler);
        eventRegistry.UnregisterEventConsumer<MountPositionEvent>(MountPositionEventHandler);
        eventRegistry.UnregisterEventConsumer<AppCustomizationEvent>(CustomizationHandler);
    }

    private void ApplyCustomizations()
    {
        CustomizeBasePoints();
        CustomizeRefinementPoints();
    }

    /// <summary>
    /// The casts index Series by enum value and hold only while InitSeries keeps the first eight
    /// series in enum order. The plain series take their colour as fill; the Next, failed and
    /// successful series take it as stroke.
    /// </summary>
    private void CustomizeBasePoints()
    {
        ((ScatterSeries)Series[(int)OxyPlotPointSeries.BasePointsNext]).MarkerStroke =
            OxyColor.Parse(AppSettings.BasePointNextColor);
        ((ScatterSeries)Series[(int)OxyPlotPointSeries.BasePointsSolveFailed]).MarkerStroke =
            OxyColor.Parse(AppSettings.BasePointSolveFailedColor);
        ((ScatterSeries)Series[(int)OxyPlotPointSeries.BasePointsSolveSuccessful]).MarkerStroke =
            OxyColor.Parse(AppSettings.BasePointSolveSuccessfulColor);
        ((ScatterSeries)Series[(int)OxyPlotPointSeries.BasePoints]).MarkerFill =
            OxyColor.Parse(AppSettings.BasePointColor);
    }

    private void CustomizeRefinementPoints()
    {
        ((ScatterSeries)Series[(int)OxyPlotPointSeries.RefinementPoints]).MarkerFill =
            OxyColor.Parse(AppSettings.RefinementPointColor);
        ((ScatterSeries)Series[(int)OxyPlotPointSeries.RefinementPointsNext]).MarkerStroke =
            OxyColor.Parse(AppSettings.RefinementPointNextColor);
        ((ScatterSeries)Series[(int)OxyPlotPointSeries.RefinementPointsSolveFailed]).MarkerStroke =
            OxyColor.Parse(AppSettings.RefinementPointSolveFailedColor);
        ((ScatterSeries)Series[(int)OxyPlotPointSeries.RefinementPointsSolveSuccessful]).MarkerStroke =
            OxyColor.Parse(AppSettings.RefinementPointSolveSuccessfulColor);
    }
}
