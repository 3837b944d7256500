/*
 * Tests startup behaviour: restoring the last profile and the one event it raises, an unknown
 * profile name, a log line written before the folders exist, housekeeping of old logs, settings
 * that persist across instances, and unregistering an event consumer.
 */
using System.IO;
using System.Linq;
using System.Threading;
using Norvetor.ModelCreator.Core.DependencyInjection;
using Norvetor.ModelCreator.Core.EquipmentProfiles;
using Norvetor.ModelCreator.Core.Eventing;
using Norvetor.ModelCreator.Core.Utilities;
using Norvetor.ModelCreator.Settings;
using Xunit;

namespace Norvetor.ModelCreator.Tests
{
    public sealed class StartTests : ProgramTest
    {
        [Fact]
        public void StartRestoresTheLastProfileAndTellsTheCharts()
        {
            Start();
            SaveProfile("Observatory");
            IoC.Get<IProfileManager>().LoadProfiles();

            IoC.Get<IProfileManager>().RestoreLastProfileSelection("Observatory");

            Assert.Equal("Observatory", IoC.Get<IProfileManager>().ActiveProfile.ProfileName);
            // Exactly one ProfileEvent is recorded: saving and reloading profiles raise none, and
            // restoring raises SET_ACTIVE_PROFILE.
            var profileEvent = Assert.Single(EventsOf<ProfileEvent>());
            Assert.Equal(ProfileEvents.SET_ACTIVE_PROFILE, profileEvent.Message);
        }

        [Fact]
        public void AnUnknownProfileNameLeavesNoActiveProfile()
        {
            Start();

            IoC.Get<IProfileManager>().RestoreLastProfileSelection("Nowhere");

            Assert.False(IoC.Get<IProfileManager>().IsProfilePresentByName("Nowhere"));
            Assert.Null(IoC.Get<IProfileManager>().ActiveProfile);
            // An unknown name leaves no active profile and raises no event.
            Assert.Empty(EventsOf<ProfileEvent>());
        }

        [Fact]
        public void TheLineLoggedBeforeAFirstStartMadeItsFoldersIsInTheLogFile()
        {
            // Logged before Start creates the log folder; flushing afterwards must still write it
            // into the log file.
            IoC.Get<Core.Logging.ILogger>().LogInfo("ModelCreator 1.0.0.0", Core.Logging.LogCategory.Application);
            Start();
            IoC.Get<Core.Logging.ILogger>().FlushLogFile();

            var logFile = Directory.GetFiles(IoC.Get<IApplicationConfiguration>().GetLogFolderPath()).Single();
            Assert.Contains("ModelCreator 1.0.0.0", File.ReadAllText(logFile));
        }

        [Fact]
        public void HousekeepingKeepsTheNineNewestLogs()
        {
            Start();
            var logs = IoC.Get<IApplicationConfiguration>().GetLogFolderPath();
            IoC.Get<Core.Logging.ILogger>().FlushLogFile();
            // Empties the log folder after flushing, so only the twelve files below are in it.
            foreach (var file in Directory.GetFiles(logs)) File.Delete(file);
            // Twelve logs are written 20 ms apart, so their write times follow their names.
            for (var i = 0; i < 12; i++)
            {
                File.WriteAllText(Path.Combine(logs, $"log{i:00}.log"), "entry");
                Thread.Sleep(20);
            }

            Start();

            // A new Start removes the three oldest (log00 to log02) and keeps log03 to log11.
            Assert.Equal(Enumerable.Range(3, 9).Select(i => $"log{i:00}.log"), Directory.GetFiles(logs).Select(Path.GetFileName).Order());
        }

        [Fact]
        public void ASavedSettingIsReadBackByANewStart()
        {
            AppSettings.DomeDiameter = 4.25;
            AppSettings.SaveSettings();

            // A new settings instance reads the saved file, so the value comes from disk, not from
            // memory.
            var reloaded = new Settings.Properties.Settings();

            Assert.Equal(4.25, reloaded.domeDiameter);
        }

        [Fact]
        public void AnUnregisteredConsumerGetsNoMoreEvents()
        {
            // Uses its own registry instead of the container's, so no other consumer is involved.
            var registry = new EventRegistry();
            var received = 0;
            void Consumer(ChartEvent e) => received++;
            registry.RegisterEventConsumer<ChartEvent>(Consumer);
            registry.CreateEvent(new ChartEvent("one"));

            // Unregistering with the same delegate returns true. Afterwards "two" is not
            // delivered, so the count stays at 1.
            Assert.True(registry.UnregisterEventConsumer<ChartEvent>(Consumer));
            registry.CreateEvent(new ChartEvent("two"));

            Assert.Equal(1, received);
        }
    }
}
