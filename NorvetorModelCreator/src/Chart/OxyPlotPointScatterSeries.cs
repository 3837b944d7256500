/*
 * Scatter series that reads point coordinates from a collection view's items by the
 * OxyPlotSeriesPoint property names, and takes its title and marker style from the series details.
 */
using System.ComponentModel;
using Norvetor.ModelCreator.Core.Points;
using OxyPlot;
using OxyPlot.Series;

namespace Norvetor.ModelCreator.Chart
{
	internal sealed class OxyPlotPointScatterSeries : ScatterSeries
	{
		public OxyPlotPointScatterSeries(
			ICollectionView source,
			SeriesDetailsAttribute details)
		{
			ItemsSource = source;
			
			DataFieldX = nameof(OxyPlotSeriesPoint.PointX);
			DataFieldY = nameof(OxyPlotSeriesPoint.PointY);
			
			// Blank or whitespace-only names give an untitled series.
			Title = string.IsNullOrWhiteSpace(details.SeriesName) ? string.Empty : details.SeriesName;
			
			MarkerSize = 5;
			MarkerType = details.MarkerType;
			MarkerStrokeThickness = details.MarkerStrokeThickness;
			MarkerStroke = details.MarkerStrokeColor;
			MarkerFill = details.MarkerColor;
		}
	}
}
