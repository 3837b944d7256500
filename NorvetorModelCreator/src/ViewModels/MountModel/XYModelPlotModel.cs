/*
 * Draws model points as diamonds on a Cartesian X/Y chart whose two linear axes are symmetric
 * about zero. Each point gets its own scatter series, colored by how far its RMS is from the best
 * point's RMS. SetupChart creates both axes and keeps them in fields. SetAxisLimits later resizes
 * those axes, so SetupChart has to run first.
 */
using System;
using Norvetor.ModelCreator.Core.Eventing;
using Norvetor.ModelCreator.Core.MountControl;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;

namespace Norvetor.ModelCreator.ViewModels.MountModel
{
    internal sealed class XYModelPlotModel : AbstractPlotModel
    {
        private LinearAxis xAxis;
        private LinearAxis yAxis;

        public XYModelPlotModel(IEventRegistry eventRegistry, IMount mount) : base(eventRegistry, mount)
        {
        }

        protected override ScatterSeries GetSeriesWithPoint(ModelPointInformation point,
            ModelInformation modelInformation)
        {
            var series = new ScatterSeries
            {
                MarkerSize = defaultPointSize
            };


            // See https://github.com/oxyplot/oxyplot/issues/1518 to understand why are NaNs needed
            var scatterPoint = new ScatterPoint(point.XPos, point.YPos, double.NaN, double.NaN);

            // The offset is zero for the best point itself. For example, an RMS of 1.5 against a
            // best of 1.2 passes 0.3 to GetColorByOffset.
            series.MarkerFill = GetColorByOffset(point.PointRMS -
                                                 modelInformation.BestPoint.PointRMS);
            series.MarkerType = MarkerType.Diamond;
            series.Points.Add(scatterPoint);

            return series;
        }

        protected override void SetAxisLimits(ModelInformation modelInformation)
        {
            // The limit is the larger of the maximum and one more than the size of the minimum,
            // rounded up. For example, XPosMax 3.2 and XPosMin -4.5 give max(3.2, 5.5) = 5.5,
            // which rounds up to 6, so the axis runs from -6 to 6.
            SetAxisRange(xAxis, Math.Ceiling(Math.Max(modelInformation.XPosMax, Math.Abs(
                modelInformation.XPosMin) + 1)));

            SetAxisRange(yAxis, Math.Ceiling(Math.Max(modelInformation.YPosMax, Math.Abs(
                modelInformation.YPosMin) + 1)));

            // Resetting after the new limits drops any earlier zoom or pan, so the new range is
            // shown.
            ResetAllAxes();
        }

        private void SetAxisRange(LinearAxis axis, double limit)
        {
            axis.Maximum = limit;
            axis.Minimum = -limit;
        }

        protected override void SetupChart()
        {
            PlotAreaBorderThickness = new OxyThickness(0);
            PlotType = PlotType.Cartesian;

            Axes.Add(GetXAxis());
            Axes.Add(GetYAxis());
        }

        private static LinearAxis GetLinearAxis()
        {
            var axis = new LinearAxis();

            axis.MajorGridlineStyle = LineStyle.Solid;

            axis.MajorGridlineColor = LineColor;
            axis.TextColor = LineColor;
            axis.MinorGridlineColor = LineColor;
            axis.MinorTicklineColor = LineColor;
            axis.TicklineColor = LineColor;
            // This -10 to 10 starting range stays until SetAxisLimits replaces it.
            axis.Minimum = -10;
            axis.Maximum = 10;

            return axis;
        }

        private LinearAxis GetXAxis()
        {
            xAxis = GetLinearAxis();
            xAxis.Position = AxisPosition.Bottom;
            return xAxis;
        }

        private LinearAxis GetYAxis()
        {
            yAxis = GetLinearAxis();
            yAxis.Position = AxisPosition.Left;
            return yAxis;
        }
    }
}
