/*
 * Checks the update server for a newer version on a pool thread, hands any newer version to the
 * update view model, and raises an UpdaterEvent with the outcome.
 */
using System;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using Norvetor.ModelCreator.Core.Eventing;
using Norvetor.ModelCreator.Core.Logging;
using Norvetor.ModelCreator.Core.ViewModels;
using Norvetor.ModelCreator.Settings;

namespace Norvetor.ModelCreator.Core.AutoUpdater
{
    public interface IAppUpdater
    {
        Task CheckForUpdate();
    }

    /// <summary>
    ///     Asks the update server for the newest version: its answer is the version on the first line and the download address on the second.
    /// </summary>
    public sealed class AppUpdater(IEventRegistry eventRegistry, ILogger logger, ApplicationUpdateViewModel updateViewModel) : IAppUpdater
    {
        public Task CheckForUpdate() => Task.Run(async () =>
        {
            var message = "No update found.";
            try
            {
                using var client = new HttpClient();
                // Each line is trimmed, so Windows line endings leave no stray carriage return on
                // the version.
                var lines = (await client.GetStringAsync($"{AppSettings.UpdateServer.TrimEnd('/')}/version")).Split('\n', StringSplitOptions.TrimEntries);
                var current = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version;
                // A reply of 2.1.0 against a running 2.0.5 offers the update; an equal version
                // does not.
                if (Version.Parse(lines[0]) > current)
                {
                    updateViewModel.SetUpdate(current.ToString(), lines[0], lines.Length > 1 ? lines[1] : string.Empty);
                    message = "Updater created.";
                }
            }
            catch (Exception e) when (e is HttpRequestException or FormatException or ArgumentException)
            {
                // Only these exception types are caught and logged; the event below still follows,
                // carrying the no-update message.
                logger.LogError($"The update check failed: {e.Message}", LogCategory.Application);
            }

            eventRegistry.CreateEvent(new UpdaterEvent(message));
        });
    }
}
