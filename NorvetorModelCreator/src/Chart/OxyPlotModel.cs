/*
 * Builds the azimuth-elevation chart: it adds point-number, dome and pause annotations, then
 * legend styling, two axes and one series per OxyPlotPointSeries value, and finally subscribes to
 * events. Model and mask points reach their series through collection views over the managers'
 * point lists. The mount-position series has no source and is filled directly by event handlers.
 * Marker colors come from AppSettings and are applied again when a customization event arrives,
 * and every handler redraws with InvalidatePlot(true) after changing data or colors.
 */
using Norvetor.ModelCreator.Core.Eventing;
using Norvetor.ModelCreator.Core.Points;
using Norvetor.ModelCreator.Core.Utilities;
using System;
using Norvetor.ModelCreator.Utilities;
using Norvetor.ModelCreator.Settings;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;

namespace Norvetor.ModelCreator.Chart;

internal sealed class OxyPlotModel : PlotModel
{
    #region Конструкторы
    public OxyPlotModel(IModelPointManager modelPointManager, IMaskPointManager maskPointManager, IEventRegistry eventRegistry)
    {
        // сохраняем ссылки на менеджер точек, чтобы получить доступ к нему в других методах
        this.modelPointManager = modelPointManager;
        this.maskPointManager = maskPointManager;
        this.eventRegistry = eventRegistry;
        this.Annotations.Add(new OxyPlotPointNumberAnnotation(modelPointManager, eventRegistry, false));
        this.Annotations.Add(new OxyPlotDomeDrawer(this.eventRegistry));
        this.Annotations.Add(new OxyPlotPauseImageAnnotation(eventRegistry));
        this.InitChart();
        // InitChart runs before SubscribeToEvents, so MountPositionSeries already exists before
        // any mount event handler can touch it.
        this.SubscribeToEvents();
    }
    #endregion
    #region Поля
    // ссылка на хранилище событий
    private readonly IEventRegistry eventRegistry;
    // ссылка на менеджер точек
    private readonly IMaskPointManager maskPointManager;
    // ссылка на менеджер точек
    private readonly IModelPointManager modelPointManager;
    // Ссылка на положение в данный момент.
    private OxyPlotPointScatterSeries MountPositionSeries;
    #endregion
    #region Свойства
    public bool EditMaskPoints { get; set; } = false;
    #endregion
    #region Методы
    /// <summary>
    /// Both helpers index into Series, so this must run only after InitSeries has filled it.
    /// </summary>
    private void ApplyCustomizations()
    {
        this.CustomizeBasePoints();
        this.CustomizeRefinementPoints();
    }
    /// <summary>
    /// The indexes assume InitSeries added the series in enum value order. Even indexes 0, 2, 4 and
    /// 6 are the base-point series: plain, next, solve failed and solve successful. Each of them
    /// must be a ScatterSeries for the cast to succeed.
    /// </summary>
    private void CustomizeBasePoints()
    {
        ((ScatterSeries)this.Series[0]).MarkerFill = OxyColor.Parse(AppSettings.BasePointColor);
        ((ScatterSeries)this.Series[2]).MarkerStroke = OxyColor.Parse(AppSettings.BasePointNextColor);
        ((ScatterSeries)this.Series[4]).MarkerStroke = OxyColor.Parse(AppSettings.BasePointSolveFailedColor);
        ((ScatterSeries)this.Series[6]).MarkerStroke = OxyColor.Parse(AppSettings.BasePointSolveSuccessfulColor);
    }
    /// <summary>
    /// This uses the same pattern on the odd indexes 1, 3, 5 and 7, so refinement series differ
    /// from their base counterparts only in color.
    /// </summary>
    private void CustomizeRefinementPoints()
    {
        ((ScatterSeries)this.Series[1]).MarkerFill = OxyColor.Parse(AppSettings.RefinementPointColor);
        ((ScatterSeries)this.Series[3]).MarkerStroke = OxyColor.Parse(AppSettings.RefinementPointNextColor);
        ((ScatterSeries)this.Series[5]).MarkerStroke = OxyColor.Parse(AppSettings.RefinementPointSolveFailedColor);
        ((ScatterSeries)this.Series[7]).MarkerStroke = OxyColor.Parse(AppSettings.RefinementPointSolveSuccessfulColor);
    }
    private void InitAxes()
    {
        this.Axes.Add(new OxyPlotAzAxis());
        this.Axes.Add(new OxyPlotElAxis());
    }
    private void InitChart()
    {
        this.PlotAreaBorderColor = OxyColor.Parse("#DDDDDD");
        this.InitLegends();
        this.InitAxes();
        this.InitSeries();
        this.ApplyCustomizations();
    }
    private void InitLegends()
    {
        this.LegendTextColor = OxyColor.Parse("#DDDDDD");
        this.LegendPosition = LegendPosition.BottomRight;
        this.LegendPlacement = LegendPlacement.Outside;
        this.LegendItemAlignment = HorizontalAlignment.Center;
        this.LegendOrientation = LegendOrientation.Horizontal;
    }
    private void InitSeries()
    {
        // Enum.GetValues returns the values sorted by value, and that fixes the series order the
        // customization indexes depend on.
        foreach (OxyPlotPointSeries pointSeries in Enum.GetValues(typeof(OxyPlotPointSeries)))
        {
            SeriesDetailsAttribute details = EnumUtil.GetAttribute<SeriesDetailsAttribute>(pointSeries);
            if (pointSeries == OxyPlotPointSeries.MountPosition)
            {
                // The mount series gets a null source, because its Points list is written directly
                // by the event handlers instead of being bound to data.
                this.MountPositionSeries = new OxyPlotPointScatterSeries(null, details);
                this.Series.Add(this.MountPositionSeries);
            }
            else if (pointSeries == OxyPlotPointSeries.MaskPoint)
            {
                // Only the mask series is an area. It is bound to a view that ChartUtility builds
                // for this enum value over the mask manager's list.
                this.Series.Add(new OxyPlotMaskAreaSeries(ChartUtility.CreateCollectionView<MaskPoint>(pointSeries, details, this.maskPointManager.PointList), details));
            }
            else
            {
                // Every other value becomes a scatter series with its own view over the same model
                // point list, so one list feeds several series.
                this.Series.Add(new OxyPlotPointScatterSeries(ChartUtility.CreateCollectionView<ModelPoint>(pointSeries, details, this.modelPointManager.PointList), details));
            }
        }
    }
    private void CustomizationHandler(AppCustomizationEvent e)
    {
        this.ApplyCustomizations();
        // Passing true makes OxyPlot reread the series data rather than only repaint.
        this.InvalidatePlot(true);
    }
    private void EquipmentConnectedDisconnectedHandler(EquipmentConnectedDisconnectedEvent e)
    {
        // The message text is matched case-insensitively. A connect or a disconnect event for the
        // mount clears its marker, and events for other equipment are ignored.
        if (MessageConstants.Mount.Equals(e.Message, StringComparison.OrdinalIgnoreCase))
        {
            this.MountPositionSeries.Points.Clear();
            this.InvalidatePlot(true);
        }
    }
    private void MountPositionEventHandler(MountPositionEvent e)
    {
        if (MessageConstants.Location.Equals(e.Message, StringComparison.OrdinalIgnoreCase))
        {
            // Clearing first keeps at most one marker, the latest reported Az/El pair.
            this.MountPositionSeries.Points.Clear();
            this.MountPositionSeries.Points.Add(new ScatterPoint(e.Az, e.El));
            this.InvalidatePlot(true);
        }
    }
    private void SubscribeToEvents()
    {
        this.eventRegistry.RegisterEventConsumer<EquipmentConnectedDisconnectedEvent>(this.EquipmentConnectedDisconnectedHandler);
        this.eventRegistry.RegisterEventConsumer<MountPositionEvent>(this.MountPositionEventHandler);
        this.eventRegistry.RegisterEventConsumer<AppCustomizationEvent>(this.CustomizationHandler);
    }
    #endregion
}
