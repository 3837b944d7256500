/*
 * Helpers that make a scatter series plot on the polar chart and give each series its own slice of
 * the point list.
 */
namespace Norvetor.ModelCreator.Utilities
{
	using Norvetor.ModelCreator.Chart;
	using Norvetor.ModelCreator.Core.Points;
	using System.Collections.ObjectModel;
	using System.ComponentModel;
	using System.Windows.Data;

	internal static class ChartUtility
	{
		public static void ConfigureAsPolarSeries(this OxyPlotPointScatterSeries series)
        {
            // Swaps the data fields: the field that fed X now feeds Y, the angle, and the property
            // X feeds the magnitude. The title is cleared.
            series.DataFieldY = series.DataFieldX;
            series.DataFieldX = "X";
            series.Title = string.Empty;
        }

		/// <summary>
		/// MaskPoint gets the source's unfiltered default view; every other series gets its own
		/// filtered view.
		/// </summary>
		public static ICollectionView CreateCollectionView<T>(OxyPlotPointSeries series, SeriesDetailsAttribute details, ObservableCollection<T> source)
        {
            if (series.Equals(OxyPlotPointSeries.MaskPoint))
            {
                return CollectionViewSource.GetDefaultView(source);
            }
            var view = new CollectionView(source);
            view.Filter = delegate (object p)
            {
                var point = (ModelPoint)p;
                return (point.PointType.Equals(details.PointType) && point.PointState.Equals(details.PointState));
            };
            return view;
        }
	}
}
