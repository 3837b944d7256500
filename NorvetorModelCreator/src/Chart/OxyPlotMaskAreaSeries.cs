/*
 * Draws mask points as a filled area on the azimuth-elevation chart, taking the stroke width, the
 * title and a single color for both outline and fill from the series attribute.
 */
using OxyPlot;
using OxyPlot.Series;
using System.ComponentModel;

namespace Norvetor.ModelCreator.Chart;

/// <summary>
/// Класс определяет методы и свойства для отрисовки диаграммы-маски
/// </summary>
internal sealed class OxyPlotMaskAreaSeries : AreaSeries
{
    public OxyPlotMaskAreaSeries(ICollectionView source, SeriesDetailsAttribute details)
    {
        this.StrokeThickness = details.MarkerStrokeThickness;
        this.Title = details.SeriesName;
        this.Color = details.MarkerColor;
        this.Fill = details.MarkerColor;
        // Each item in the bound view must expose Az and El properties, which are read by name.
        this.DataFieldX = "Az";
        this.DataFieldY = "El";
        this.ItemsSource = source;
    }
}
