/*
 * Turns a dome azimuth into screen-space rectangles that shade the sky outside a slit 15 degrees
 * either side of the dome centre. The constructor reads both axes' extents and stores the plot
 * corners and pixels-per-degree in static fields, so every instance uses the values of the one
 * built last. Each half-method returns four corners spanning the full elevation range, or an empty
 * list when that half has no width.
 */
using System;
using System.Collections.Generic;
using OxyPlot;
using OxyPlot.Axes;

namespace Norvetor.ModelCreator.Chart;

internal sealed class DomeDrawingCalculator
{
    private static double azScale;
    private static ScreenPoint bottomLeft;
    private static double elScale;
    private static ScreenPoint topRight;
    private readonly Axis azAxis;
    private readonly Axis elAxis;

    public DomeDrawingCalculator(Axis azAxis, Axis elAxis)
    {
        this.azAxis = azAxis;
        this.elAxis = elAxis;
        topRight = new ScreenPoint(azAxis.Transform(azAxis.Maximum), elAxis.Transform(elAxis.Maximum));
        bottomLeft = new ScreenPoint(azAxis.Transform(azAxis.Minimum), elAxis.Transform(elAxis.Minimum));
        azScale = (topRight.X - bottomLeft.X) / (azAxis.Maximum - azAxis.Minimum);
        elScale = (topRight.Y - bottomLeft.Y) / (elAxis.Maximum - elAxis.Minimum);
    }

    /// <summary>
    /// Covers azimuth from the low end up to centre minus 15; e.g. centre 100 gives 0 to 85, and
    /// centre 350 wraps so the rectangle runs 5 to 335.
    /// </summary>
    public List<ScreenPoint> GetDomeLeftHalf(double domeCenter)
    {
        List<ScreenPoint> points = new();
        // Azimuth 0 is treated as 360, so centre 0 yields 15 to 345 here.
        if (domeCenter == 0)
        {
            domeCenter = 360;
        }

        // Centres below 15 have no left part; the right half covers the wrapped region instead.
        if (domeCenter - 15 < 0)
        {
            return points;
        }

        ScreenPoint topLeft =
            domeCenter + 15 > 360
                ? new ScreenPoint(bottomLeft.X + (domeCenter + 15 - 360) * azScale, bottomLeft.Y)
                : bottomLeft;

        ScreenPoint bottomRight =
            new ScreenPoint(bottomLeft.X + (domeCenter - 15) * azScale, topLeft.Y);

        ScreenPoint domeTopRight = new ScreenPoint(bottomRight.X, topRight.Y);
        ScreenPoint domeBottomLeft = new ScreenPoint(topLeft.X, domeTopRight.Y);

        points.Add(topLeft);
        points.Add(bottomRight);
        points.Add(domeTopRight);
        points.Add(domeBottomLeft);
        return points;
    }

    /// <summary>
    /// Covers centre plus 15 up to 360; near zero the far edge wraps back, e.g. centre 10 gives 25
    /// to 355.
    /// </summary>
    public List<ScreenPoint> GetDomeRightHalf(double domeCenter)
    {
        List<ScreenPoint> points = new();
        if (domeCenter == 0)
        {
            domeCenter = 360;
        }

        // Centres from 345 upward, and 0 after the mapping above, have no right part because the
        // left half already covers the wrap.
        if (domeCenter + 15 > 359)
        {
            return points;
        }

        ScreenPoint bottomRight = domeCenter - 15 < 0
            ? new ScreenPoint(topRight.X - Math.Abs(domeCenter - 15) * azScale, bottomLeft.Y)
            : new ScreenPoint(topRight.X, bottomLeft.Y);

        ScreenPoint topLeft =
            new ScreenPoint(bottomRight.X, topRight.Y);
        ScreenPoint domeBottomLeft =
            new ScreenPoint(topRight.X - (360 - domeCenter - 15) * azScale,
                topLeft.Y);
        ScreenPoint domeTopRight = new ScreenPoint(domeBottomLeft.X, bottomLeft.Y);

        points.Add(bottomRight);
        points.Add(topLeft);
        points.Add(domeBottomLeft);
        points.Add(domeTopRight);
        return points;
    }
}
