using System;
using System.Collections.Generic;

namespace Norvetor.ModelCreator.Core.Points
{
    public enum ModelPointType
    {
        BasePoint,
        RefinementPoint
    }

    public enum ModelPointState
    {
        Unsolved,
        Next,
        SolveFailed,
        SolveSuccessful
    }

    /// <summary>
    ///     A point as the charts plot it: X and Y on the azimuth/elevation chart, X as the distance from the zenith on the polar chart.
    /// </summary>
    public abstract class OxyPlotSeriesPoint
    {
        public abstract double PointX { get; }

        public abstract double PointY { get; }

        public double X => 90 - PointY;
    }

    public sealed class ModelPoint : OxyPlotSeriesPoint
    {
        public double PointAz { get; set; }

        public double PointEl { get; set; }

        public ModelPointType PointType { get; set; }

        public ModelPointState PointState { get; set; }

        public override double PointX => PointAz;

        public override double PointY => PointEl;
    }

    public sealed class MaskPoint
    {
        public double Az { get; set; }

        public double El { get; set; }
    }

    public static class EnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
            {
                action(item);
            }
        }
    }
}
