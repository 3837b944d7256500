/*
 * Launches the outside programs that the registry found, and feeds some of them data.
 * AbstractUtility looks up a program's path and starts it, or logs and returns null when the
 * program is missing. QCIUpdaterUtility downloads two data files into the model folder, then
 * starts the updater with their paths and waits for it to exit. AscomProfileHelper reads a
 * device's stored name from the ASCOM profile store.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using ASCOM.Utilities;
using Norvetor.ModelCreator.Core.Logging;
using Norvetor.ModelCreator.Core.Utilities;
using Norvetor.ModelCreator.Settings;

namespace Norvetor.ModelCreator.Core.SupportedSoftware
{
    /// <summary>
    ///     Starts a program the registry found, or logs that it is not installed.
    /// </summary>
    public abstract class AbstractUtility(ISoftwareRegistry softwareRegistry, ILogger logger, UtilitiesSupported utility)
    {
        /// <summary>
        /// Kept protected so subclasses can log with the same logger.
        /// </summary>
        protected readonly ILogger logger = logger;

        /// <summary>
        /// Returns null when the program was not found, which is why callers use ?. on the result.
        /// </summary>
        protected Process Start(string arguments)
        {
            var details = softwareRegistry.GetUtilityDetails(utility);
            if (details == null)
            {
                logger.LogError($"{utility} is not installed", LogCategory.Application);
                return null;
            }

            logger.LogInfo($"Starting {details.Path} {arguments}", LogCategory.Application);
            return Process.Start(details.Path, arguments);
        }
    }

    public sealed class VirtualKeypad(ISoftwareRegistry softwareRegistry, ILogger logger)
        : AbstractUtility(softwareRegistry, logger, UtilitiesSupported.VirtualKeypad)
    {
        public void Launch() => Start(string.Empty);
    }

    /// <summary>
    ///     Fetches the leap-second (TAI-UTC) and earth-rotation (finals) files and hands them to the 10Micron updater.
    /// </summary>
    public sealed class QCIUpdaterUtility(ISoftwareRegistry softwareRegistry, ILogger logger, IApplicationConfiguration configuration)
        : AbstractUtility(softwareRegistry, logger, UtilitiesSupported.QCIUpdater)
    {
        /// <summary>
        /// Both downloads must finish before the updater starts. An HttpRequestException from
        /// either one is logged and the updater is not started. Other exceptions, such as file
        /// write errors, are not caught here.
        /// </summary>
        public void UpdateUTCAndEarthRotation()
        {
            try
            {
                var taiUtc = Download(AppSettings.TAIUTCSource, "tai-utc.dat");
                var finals = Download(AppSettings.FinalsSource, "finals.data");
                // The paths are quoted because the folder may contain spaces. The call blocks
                // until the updater exits, and nothing is started when the updater is not
                // installed.
                Start($"-leapsec \"{taiUtc}\" -finals \"{finals}\"")?.WaitForExit();
            }
            catch (HttpRequestException e)
            {
                logger.LogException(e, LogCategory.IO);
            }
        }

        private string Download(string source, string name)
        {
            // Blocks on the download with GetResult, so this runs synchronously on the calling
            // thread.
            using var client = new HttpClient();
            var path = Path.Combine(configuration.GetModelFolderPath(), name);
            // WriteAllBytes replaces any earlier file with the same name.
            File.WriteAllBytes(path, client.GetByteArrayAsync(source).GetAwaiter().GetResult());
            logger.LogInfo($"Fetched {source}", LogCategory.IO);
            return path;
        }
    }

    /// <summary>
    ///     The display name of an ASCOM device from the ASCOM profile store.
    /// </summary>
    public sealed class AscomProfileHelper : IDisposable
    {
        private readonly string deviceId;
        /// <summary>
        /// Holds an ASCOM profile object, which Dispose releases.
        /// </summary>
        private readonly Profile profile;

        public AscomProfileHelper(string deviceType, string deviceId)
        {
            this.deviceId = deviceId;
            profile = new Profile { DeviceType = deviceType };
        }

        /// <summary>
        /// A blank or unregistered id is returned unchanged. Otherwise the device's default value,
        /// read with an empty value name, is returned.
        /// </summary>
        public string GetDisplayValue() =>
            string.IsNullOrWhiteSpace(deviceId) || !profile.IsRegistered(deviceId) ? deviceId : profile.GetValue(deviceId, string.Empty);

        public void Dispose() => profile.Dispose();
    }
}
