/*
 * Runs model runs end to end in two ways: the command-line host as a separate `dotnet` process,
 * and the in-process runner taken from the IoC container. PrepareRun installs the solver program,
 * makes a saved profile active, connects the mount and camera, fixes the run settings and adds
 * three points. The in-process tests then start the runner and poll the recorded ModelRunEvent
 * messages with WaitFor. OnFirstSolved hooks the point list so that a pause, an abort or an
 * outside slew happens just after the first point solves and before the second one does. The
 * assertions check point states, the run status, log lines and how many points the mount reports
 * in its model.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using Norvetor.ModelCreator.Core.DependencyInjection;
using Norvetor.ModelCreator.Core.Equipment;
using Norvetor.ModelCreator.Core.EquipmentProfiles;
using Norvetor.ModelCreator.Core.Eventing;
using Norvetor.ModelCreator.Core.Logging;
using Norvetor.ModelCreator.Core.ModelRun;
using Norvetor.ModelCreator.Core.MountControl;
using Norvetor.ModelCreator.Core.Points;
using Norvetor.ModelCreator.Settings;
using Norvetor.ModelCreator.ViewModels;
using Xunit;

namespace Norvetor.ModelCreator.Tests
{
    public sealed class ModelRunTests : ProgramTest
    {
        /// <summary>
        /// Relative path under the programs folder where InstallProgram puts the host executable.
        /// Both PrepareRun and the command-line test install it before Start.
        /// </summary>
        private const string Solver = "PlaneWave Instruments/PlateSolve2/PlateSolve2.exe";

        /// <summary>
        /// Runs the CommandLineHost built next to the tests, with its folders pointed into this
        /// test's Home. It returns the text of every file in the Logs folder, joined with newlines.
        /// </summary>
        private string RunCommandLine(params string[] arguments)
        {
            var bin = new DirectoryInfo(AppContext.BaseDirectory);
            // Goes four parents up from the test output folder, then into the host's bin folder
            // using the same two folder names as the test output. A test build of one
            // configuration therefore runs the host built with that same configuration.
            var host = Path.Combine(bin.Parent.Parent.Parent.Parent.FullName, "CommandLineHost", "bin", bin.Parent.Name, bin.Name, "CommandLineHost.dll");
            var start = new ProcessStartInfo("dotnet") { ArgumentList = { host } };
            arguments.ToList().ForEach(start.ArgumentList.Add);
            // HOME is added here. The other variables repeat what the base constructor set, so the
            // host reads and writes under the same Home the test inspects.
            start.Environment["XDG_CONFIG_HOME"] = Home;
            start.Environment["XDG_DATA_HOME"] = Directory.CreateDirectory(Path.Combine(Home, "data")).FullName;
            start.Environment["HOME"] = Home;
            start.Environment["ProgramFiles(x86)"] = Path.Combine(Home, "programs");
            using var process = Process.Start(start);
            // Waits up to 60 seconds. A host that has not exited by then fails the test instead of
            // hanging it.
            Assert.True(process.WaitForExit(60000));
            return string.Join("\n", Directory.GetFiles(Path.Combine(Home, "ModelCreator", "Logs")).Select(f =>
            {
                // FileShare.ReadWrite lets the log be opened even while another handle still has
                // it open for writing.
                using var reader = new StreamReader(new FileStream(f, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
                return reader.ReadToEnd();
            }));
        }

        /// <summary>
        /// The exposure is written into the active profile's ExposureTime. The failing-solve test
        /// passes 0.
        /// </summary>
        private (IModelRunner Runner, IModelPointManager Points) PrepareRun(double exposure = 1)
        {
            InstallProgram(Solver);
            Start();
            SaveProfile("Observatory");
            // Resolved only for the effect of creating it; the returned instance is discarded.
            IoC.Get<MainWindowViewModel>();
            var profiles = IoC.Get<IProfileManager>();
            profiles.RestoreLastProfileSelection("Observatory");
            profiles.ActiveProfile.ExposureTime = exposure;
            IoC.Get<EquipmentController>().Connect(EquipmentKind.Mount);
            IoC.Get<EquipmentController>().Connect(EquipmentKind.Camera);
            (AppSettings.ClearExistingAlignment, AppSettings.IncludeBasePoints, AppSettings.IncludeRefinementPoints, AppSettings.ExcludeSuccessfulPoints) = (true, true, true, false);
            var points = IoC.Get<IModelPointManager>();
            // Three points at elevation 50 and azimuths 30, 150 and 270. The settling test watches
            // for the mount near azimuth 150, which is the second point.
            foreach (var az in new[] { 30d, 150d, 270d })
            {
                points.AddNewPoint(new Point(az, 50));
            }

            return (IoC.Get<IModelRunner>(), points);
        }

        /// <summary>
        /// Takes a fresh snapshot on each read, so WaitFor sees events that arrive while it polls.
        /// </summary>
        private string[] RunMessages => EventsOf<ModelRunEvent>().Select(e => e.Message).ToArray();

        /// <summary>
        /// Runs on every change to the point list. It calls the action only when exactly one point
        /// is solved, that point is the first, and the second is still Unsolved: the moment right
        /// after point 1 solves. The handler is never removed.
        /// </summary>
        private static void OnFirstSolved(IModelPointManager points, Action action) =>
            points.PointList.CollectionChanged += (s, e) =>
            {
                if (points.PointList.Count(p => p.PointState == ModelPointState.SolveSuccessful) == 1 && points.PointList[0].PointState == ModelPointState.SolveSuccessful
                    && points.PointList[1].PointState == ModelPointState.Unsolved)
                {
                    action();
                }
            };

        [Fact]
        public void TheCommandLineLoadsConnectsRunsAndExits()
        {
            InstallProgram(Solver);
            Start();
            SaveProfile("Observatory");
            // Each line gives azimuth, elevation and point type. The file is named run.mpo, and
            // the command line refers to it as "run".
            File.WriteAllLines(Path.Combine(Home, "ModelCreator", "Points", "run.mpo"), new[] { "20,40,BasePoint", "140,60,BasePoint", "260,30,RefinementPoint" });

            var log = RunCommandLine("-profile", "Observatory", "-models", "ClearExisting,IncludeBase,IncludeRefinement", "-load_points", "run", "-dome");

            Assert.Contains("Point 1 solved", log);
            Assert.Contains("Point 3 solved", log);
            Assert.Contains("Model run completed", log);
            Assert.Contains("Modelling run completed", log);
        }

        [Fact]
        public void ACommandLineWithoutModelsStopsBeforeConnecting()
        {
            Start();
            SaveProfile("Observatory");

            var log = RunCommandLine("-profile", "Observatory");

            // Without -models the host logs this message and stops before it logs any device
            // connection.
            Assert.Contains("No models command line option specified", log);
            Assert.DoesNotContain("Connecting devices", log);
        }

        [Fact]
        public void ARunPausesAndContinuesBetweenPoints()
        {
            var (runner, points) = PrepareRun();
            OnFirstSolved(points, runner.PauseModelRun);

            runner.StartModelRun();
            WaitFor(() => RunMessages.Contains(EventMessages.Paused));
            // Gives a run that failed to pause 300 ms to change a point state before the asserts
            // below.
            System.Threading.Thread.Sleep(300);

            Assert.Equal(ModelRunStatus.Paused, runner.GetModelRunStatus());
            Assert.Equal(new[] { ModelPointState.SolveSuccessful, ModelPointState.Unsolved, ModelPointState.Unsolved }, points.PointList.Select(p => p.PointState));

            runner.ContinueModelRun();
            WaitFor(() => RunMessages.Contains(EventMessages.Completed));

            Assert.All(points.PointList, p => Assert.Equal(ModelPointState.SolveSuccessful, p.PointState));
            // Exactly these four messages, in this order: the run emits nothing else between them.
            Assert.Equal(new[] { "running", "paused", "continued", "completed" }, RunMessages);
            // After continuing, the mount's model holds all three points.
            Assert.Equal(3, IoC.Get<IMount>().GetModelInformation().ModelPoints.Value.Count);
        }

        [Fact]
        public void AnAbortedRunEndsAfterThePointInHand()
        {
            var (runner, points) = PrepareRun();
            // An abort still ends with the Completed message. Only the point in hand finishes, so
            // the mount's model holds one point.
            OnFirstSolved(points, runner.AbortModelRun);

            runner.StartModelRun();
            WaitFor(() => RunMessages.Contains(EventMessages.Completed));

            Assert.Equal(new[] { ModelPointState.SolveSuccessful, ModelPointState.Unsolved, ModelPointState.Unsolved }, points.PointList.Select(p => p.PointState));
            Assert.Single(IoC.Get<IMount>().GetModelInformation().ModelPoints.Value);
            Assert.Equal(ModelRunStatus.Stopped, runner.GetModelRunStatus());
        }

        [Fact]
        public void APointWhoseImageHoldsNoStarFailsToSolve()
        {
            // With exposure 0 every point ends SolveFailed and the mount reports no model at all;
            // GetModelInformation returns null.
            var (runner, points) = PrepareRun(exposure: 0);

            runner.StartModelRun();
            WaitFor(() => RunMessages.Contains(EventMessages.Completed));

            Assert.All(points.PointList, p => Assert.Equal(ModelPointState.SolveFailed, p.PointState));
            Assert.Contains(IoC.Get<ILogger>().LogEntries, e => e.Message == "Point 1 could not be solved");
            Assert.Null(IoC.Get<IMount>().GetModelInformation());
        }

        [Fact]
        public void ARunAgainReplacesEachPointsSolveAndNamesPointsByTheirChartNumber()
        {
            var (runner, points) = PrepareRun();
            // Toggling changes point 1 from its default refinement type to a base point, and base
            // points are excluded. Both runs therefore cover only points 2 and 3, with no clearing
            // between them.
            AppSettings.ClearExistingAlignment = false;
            points.TogglePointType(points.PointList[0]);
            AppSettings.IncludeBasePoints = false;

            runner.StartModelRun();
            WaitFor(() => RunMessages.Contains(EventMessages.Completed));
            runner.StartModelRun();
            // Waits for the second Completed message, since the first one is still in the list.
            WaitFor(() => RunMessages.Count(m => m == EventMessages.Completed) == 2);

            // Two runs over the same two points leave two model points, not four, so each new
            // solve replaces that point's earlier one.
            Assert.Equal(2, IoC.Get<IMount>().GetModelInformation().ModelPoints.Value.Count);
            // The log names points by their chart number (2 and 3), not by their position within
            // the run (1 and 2).
            Assert.Equal(new[] { "Point 2 solved", "Point 3 solved" }, IoC.Get<ILogger>().LogEntries.Select(e => e.Message).Where(m => m.EndsWith("solved")).Distinct());
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AMountMovedByAnotherProgramEndsTheRunWithThePointInHandAsItWas(bool whileSettling)
        {
            var (runner, points) = PrepareRun();
            // A second ASCOM client connected to the same simulator mount; moving it acts as
            // another program moving the mount.
            var otherProgram = new ASCOM.DriverAccess.Telescope("ASCOM.Simulator.Telescope") { Connected = true };
            if (whileSettling)
            {
                // The run's slew to the second point reports its position; the other program moves the mount while the run settles there.
                // Only while this test's run goes: the shared mount's position reports go on after the test ends.
                IoC.Get<IEventRegistry>().RegisterEventConsumer<MountPositionEvent>(e =>
                {
                    // Slews to azimuth 10, altitude 20, away from every run point.
                    if (runner.GetModelRunStatus() == ModelRunStatus.Running && Math.Abs(e.Az - 150) < 1) otherProgram.SlewToAltAz(10, 20);
                });
            }
            else
            {
                OnFirstSolved(points, () => otherProgram.SlewToAltAz(10, 20));
            }

            runner.StartModelRun();
            WaitFor(() => RunMessages.Contains(EventMessages.Completed));

            // In both cases the last error logged is the slewed-off message. The first point keeps
            // its solve, and the interrupted point stays Unsolved.
            Assert.Equal("Pointing mount slewed off program - resetting state machine to idle state.", IoC.Get<ILogger>().LogEntries.Last(e => e.Severity == LogSeverity.Error).Message);
            Assert.Equal(new[] { ModelPointState.SolveSuccessful, ModelPointState.Unsolved, ModelPointState.Unsolved }, points.PointList.Select(p => p.PointState));
            Assert.Equal(ModelRunStatus.Stopped, runner.GetModelRunStatus());
        }

        [Fact]
        public void TheVerifierRefusesARunWithoutPoints()
        {
            var (_, points) = PrepareRun();
            // After ClearPoints the list is empty, so the verifier has nothing to run and logs the
            // error checked below.
            points.ClearPoints();

            Assert.False(IoC.Get<IModelRunSetupVerifier>().IsRunSetupValid());
            Assert.Equal("No model points are selected for the run", IoC.Get<ILogger>().LogEntries.Last(e => e.Severity == LogSeverity.Error).Message);
        }
    }
}
