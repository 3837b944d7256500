/*
 * Base class for every test here. Each test instance gets a new temporary Home, with config, data
 * and program folders pointed into it through environment variables. The IoC container is then set
 * up with the core and UI modules, and events of six types are recorded into Events under a lock.
 * Start repeats the application's startup steps in order. The helpers install copies of the host
 * program, serve a folder over HTTP, poll for conditions and save a simulator profile. Test
 * parallelization is turned off because the environment variables and the IoC container are shared
 * by the whole process.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Norvetor.ModelCreator.Core.DependencyInjection;
using Norvetor.ModelCreator.Core.EquipmentProfiles;
using Norvetor.ModelCreator.Core.Eventing;
using Norvetor.ModelCreator.Core.SupportedSoftware;
using Norvetor.ModelCreator.Core.Utilities;
using Norvetor.ModelCreator.DependencyInjection;
using Norvetor.ModelCreator.Utilities;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Norvetor.ModelCreator.Tests
{
    /// <summary>
    ///     Starts the program as App.OnStartup does, minus the windows, in a fresh application-data folder.
    /// </summary>
    public abstract class ProgramTest
    {
        /// <summary>
        /// Every recorded event, in arrival order. Consumers can run on other threads, so it is
        /// only touched under its own lock.
        /// </summary>
        protected readonly List<object> Events = new();
        /// <summary>
        /// xUnit creates one instance per test, so each test gets its own temporary folder.
        /// </summary>
        protected readonly string Home = Directory.CreateTempSubdirectory("model creator ").FullName;

        protected ProgramTest()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Home);
            // The user settings file: its folder is read once a process, so the first test's folder holds it for all.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateDirectory(Path.Combine(Home, "data")).FullName);
            Environment.SetEnvironmentVariable("ProgramFiles(x86)", Path.Combine(Home, "programs"));
            // The variables are set before IoC.Init and before any service is resolved.
            IoC.Init(new Core.DependencyInjection.ModelCreatorCoreModule(), new ModelCreatorUIModule());
            var registry = IoC.Get<IEventRegistry>();
            // Each entry registers a consumer for one event type that forwards to the recorder
            // below. Only these six types are recorded; EventsOf of any other type returns an
            // empty array.
            foreach (var record in new Action<Action<object>>[]
                     {
                         a => registry.RegisterEventConsumer<ProfileEvent>(e => a(e)),
                         a => registry.RegisterEventConsumer<EquipmentConnectedDisconnectedEvent>(e => a(e)),
                         a => registry.RegisterEventConsumer<MountPositionEvent>(e => a(e)),
                         a => registry.RegisterEventConsumer<DomePositionEvent>(e => a(e)),
                         a => registry.RegisterEventConsumer<UpdaterEvent>(e => a(e)),
                         a => registry.RegisterEventConsumer<ModelRunEvent>(e => a(e))
                     })
            {
                record(e => { lock (Events) Events.Add(e); });
            }
        }

        /// <summary>
        /// Sets up configuration, runs housekeeping, finds installed software, then loads profiles.
        /// Tests that need a program found install it before calling Start.
        /// </summary>
        protected void Start()
        {
            IoC.Get<IApplicationConfiguration>().Init();
            IoC.Get<HouseKeeper>().DoHousekeeping();
            IoC.Get<SoftwareRegistry>().FindSoftware();
            IoC.Get<IProfileManager>().LoadProfiles();
        }

        private static string HostPrograms
        {
            get
            {
                var bin = new DirectoryInfo(AppContext.BaseDirectory);
                // Five parents up from the test output folder, then stubs/HostPrograms/bin, the
                // same configuration folder name, and net10.0.
                return Path.Combine(bin.Parent.Parent.Parent.Parent.Parent.FullName, "stubs", "HostPrograms", "bin", bin.Parent.Name, "net10.0");
            }
        }

        /// <summary>
        ///     An address on this machine that no server listens on.
        /// </summary>
        protected static string FreeAddress()
        {
            // Port 0 lets the system pick an unused port. The listener is stopped again so the
            // server process can bind that port.
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            var address = $"http://127.0.0.1:{((System.Net.IPEndPoint)listener.LocalEndpoint).Port}/";
            listener.Stop();
            return address;
        }

        /// <summary>
        ///     Starts the stand-in server on this machine for the files of the folder; its address is returned.
        /// </summary>
        protected string StartServer(string folder, out System.Diagnostics.Process server)
        {
            var prefix = FreeAddress();
            server = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(Path.Combine(HostPrograms, "HostPrograms"))
            {
                ArgumentList = { "serve", prefix, folder }, RedirectStandardOutput = true
            });
            // Blocks until the server writes its first output line, so requests are not sent
            // before it is ready.
            server.StandardOutput.ReadLine();
            return prefix;
        }

        /// <summary>
        ///     Puts the stand-in of an outside program where the Windows program is installed.
        /// </summary>
        protected string InstallProgram(string location)
        {
            var source = HostPrograms;
            // Places the program under Home/programs, the folder ProgramFiles(x86) points to.
            var target = Path.Combine(Home, "programs", location);
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            // Copies every file of the host folder beside the target first, then copies the
            // executable itself under the target's file name.
            foreach (var file in Directory.GetFiles(source))
            {
                File.Copy(file, Path.Combine(Path.GetDirectoryName(target), Path.GetFileName(file)), true);
            }

            File.Copy(Path.Combine(source, "HostPrograms"), target, true);
            return target;
        }

        /// <summary>
        ///     The events of a type so far; the mount's position reports keep coming from another thread.
        /// </summary>
        protected T[] EventsOf<T>()
        {
            // The copy is made under the lock, so callers can enumerate it while events keep
            // arriving.
            lock (Events) return Events.OfType<T>().ToArray();
        }

        protected static void WaitFor(Func<bool> condition)
        {
            var watch = System.Diagnostics.Stopwatch.StartNew();
            // Polls every 50 ms for up to 30 seconds, then asserts one last time, so a timeout
            // fails the test.
            while (!condition() && watch.Elapsed < TimeSpan.FromSeconds(30))
            {
                System.Threading.Thread.Sleep(50);
            }

            Assert.True(condition());
        }

        /// <summary>
        /// Saves a profile that uses the ASCOM simulator drivers for every device, with focal
        /// length 100.
        /// </summary>
        protected static void SaveProfile(string name, string mountId = "ASCOM.Simulator.Telescope") =>
            IoC.Get<IProfileManager>().SaveProfile(new Profile
            {
                ProfileName = name, MountId = mountId, FocalLength = 100, AscomCameraModel = "ASCOM.Simulator.Camera", DomeId = "ASCOM.Simulator.Dome",
                ObsCondId = "ASCOM.Simulator.ObservingConditions"
            });
    }
}
