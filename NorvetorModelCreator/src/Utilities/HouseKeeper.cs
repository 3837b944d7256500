/*
 * Prunes the program's folders of old logs, old model files and all pictures. DoHousekeeping runs
 * the three steps in order. The log and model steps log the listed I/O errors and carry on, while
 * an error in the picture step leaves the method.
 */
namespace Norvetor.ModelCreator.Utilities
{
	using Norvetor.ModelCreator.Core.Logging;
	using Norvetor.ModelCreator.Core.Utilities;
	using Norvetor.ModelCreator.Settings;
	using System;
	using System.Linq;
	using System.Text.RegularExpressions;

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
				// Keeps the nine newest files by creation time and deletes the rest, so with 12
				// logs the 3 oldest go.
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
                // Normally the 20 newest model files are skipped. On a run where
                // ClearedExistingModels is not yet set, none are skipped, so every matching file
                // is deleted, and the saved flag keeps this from happening again.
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
                        // Files beyond the newest twenty that don't match the pattern stay.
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

			// Deletes every file and, recursively, every subfolder; nothing here catches an error.
			image.EnumerateFiles().ToList().ForEach(e => e.Delete());
			image.EnumerateDirectories().ToList().ForEach(e => e.Delete(recursive: true));
		}
    }
}
