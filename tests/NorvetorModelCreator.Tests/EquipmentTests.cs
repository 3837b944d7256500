/*
 * Runs the program with a saved profile and checks how its equipment connects, fails to connect
 * and disconnects. StartWithProfile saves a profile named Observatory with the given mount driver
 * id, resolves the main window view model and then restores that profile as the last selection.
 * The tests send command-line option events or run the equipment panel's commands, then check the
 * events, positions and log entries that follow; one test checks the dome azimuth against the
 * geometry settings.
 */
using System.Linq;
using Norvetor.ModelCreator.Core.DependencyInjection;
using Norvetor.ModelCreator.Core.Equipment;
using Norvetor.ModelCreator.Core.EquipmentProfiles;
using Norvetor.ModelCreator.Core.Eventing;
using Norvetor.ModelCreator.Core.Logging;
using Norvetor.ModelCreator.Settings;
using Norvetor.ModelCreator.ViewModels;
using Xunit;

namespace Norvetor.ModelCreator.Tests
{
    public sealed class EquipmentTests : ProgramTest
    {
        private MainWindowViewModel StartWithProfile(string mountId)
        {
            Start();
            SaveProfile("Observatory", mountId);
            var mainWindow = IoC.Get<MainWindowViewModel>();
            IoC.Get<IProfileManager>().RestoreLastProfileSelection("Observatory");
            return mainWindow;
        }

        private void SendCommandLineEvents(params string[] equipment)
        {
            foreach (var name in equipment)
            {
                IoC.Get<IEventRegistry>().CreateEvent(new CommandLineOptionsEvent(name));
            }
        }

        [Fact]
        public void TheCommandLineEventsConnectTheProfilesEquipment()
        {
            var mainWindow = StartWithProfile("ASCOM.Simulator.Telescope");

            SendCommandLineEvents("CameraEquipment", "DomeEquipment", "MountEquipment", "ObsCondEquipment");
            // Waiting ends at the first dome position event, and the assert after it expects all
            // four connected events by then, in the order the options were sent.
            WaitFor(() => EventsOf<DomePositionEvent>().Any());

            Assert.Equal(new[] { "CameraConnected", "DomeConnected", "MountConnected", "ObsCondConnected" },
                EventsOf<EquipmentConnectedDisconnectedEvent>().Select(e => e.Message));
            // A second Telescope with the same driver id shares the one mount, so it reads the
            // position the program's mount is at.
            var telescope = new ASCOM.DriverAccess.Telescope("ASCOM.Simulator.Telescope");
            Assert.Contains(EventsOf<MountPositionEvent>(), e => e.Message == MessageConstants.Location && e.Az == telescope.Azimuth && e.El == telescope.Altitude);
            // The dome's azimuth starts at zero, so a value above zero shows it was slewed.
            Assert.Contains(EventsOf<DomePositionEvent>(), e => e.Az > 0);
            Assert.True(mainWindow.Is10MicronMountConnected.Value);
            Assert.NotNull(IoC.Get<EquipmentController>().ObservingConditions);
        }

        [Fact]
        public void AMountThatFailsToConnectSendsNoConnectedEventAndTheBoxShowsItUnticked()
        {
            // This driver id is not among the registered drivers, so connecting the mount throws.
            var panel = StartWithProfile("ASCOM.Missing.Telescope").EquipmentControlViewModel;
            var shown = 0;
            panel.MountConnected.PropertyChanged += (s, e) => shown++;

            SendCommandLineEvents("MountEquipment");
            panel.MountCommand.Execute(null);

            Assert.Empty(EventsOf<EquipmentConnectedDisconnectedEvent>());
            // The failed event and the command together raise exactly one change notification on
            // the box.
            Assert.Equal(1, shown);
            Assert.False(panel.MountConnected.Value);
            Assert.Contains(IoC.Get<ILogger>().LogEntries, e => e.Severity == LogSeverity.Error && e.Message.Contains("mount", System.StringComparison.OrdinalIgnoreCase));
        }

        [Fact]
        public void TheDomeSlotFollowsTheGeometrySettings()
        {
            AppSettings.DoDomeGeometryCalculations = false;
            Assert.Equal(123, DomeGeometry.GetDomeAzimuth(123, 40));

            AppSettings.DoDomeGeometryCalculations = true;
            AppSettings.DomeDiameter = 4;
            AppSettings.NorthOffset = 0;
            AppSettings.EastOffset = 1;
            AppSettings.VerticalOffset = 0;
            AppSettings.GemOffset = 0;

            // With dome radius 2 and the mount 1 east of centre, the line of sight to the north
            // horizon meets the dome 1 east and √3 north, at azimuth atan(1/√3) = 30; to the south
            // it meets it 1 east and √3 south, at azimuth 150.
            Assert.Equal(30, DomeGeometry.GetDomeAzimuth(0, 0), 6);
            Assert.Equal(150, DomeGeometry.GetDomeAzimuth(180, 0), 6);
            AppSettings.DoDomeGeometryCalculations = false;
        }
    
        [Fact]
        public void AnSgpCameraIsChosenConnectedTakesImagesAndIsUntickedAfterTheProgramClosed()
        {
            // The host program takes its role from its file name; under this name it serves the
            // imaging program's camera web interface.
            var sgp = InstallProgram("Sequence Generator/Sequence Generator.exe");
            AppSettings.SGPServerAddress = FreeAddress();
            using var program = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(sgp, AppSettings.SGPServerAddress) { RedirectStandardOutput = true });
            // The first output line is written after the listener starts, so reading it waits
            // until requests can be answered.
            program.StandardOutput.ReadLine();
            try
            {
                var panel = StartWithProfile("ASCOM.Simulator.Telescope").EquipmentControlViewModel;
                IoC.Get<IProfileManager>().ActiveProfile.CameraType = Core.SupportedSoftware.CameraSoftwareSupported.SGP;
                var profileWindow = IoC.Get<Core.ViewModels.EquipmentProfileConfigurationViewModel>();
                profileWindow.EditedProfile.Value.CameraType = Core.SupportedSoftware.CameraSoftwareSupported.SGP;
                var chooser = IoC.Get<Core.ViewModels.CameraChooserViewModel>();
                chooser.SetLastModelSelection(null);
                Assert.Equal(new[] { "Camera stand-in" }, chooser.CameraModels);

                SendCommandLineEvents("CameraEquipment");
                var image = System.IO.Path.Combine(Home, "image.fits");
                // The host's capture action writes the image at the given path, so the file shows
                // that the request reached the running program.
                IoC.Get<EquipmentController>().Camera.TakeImage(1, image);

                Assert.Equal("CameraConnected", Assert.Single(EventsOf<EquipmentConnectedDisconnectedEvent>()).Message);
                Assert.True(System.IO.File.Exists(image));

                program.Kill();
                program.WaitForExit();
                // With the program gone, the disconnect cannot reach it, yet the box still ends
                // unticked.
                panel.CameraCommand.Execute(null);

                Assert.False(panel.CameraConnected.Value);
                Assert.StartsWith("Could not disconnect the Camera", IoC.Get<ILogger>().LogEntries.Last().Message);
            }
            finally
            {
                program.Kill();
            }
        }
    }
}
