/*
 * Drives an unattended modelling run from the command-line arguments. It checks the switches,
 * restores a profile, publishes model-type and point-file options, requests camera and mount (plus
 * optional dome and observing-conditions) connections, waits for those connections, and then
 * starts the run. It talks to the rest of the program only by raising CommandLineOptionsEvent
 * instances on the event registry, and it listens for equipment and model-run events. Two flag
 * fields hold the connection state: the target set built from the switches, and the set kept
 * current by the equipment handler. The run starts only once they match, and any error, timeout or
 * run end exits the process.
 */
using System;
using System.Collections.Generic;
using Norvetor.ModelCreator.Core.Eventing;
using Norvetor.ModelCreator.Core.EquipmentProfiles;
using Norvetor.ModelCreator.Core.Utilities;
using Norvetor.ModelCreator.Core.Logging;
using Norvetor.ModelCreator.Core.ModelRun;
using System.Threading;
using System.IO;
using System.Linq;

namespace Norvetor.ModelCreator.CommandLine
{
    internal sealed class CommandLineProcessor
    {
        private readonly IEventRegistry eventRegistry;
        private readonly IProfileManager profileManager;
        private readonly ILogger logger;
        private readonly IApplicationConfiguration configuration;
        private readonly IModelRunSetupVerifier runSetupVerifier;
        private readonly List<string> args;
        /// <summary>
        /// Flags for devices that have reported themselves connected.
        /// EquipmentConnectDisconnectEventHandler sets and clears them, and they start at the
        /// enum's default value.
        /// </summary>
        private EquipmentConnectionValues equipmentConnected;
        /// <summary>
        /// Flags for the devices the run needs. The constructor adds camera and mount, and
        /// ConnectEquipment adds dome and observing conditions only when their switches are given.
        /// </summary>
        private EquipmentConnectionValues equipmentToConnect;
        /// <summary>
        /// Set only by ValidateArgs from the value after -profile. It stays null when that switch
        /// is absent, which LoadProfile treats as keeping the active profile.
        /// </summary>
        private string profileName;

        public CommandLineProcessor(
            IEventRegistry eventRegistry,
            IProfileManager profileManager,
            ILogger logger,
            IApplicationConfiguration configuration,
            IModelRunSetupVerifier runSetupVerifier,
            string[] args)
        {
            // Held as a list so FindIndex can locate a switch. All switch lookups in this class
            // compare case-insensitively.
            this.args = new List<string>(args);
            this.configuration = configuration;
            this.logger = logger;
            this.runSetupVerifier = runSetupVerifier;
            this.eventRegistry = eventRegistry;
            this.profileManager = profileManager;

            this.equipmentToConnect |= EquipmentConnectionValues.CameraConnected;
            this.equipmentToConnect |= EquipmentConnectionValues.MountConnected;

            // Subscribing here means any connection reports raised during the later steps are
            // already counted when WaitForEquipmentConnection checks the flags.
            this.SubscribeToEvents();
        }

        /// <summary>
        /// Steps run in a fixed order with pauses of one or two seconds between them. A failing
        /// step calls Shutdown, which exits the process, so the steps after it never run.
        /// </summary>
        public void ProcessCommandLine()
        {
            this.logger.LogNotice("Processing command line arguments :" + string.Join(" ", this.args), LogCategory.General);

            // Must run first because it sets profileName, which LoadProfile reads.
            this.ValidateArgs();
            this.LoadProfile();
            Thread.Sleep(1000);
            this.SetModellingOptions();
            Thread.Sleep(1000);
            this.LoadModelPoints();
            Thread.Sleep(1000);
            this.ConnectEquipment();
            Thread.Sleep(2000);
            // Comes after ConnectEquipment because that step can add dome and observing-conditions
            // flags to the target set being waited for.
            this.WaitForEquipmentConnection();
            this.StartModellingRun();
        }

        private void ConnectEquipment()
        {
            this.logger.LogInfo("Connecting devices", LogCategory.General);

            this.eventRegistry.CreateEvent(new CommandLineOptionsEvent("CameraEquipment"));

            this.eventRegistry.CreateEvent(new CommandLineOptionsEvent("MountEquipment"));

            // For example, arguments "-models a -dome" add DomeConnected, so the wait also needs a
            // DomeConnected report.
            if (this.args.Contains("-dome", StringComparer.OrdinalIgnoreCase))
            {
                this.eventRegistry.CreateEvent(new CommandLineOptionsEvent("DomeEquipment"));
                this.equipmentToConnect |= EquipmentConnectionValues.DomeConnected;
            }

            if (this.args.Contains("-obscond", StringComparer.OrdinalIgnoreCase))
            {
                this.eventRegistry.CreateEvent(new CommandLineOptionsEvent("ObsCondEquipment"));
                this.equipmentToConnect |= EquipmentConnectionValues.ObsCondConnected;
            }
        }

        /// <summary>
        /// Returns the argument after the first case-insensitive match, or an empty string when the
        /// option is missing or is the last argument. For example, ["-profile","Home"] gives
        /// "Home". The next argument is taken as it stands, so ["-profile","-models"] gives
        /// "-models".
        /// </summary>
        private string GetOptionValue(string option)
        {
            int index = this.args.FindIndex(x => x.Equals(option, StringComparison.OrdinalIgnoreCase));

            if (index < 0 || index + 1 >= this.args.Count)
            {
                return string.Empty;
            }

            return this.args[index + 1];
        }

        private void LoadModelPoints()
        {
            if (!this.args.Contains("-load_points", StringComparer.OrdinalIgnoreCase))
            {
                return;
            }

            // A name without ".mpo" in it gets the extension appended, so "north" becomes
            // "north.mpo", which is then resolved inside the configured points folder.
            string points = this.GetOptionValue("-load_points");

            if (!points.Contains(".mpo"))
            {
                points = points + ".mpo";
            }

            string path = Path.Combine(this.configuration.GetPointsFolderPath(), points);

            if (string.IsNullOrWhiteSpace(points))
            {
                this.LogError("No load_points command line option specified");
                return;
            }

            // A missing file ends the process through LogError before any LoadModelPoints event is
            // raised.
            if (!File.Exists(path))
            {
                this.LogError("No load_points command line option specified");
                return;
            }

            this.eventRegistry.CreateEvent(new CommandLineOptionsEvent("LoadModelPoints", path));
        }

        /// <summary>
        /// With no -profile switch the currently active profile is kept, and the process exits only
        /// if none is active. Otherwise the named profile, already checked in ValidateArgs, is
        /// restored.
        /// </summary>
        private void LoadProfile()
        {
            if (string.IsNullOrWhiteSpace(this.profileName))
            {
                if (this.profileManager.ActiveProfile == null)
                {
                    this.LogError("There is no active profile");
                }

                return;
            }

            this.profileManager.RestoreLastProfileSelection(this.profileName);
        }

        private void SetModellingOptions()
        {
            this.logger.LogInfo("Setting modelling options", LogCategory.General);

            // For example, "-models a,b" yields ["a","b"]. These entries are matched exactly and
            // case-sensitively against the enum descriptions, unlike the switch lookups.
            var options = this.GetOptionValue("-models");

            var models = options.Split(',').ToList();

            // Every member of CommandLineModellingOptions gets an event. The value is true when
            // its description is listed and false otherwise, so unlisted options are explicitly
            // turned off.
            foreach (var option in Enum.GetValues(typeof(CommandLineModellingOptions)))
            {
                string value = EnumUtil.GetDescriptionFromEnum((Enum)option);

                if (models.Contains(value))
                {
                    this.eventRegistry.CreateEvent(new CommandLineOptionsEvent(value, true));
                }
                else
                {
                    this.eventRegistry.CreateEvent(new CommandLineOptionsEvent(value, false));
                }
            }
        }

        /// <summary>
        /// Exits with code 0 after a one-second pause on every path that reaches it, including the
        /// error paths, so no failure exit code is produced here.
        /// </summary>
        private void Shutdown()
        {
            this.logger.LogNotice("Disconnecting all devices", LogCategory.General);

            Thread.Sleep(1000);

            Environment.Exit(0);
        }

        private void StartModellingRun()
        {
            // Check that there is setup/configuration to do a model run
            if (!this.runSetupVerifier.IsRunSetupValid())
            {
                this.logger.LogError("Cannot start the modelling run because of the above setup/configuratin issues", LogCategory.General);

                this.Shutdown();

                return;
            }

            // Raised only after the setup check passes. The outcome of the run comes back through
            // ModelRunEventHandler.
            this.eventRegistry.CreateEvent(new CommandLineOptionsEvent("StartModelRun"));
        }

        private void WaitForEquipmentConnection()
        {
            // Checks the flags up to five times, one second apart, so the wait lasts about five
            // seconds. Equality needs exactly the requested set, so a connected device that was
            // not requested also keeps the loop waiting.
            var tryCount = 0;

            while (tryCount < 5)
            {
                if (this.equipmentConnected.Equals(this.equipmentToConnect))
                {
                    return;
                }

                Thread.Sleep(1000);

                tryCount++;
            }

            this.logger.LogError("Timed out waiting for equipment to connect", LogCategory.General);

            this.Shutdown();
        }

        /// <summary>
        /// Every validation and loading error ends here: the message is logged, then the process
        /// exits.
        /// </summary>
        private void LogError(string message)
        {
            this.logger.LogError(message, LogCategory.General);
            this.Shutdown();
        }

        private void ValidateArgs()
        {
            // -profile is optional, but when given, its value must name an existing profile.
            if (this.args.Contains("-profile", StringComparer.OrdinalIgnoreCase))
            {
                this.profileName = this.GetOptionValue("-profile");

                if (!this.profileManager.IsProfilePresentByName(this.profileName))
                {
                    this.LogError("No valid profile option was specified");
                }
            }

            // -models is the only required switch, and SetModellingOptions reads its value.
            if (!this.args.Contains("-models", StringComparer.OrdinalIgnoreCase))
            {
                this.LogError("No models command line option specified");
            }
        }

        /// <summary>
        /// Each connect or disconnect message, matched case-insensitively, sets or clears exactly
        /// one flag. For example, "MountDisconnected" clears MountConnected and leaves the other
        /// flags as they are. Any message not listed changes nothing.
        /// </summary>
        private void EquipmentConnectDisconnectEventHandler(EquipmentConnectedDisconnectedEvent e)
        {
            if ("CameraConnected".Equals(e.Message, StringComparison.OrdinalIgnoreCase))
            {
                this.equipmentConnected |= EquipmentConnectionValues.CameraConnected;
                return;
            }

            if ("CameraDisconnected".Equals(e.Message, StringComparison.OrdinalIgnoreCase))
            {
                this.equipmentConnected &= ~EquipmentConnectionValues.CameraConnected;
                return;
            }

            if ("MountConnected".Equals(e.Message, StringComparison.OrdinalIgnoreCase))
            {
                this.equipmentConnected |= EquipmentConnectionValues.MountConnected;
                return;
            }

            if ("MountDisconnected".Equals(e.Message, StringComparison.OrdinalIgnoreCase))
            {
                this.equipmentConnected &= ~EquipmentConnectionValues.MountConnected;
                return;
            }

            if ("ObsCondConnected".Equals(e.Message, StringComparison.OrdinalIgnoreCase))
            {
                this.equipmentConnected |= EquipmentConnectionValues.ObsCondConnected;
                return;
            }

            if ("ObsCondDisconnected".Equals(e.Message, StringComparison.OrdinalIgnoreCase))
            {
                this.equipmentConnected &= ~EquipmentConnectionValues.ObsCondConnected;
                return;
            }

            if ("DomeConnected".Equals(e.Message, StringComparison.OrdinalIgnoreCase))
            {
                this.equipmentConnected |= EquipmentConnectionValues.DomeConnected;
                return;
            }

            if ("DomeDisconnected".Equals(e.Message, StringComparison.OrdinalIgnoreCase))
            {
                this.equipmentConnected &= ~EquipmentConnectionValues.DomeConnected;
                return;
            }
        }

        /// <summary>
        /// Both completion and failure log a notice and exit through Shutdown. Other messages are
        /// ignored, so the process keeps running until one of these two arrives.
        /// </summary>
        private void ModelRunEventHandler(ModelRunEvent e)
        {
            if (EventMessages.Completed.Equals(e.Message, StringComparison.OrdinalIgnoreCase))
            {
                this.logger.LogNotice("Modelling run completed", LogCategory.General);
                this.Shutdown();
                return;
            }

            if (EventMessages.Failed.Equals(e.Message, StringComparison.OrdinalIgnoreCase))
            {
                this.logger.LogNotice("Modelling run aborted", LogCategory.General);
                this.Shutdown();
                return;
            }
        }

        private void SubscribeToEvents()
        {
            this.eventRegistry.RegisterEventConsumer<EquipmentConnectedDisconnectedEvent>(this.EquipmentConnectDisconnectEventHandler);
            this.eventRegistry.RegisterEventConsumer<ModelRunEvent>(this.ModelRunEventHandler);
        }
    }
}
