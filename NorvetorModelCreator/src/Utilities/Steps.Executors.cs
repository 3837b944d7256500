namespace Norvetor.ModelCreator.Utilities
{
	using ASCOM.Utilities;
	using Norvetor.ModelCreator.Chart;
	using Norvetor.ModelCreator.Core.Logging;
	using Norvetor.ModelCreator.Core.Points;
	using Norvetor.ModelCreator.Core.Utilities;
	using Norvetor.ModelCreator.Settings;
	using OxyPlot.Wpf;
	using System;
	using System.Collections.ObjectModel;
	using System.ComponentModel;
	using System.Linq;
	using System.Text.RegularExpressions;
	using System.Windows.Data;

	internal static class ChartUtility
	{
		public static void ConfigureAsPolarSeries(this OxyPlotPointScatterSeries series)
        {
            series.DataFieldY = series.DataFieldX;
            series.DataFieldX = "X";
            series.Title = string.Empty;
        }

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
	
	internal sealed class HouseKeeper
	{
		private readonly IApplicationConfiguration configuration;
		private readonly ILogger logger;

		public HouseKeeper(IApplicationConfiguration configuration, ILogger logger)
		{
			this.configuration = configuration;
            this.logger = logger;
		}

		public void DoHousekeeping()
		{
			this.DoLogHousekeeping();
			this.DoModelFileHouseKeeping();
			this.DoPictureHousekeeping();
		}

		private void DoLogHousekeeping()
		{
			try
			{
				new System.IO.DirectoryInfo(this.configuration.GetLogFolderPath())
					.EnumerateFiles()
					.OrderByDescending(f => f.CreationTime)
					.Skip(9)
					.ToList()
					.ForEach(p => p.Delete());
			}
			catch (Exception e) when (e is
					ArgumentNullException ||
					e is System.Security.SecurityException ||
					e is ArgumentException ||
					e is System.IO.PathTooLongException ||
					e is System.IO.DirectoryNotFoundException ||
					e is InvalidOperationException)
			{
				this.logger.LogException(e, LogCategory.IO);
			}
		}

		private void DoModelFileHouseKeeping()
		{
			var pattern = new Regex("MODEL_FILE_PATTERN");

            try
            {
                short keep = 20;
                if (!AppSettings.ClearedExistingModels)
                {
                    keep = 0;
                    AppSettings.ClearedExistingModels = true;
                    AppSettings.SaveSettings();
                }

                new System.IO.DirectoryInfo(configuration.GetModelFolderPath())
                    .EnumerateFiles()
                    .OrderByDescending(f => f.CreationTime)
                    .Skip(keep)
                    .ToList()
                    .ForEach(delete =>
                    {
                        if (pattern.IsMatch(delete.Name))
                        {
                            delete.Delete();
                        }
                    });
            }
			catch (Exception e) when (e is
					System.IO.DirectoryNotFoundException ||
					e is System.Security.SecurityException ||
					e is ArgumentNullException ||
					e is InvalidOperationException)
			{
				this.logger.LogException(e, LogCategory.IO);
			}
		}

		private void DoPictureHousekeeping()
		{
			var image = new System.IO.DirectoryInfo(this.configuration.GetImageFolderPath());

			image.EnumerateFiles().ToList().ForEach(e => e.Delete());
			image.EnumerateDirectories().ToList().ForEach(e => e.Delete(recursive: true));
		}
    }
}
