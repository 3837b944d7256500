/*
 * Draws model points on a polar chart, each at its RMS as magnitude and its error angle as angle,
 * coloured by how far its RMS lies above the best point's. SetupChart stores the magnitude axis
 * that SetAxisLimits later rescales, so setup must come first.
 */
using System;
using Norvetor.ModelCreator.Core.Eventing;
using Norvetor.ModelCreator.Core.MountControl;
using Norvetor.ModelCreator.Core.Utilities;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;

namespace Norvetor.ModelCreator.ViewModels.MountModel;

internal sealed class PolarPlotModel : AbstractPlotModel {
    private MagnitudeAxis magnitudeAxis = null!;

    public PolarPlotModel(IEventRegistry eventRegistry, IMount mount) : base(eventRegistry, mount) {
    }

    /// <summary>
    /// One series per point lets each point keep its own fill; the delta is zero for the best
    /// point.
    /// </summary>
    protected override ScatterSeries GetSeriesWithPoint(ModelPointInformation point, ModelInformation modelInformation) {
        var series = new ScatterSeries { MarkerSize = defaultPointSize };
        var delta = point.PointRMS - modelInformation.BestPoint.PointRMS;
        var highRMSPoint = new ScatterPoint(point.PointRMS, point.ErrorAngle);
        series.MarkerFill = GetColorByOffset(delta);
        series.MarkerType = MarkerType.Diamond;
        series.Points.Add(highRMSPoint);
        return series;
    }

    protected override void SetAxisLimits(ModelInformation modelInformation) {
        // One unit past the worst RMS, split into four steps rounded up: a worst RMS of 5.5 gives
        // a maximum of 6.5 and a step of 2.
        magnitudeAxis.Maximum = modelInformation.WorstPoint.PointRMS + 1;
        magnitudeAxis.MajorStep = Math.Ceiling(magnitudeAxis.Maximum / 4);
    }

    protected override void SetupChart() {
        PlotType = PlotType.Polar;
        Axes.Add(GetAngleAxis());
        magnitudeAxis = GetMagnitudeAxis();
        Axes.Add(magnitudeAxis);
        PlotAreaBorderThickness = new OxyThickness(0);
    }

    private AngleAxis GetAngleAxis() {
        return new AngleAxis {
            MajorGridlineStyle = LineStyle.Dot, 
            MinorGridlineStyle = LineStyle.None,
            MajorStep = 30,
            MinorStep = 30,
            MajorGridlineColor = LineColor,
            Minimum = 0,
            Maximum = 360,
            TextColor = LineColor,
            StartAngle = 90,
            EndAngle = 90 + 360
        };
    }

    /// <summary>
    /// The start and end positions are swapped, which reverses the magnitude direction.
    /// </summary>
    private MagnitudeAxis GetMagnitudeAxis() {
        return new MagnitudeAxis {
            MajorGridlineStyle = LineStyle.Solid, 
            MinorGridlineStyle = LineStyle.None,
            MajorGridlineColor = LineColor,
            MajorStep = 30,
            TextColor = LineColor,
            Minimum = 0,
            Maximum = 90,
            StartPosition = 1,
            EndPosition = 0,
        };
    }
}
