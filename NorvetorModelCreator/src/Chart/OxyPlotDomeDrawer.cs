/*
 * Chart annotation that shades the plot outside the dome slit, driven by equipment events. The
 * constructor subscribes to connection and position events; each handler updates state and
 * invalidates the plot, and Render draws two polygons from a DomeDrawingCalculator created on
 * first render. Nothing is drawn until a dome event has enabled drawing and an azimuth has
 * arrived.
 */
using System;
using System.Linq;
using Norvetor.ModelCreator.Core.Constants;
using Norvetor.ModelCreator.Core.Eventing;
using Norvetor.ModelCreator.Core.Extensions;
using OxyPlot;
using OxyPlot.Annotations;
using OxyPlot.Axes;

namespace Norvetor.ModelCreator.Chart;

internal sealed class OxyPlotDomeDrawer : Annotation
{
    private readonly OxyColor domeColor;
    private readonly IEventRegistry eventRegistry;
    private double domePosition;
    private bool drawDome;
    private DomeDrawingCalculator? drawingCalculator;

    public OxyPlotDomeDrawer(IEventRegistry eventRegistry)
    {
        this.eventRegistry = eventRegistry;
        SubscribeToEvents();
        // NaN means no azimuth is known yet; Render skips drawing while it holds.
        domePosition = double.NaN;
        domeColor = OxyColor.Parse(EquipmentColors.Telrad);
    }

    private void ConnectDisconnectHandler(EquipmentConnectedDisconnectedEvent e)
    {
        // A connect or disconnect message naming the dome turns drawing on; one naming the mount
        // turns it off and forgets the azimuth.
        if (InstrumentNames.Dome.Equals(e.Message, StringComparison.OrdinalIgnoreCase))
        {
            drawDome = true;
        }
        else if (InstrumentNames.Mount.Equals(e.Message, StringComparison.OrdinalIgnoreCase))
        {
            drawDome = false;
            domePosition = double.NaN;
        }

        PlotModel.InvalidatePlot(true);
    }

    private void DomePositionHandler(DomePositionEvent e)
    {
        domePosition = e.Az;
        PlotModel.InvalidatePlot(true);
    }

    private void SubscribeToEvents()
    {
        eventRegistry.RegisterEventConsumer<EquipmentConnectedDisconnectedEvent>(ConnectDisconnectHandler);
        eventRegistry.RegisterEventConsumer<DomePositionEvent>(DomePositionHandler);
    }

    public override void Render(IRenderContext rc)
    {
        base.Render(rc);

        if (drawingCalculator is null)
        {
            // The first axis ending at 360 is taken as azimuth and the first ending at 90 as
            // elevation; First throws if either is missing.
            drawingCalculator = new DomeDrawingCalculator(PlotModel.Axes.Where(x => x.Maximum.Equals(360))
                    .First(),
                PlotModel.Axes.Where(x => x.Maximum.Equals(90)).First());
        }

        if (drawDome)
        {
            if (domePosition is not double.NaN)
            {
                rc.DrawPolygon(drawingCalculator.GetDomeLeftHalf(domePosition), domeColor, OxyColors.White);
                rc.DrawPolygon(drawingCalculator.GetDomeRightHalf(domePosition), domeColor, OxyColors.WhiteSmoke);
            }
        }
    }
}
