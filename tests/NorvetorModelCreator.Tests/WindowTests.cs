/*
 * Tests view models behind the program's windows. These cover the mount model view that follows
 * the mount's alignment, saving, renaming and updating profiles, unsaved edits, the log window's
 * category filter and font size, the update check against a local server, the time data update
 * handed to the updater program, and the missing keypad. Each class inherits the per-test Home and
 * event recording from ProgramTest.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Norvetor.ModelCreator.Core.DependencyInjection;
using Norvetor.ModelCreator.Core.Equipment;
using Norvetor.ModelCreator.Core.EquipmentProfiles;
using Norvetor.ModelCreator.Core.Eventing;
using Norvetor.ModelCreator.Core.Logging;
using Norvetor.ModelCreator.Core.MountControl;
using Norvetor.ModelCreator.Core.SupportedSoftware;
using Norvetor.ModelCreator.Core.Utilities;
using Norvetor.ModelCreator.Core.ViewModels;
using Norvetor.ModelCreator.Settings;
using Norvetor.ModelCreator.ViewModels;
using Xunit;

namespace Norvetor.ModelCreator.Tests
{
    public sealed class MountModelTests : ProgramTest
    {
        [Fact]
        public void TheMountModelWindowFollowsTheMountsModelSelectsAPointAndSavesTheModel()
        {
            Start();
            SaveProfile("Observatory");
            IoC.Get<IProfileManager>().RestoreLastProfileSelection("Observatory");
            IoC.Get<EquipmentController>().Connect(EquipmentKind.Mount);
            var window = IoC.Get<MountModelViewModel>();
            window.SubscribeForEvents();

            // Three alignment entries. In the third entry the two pairs differ least and in the
            // second they differ most, which matches best point 2 and worst point 1 below.
            IoC.Get<IMount>().SetAlignment(new[] { (10d, 40d, 10.001, 40.002), (100d, 50d, 100d, 50.01), (200d, 60d, 200.0005, 60d) });

            var model = window.OnlineViewModel.ModelInformation.Value;
            // Model points are numbered from 0 in the order they were given.
            Assert.Equal(new[] { 0, 1, 2 }, model.ModelPoints.Value.Select(p => p.PointNumber));
            Assert.Equal(2, model.BestPoint.PointNumber);
            Assert.Equal(1, model.WorstPoint.PointNumber);

            // Selecting by the worst point's chart position yields that same point object.
            window.OnlineViewModel.SetSelectedPointXY(model.WorstPoint.XPos, model.WorstPoint.YPos);
            Assert.Same(model.WorstPoint, window.OnlineViewModel.SelectedModelPoint.Value);

            window.OnlineViewModel.SaveNewModel("Winter");
            Assert.Equal("The model was saved in the mount as 'Winter'", IoC.Get<ILogger>().LogEntries.Last().Message);
        }
    }

    public sealed class ProfileTests : ProgramTest
    {
        /// <summary>
        /// Start loads the profiles before the configuration view model is resolved.
        /// </summary>
        private EquipmentProfileConfigurationViewModel OpenProfileWindow()
        {
            Start();
            return IoC.Get<EquipmentProfileConfigurationViewModel>();
        }

        [Fact]
        public void ANewProfileIsSavedAndFoundAgain()
        {
            var profileWindow = OpenProfileWindow();
            profileWindow.EditedProfile.Value.MountId = "ASCOM.Simulator.Telescope";

            profileWindow.SaveNewProfile("Observatory");
            IoC.Get<IProfileManager>().LoadProfiles();

            Assert.Equal("ASCOM.Simulator.Telescope", IoC.Get<IProfileManager>().Profiles.Single(p => p.ProfileName == "Observatory").MountId);
            Assert.Contains(EventsOf<ProfileEvent>(), e => e.Message == "update" && e.ActiveProfile.ProfileName == "Observatory");
            // A name that differs only in letter case is refused with ArgumentException.
            Assert.Throws<ArgumentException>(() => profileWindow.SaveNewProfile("observatory"));
        }

        [Fact]
        public void ARenamedActiveProfileIsTheOneTheNextStartRestores()
        {
            var profileWindow = OpenProfileWindow();
            var profileBox = IoC.Get<MainWindowViewModel>().ProfileComboBoxViewModel;
            string lastProfileSelection = null;
            // As MainWindow does: the active profile's name is stored for the next start.
            IoC.Get<IEventRegistry>().RegisterEventConsumer<ProfileEvent>(e =>
            {
                if (e.Message == ProfileEvents.SET_ACTIVE_PROFILE) lastProfileSelection = e.ActiveProfile.ProfileName;
            });
            profileWindow.SaveNewProfile("Observatory");
            var shown = profileBox.SelectedProfile.Value;
            var heard = new List<string>();
            ((INotifyPropertyChanged)shown).PropertyChanged += (s, e) => heard.Add(((IProfile)s).ProfileName);

            profileWindow.RenameSelectedProfile(profileWindow.SelectedProfile.Value, "Backyard");
            // After the rename the combo box still holds the same object as its only entry, and it
            // raised exactly one change, carrying the new name.
            Assert.Same(shown, Assert.Single(profileBox.Profiles));
            Assert.Equal(new[] { "Backyard" }, heard);
            IoC.Get<IProfileManager>().LoadProfiles();
            // Reloads from disk and restores by the recorded name, as a new start would.
            IoC.Get<IProfileManager>().RestoreLastProfileSelection(lastProfileSelection);

            Assert.Equal("Backyard", Assert.Single(IoC.Get<IProfileManager>().Profiles).ProfileName);
            Assert.Equal("Backyard", lastProfileSelection);
            Assert.Equal("Backyard", profileWindow.EditedProfile.Value.ProfileName);
        }

        [Fact]
        public void UpdateSavesTheEditedProfileWhichStaysListed()
        {
            var profileWindow = OpenProfileWindow();
            profileWindow.SaveNewProfile("Observatory");
            var profiles = IoC.Get<IProfileManager>().Profiles;
            // As the list's two-way SelectedItem does: a selected profile that leaves the list leaves nothing selected.
            profiles.CollectionChanged += (s, e) =>
            {
                if (e.OldItems?.Contains(profileWindow.SelectedProfile.Value) == true) profileWindow.SelectedProfile.Value = null;
            };
            profileWindow.EditedProfile.Value.MountId = "ASCOM.Simulator.Telescope";

            // Saves the edited profile. After a reload the list holds one Observatory with the new
            // MountId, and that profile is still active.
            profileWindow.UpdateProfileCommand.Execute(null);
            IoC.Get<IProfileManager>().LoadProfiles();

            Assert.Equal(("Observatory", "ASCOM.Simulator.Telescope"), (Assert.Single(profiles).ProfileName, profiles[0].MountId));
            Assert.Equal("Observatory", IoC.Get<IProfileManager>().ActiveProfile.ProfileName);
        }

        [Fact]
        public void UnsavedChangesKeepTheWindowOpenUnlessTheUserDropsThem()
        {
            var profileWindow = OpenProfileWindow();
            profileWindow.SaveNewProfile("Observatory");
            // Straight after saving there are no unsaved changes.
            Assert.False(profileWindow.CheckForUnsavedChanges());
            var shown = 0;
            profileWindow.EditedProfile.PropertyChanged += (s, e) => shown++;

            profileWindow.SetSGPCameraModel("Main camera");
            // One edit raises exactly one PropertyChanged on the edited profile.
            Assert.Equal(1, shown);
            profileWindow.AskToDiscardChanges = () => false;
            // Declining to discard reports unsaved changes, so the window stays open.
            Assert.True(profileWindow.CheckForUnsavedChanges());
            profileWindow.AskToDiscardChanges = () => true;
            // Accepting the discard reports none and drops the edit.
            Assert.False(profileWindow.CheckForUnsavedChanges());

            profileWindow.AskToDiscardChanges = () => false;
            // Once the edit is dropped there is nothing left to ask about, so declining also
            // returns false. The camera model is back to null.
            Assert.False(profileWindow.CheckForUnsavedChanges());
            Assert.Null(profileWindow.EditedProfile.Value.SGPCameraModel);
        }
    }

    public sealed class LogTests : ProgramTest
    {
        [Fact]
        public void TheLogWindowShowsTheChosenCategory()
        {
            var logger = IoC.Get<ILogger>();
            var log = IoC.Get<LogViewModel>();
            logger.LogInfo("Mount connected", LogCategory.Equipment);
            logger.LogError("Point 1 could not be solved", LogCategory.ModelRun);

            // The filter is chosen by category name as text.
            log.SetLogViewFilter("Equipment");
            Assert.Equal(new[] { "Mount connected" }, log.FilteredLogView.Select(e => e.Message));

            logger.LogInfo("Camera connected", LogCategory.Equipment);
            logger.LogInfo("Point 2 solved", LogCategory.ModelRun);
            // Entries logged after the filter is set are filtered too, so the ModelRun entry stays
            // hidden.
            Assert.Equal(new[] { "Mount connected", "Camera connected" }, log.FilteredLogView.Select(e => e.Message));

            log.SetLogViewFilter("All");
            // "All" shows all four entries.
            Assert.Equal(4, log.FilteredLogView.Count);
        }

        [Fact]
        public void TheLogTakesTheFontSizeTheCustomizationWindowSaved()
        {
            var log = IoC.Get<LogViewModel>();

            AppSettings.LogFontSize = 18;
            // The log view reads the font size from settings when this customization event
            // arrives.
            IoC.Get<IEventRegistry>().CreateEvent(new AppCustomizationEvent("Customization window closed."));

            Assert.Equal(18, log.LogFontSize.Value);
        }
    }

    public sealed class ToolTests : ProgramTest
    {
        [Fact]
        public void TheUpdateCheckTellsWhetherTheServerHasANewerVersion()
        {
            var folder = Directory.CreateDirectory(Path.Combine(Home, "updates")).FullName;
            // Serves the folder's files at a local address and points the update server setting
            // there.
            AppSettings.UpdateServer = StartServer(folder, out var server);
            try
            {
                // First check: the server offers 9999.0.0.0 with a download line. Second check:
                // the server's version is older.
                File.WriteAllText(Path.Combine(folder, "version"), "9999.0.0.0\nhttp://127.0.0.1/download");
                IoC.Get<Core.AutoUpdater.IAppUpdater>().CheckForUpdate().Wait();
                File.WriteAllText(Path.Combine(folder, "version"), "0.1.0.0");
                IoC.Get<Core.AutoUpdater.IAppUpdater>().CheckForUpdate().Wait();
            }
            finally
            {
                // The server process is killed even if a check throws.
                server.Kill();
            }

            // The newer version yields "Updater created." and the older one "No update found.".
            Assert.Equal(new[] { "Updater created.", "No update found." }, EventsOf<UpdaterEvent>().Select(e => e.Message));
            // The version from the first check stays shown after the second finds nothing.
            Assert.Equal("9999.0.0.0", IoC.Get<ApplicationUpdateViewModel>().NewVersion.Value);
        }

        [Fact]
        public void TheTimeDataUpdateHandsBothFilesToTheUpdater()
        {
            var updater = InstallProgram("10micron/UpdaterQCI/UpdaterQCI.exe");
            Start();
            // The data folder already exists from the constructor; CreateDirectory just returns
            // it.
            var folder = Directory.CreateDirectory(Path.Combine(Home, "data")).FullName;
            File.WriteAllText(Path.Combine(folder, "leap.txt"), "37 leap seconds");
            File.WriteAllText(Path.Combine(folder, "finals.all"), "finals data");
            var address = StartServer(folder, out var server);
            try
            {
                AppSettings.TAIUTCSource = address + "leap.txt";
                // Both sources point at files served from the data folder.
                AppSettings.FinalsSource = address + "finals.all";
                IoC.Get<QCIUpdaterUtility>().UpdateUTCAndEarthRotation();
            }
            finally
            {
                server.Kill();
            }

            // The report written beside the updater program lists each file under the name it was
            // handed over as, followed by the content served.
            Assert.Equal(new[] { "tai-utc.dat: 37 leap seconds", "finals.data: finals data" },
                File.ReadAllLines(Path.Combine(Path.GetDirectoryName(updater), "UpdaterQCI.report")));
        }

        [Fact]
        public void AMissingKeypadIsLogged()
        {
            Start();

            IoC.Get<VirtualKeypad>().Launch();

            // Launching without the keypad installed logs this as the last entry.
            Assert.Equal("VirtualKeypad is not installed", IoC.Get<ILogger>().LogEntries.Last().Message);
        }
    }
}
