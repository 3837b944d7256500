/*
 * Attaches chart-series styling and a name to fields. Colors come in as strings because an
 * attribute argument can't be an OxyColor, and they are parsed when reflection instantiates the
 * attribute. Three chained constructors each add more: style and name only, then a marker shape,
 * then a point type and state with a circle marker.
 */
using System;
using Norvetor.ModelCreator.Core.Points;
using OxyPlot;

namespace Norvetor.ModelCreator.Chart;

[AttributeUsage(AttributeTargets.Field)]
internal sealed class SeriesDetailsAttribute : Attribute
{
    public OxyColor MarkerColor;
    public OxyColor MarkerStrokeColor;
    public int MarkerStrokeThickness;
    public MarkerType MarkerType;
    public ModelPointState PointState;
    public ModelPointType PointType;
    public string SeriesName;

    /// <summary>
    /// MarkerType, PointType and PointState keep their enum default values with this overload.
    /// </summary>
    public SeriesDetailsAttribute(string markerColor, string markerStrokeColor, int markerStrokeThickness,
        string seriesName)
    {
        // An unparsable color string makes construction fail, which shows up only when the
        // attribute is read.
        MarkerColor = OxyColor.Parse(markerColor);
        MarkerStrokeColor = OxyColor.Parse(markerStrokeColor);
        MarkerStrokeThickness = markerStrokeThickness;
        SeriesName = seriesName;
    }

    /// <summary>
    /// PointType and PointState stay at their enum defaults.
    /// </summary>
    public SeriesDetailsAttribute(string markerColor, string markerStrokeColor, int markerStrokeThickness,
        string seriesName, MarkerType markerType)
        : this(markerColor, markerStrokeColor, markerStrokeThickness, seriesName)
    {
        MarkerType = markerType;
    }

    /// <summary>
    /// The marker is always a circle here, since this overload takes no MarkerType.
    /// </summary>
    public SeriesDetailsAttribute(string markerColor, string markerStrokeColor, int markerStrokeThickness,
        string seriesName, ModelPointType pointType, ModelPointState pointState)
        : this(markerColor, markerStrokeColor, markerStrokeThickness, seriesName, MarkerType.Circle)
    {
        PointType = pointType;
        PointState = pointState;
    }
}
