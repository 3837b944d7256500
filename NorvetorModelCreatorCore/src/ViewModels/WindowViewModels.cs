/*
 * View models for the program's secondary windows: the log, the mount model charts, the camera
 * chooser, the profile editor, dome geometry and the update notice. LogViewModel keeps a filtered
 * copy of the logger's entries and marshals every change onto the synchronization context it was
 * created on. The profile editor works on a clone of the selected profile and compares it with the
 * saved one by JSON serialization. It writes the clone to IProfileManager only on update, save or
 * rename, then announces it with a ProfileEvent. MountModelViewModel re-reads the mount's model on
 * each MountModelEvent between SubscribeForEvents and Cleanup.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Norvetor.ModelCreator.Core.EquipmentProfiles;
using Norvetor.ModelCreator.Core.Eventing;
using Norvetor.ModelCreator.Core.Logging;
using Norvetor.ModelCreator.Core.MountControl;
using Norvetor.ModelCreator.Core.SupportedSoftware;
using Norvetor.ModelCreator.Core.Utilities;
using Norvetor.ModelCreator.Settings;

namespace Norvetor.ModelCreator.Core.ViewModels
{
    /// <summary>
    ///     The log entries of the log window's selected tab: a category, or "All"; the font size follows the customization window.
    /// </summary>
    public sealed class LogViewModel
    {
        /// <summary>
        /// Captured when the view model is built, so it must be built on the UI thread for Run to
        /// marshal there. Without a context, Run executes inline on the calling thread.
        /// </summary>
        private readonly SynchronizationContext context = SynchronizationContext.Current;
        private readonly ILogger logger;
        /// <summary>
        /// The tab header in use: "All" shows every entry, and any other text is compared with the
        /// entry's category name.
        /// </summary>
        private string filter = "All";

        public LogViewModel(ILogger logger, IEventRegistry eventRegistry)
        {
            // Re-reads the size from AppSettings on any customization event; the event's content
            // is not used.
            eventRegistry.RegisterEventConsumer<AppCustomizationEvent>(e => LogFontSize.Value = AppSettings.LogFontSize);
            this.logger = logger;
            // Entries may be logged from any thread. Each one is added through the captured
            // context, and only if it passes the filter in force when it is handled.
            logger.EntryLogged += entry => context.Run(() =>
            {
                if (Matches(entry))
                {
                    FilteredLogView.Add(entry);
                }
            });
            // Fills the list from the logger's whole history, so entries logged before this view
            // model existed are shown too.
            SetLogViewFilter(filter);
        }

        public ObservableCollection<LogEntry> FilteredLogView { get; } = new();

        public NotifyingProperty<double> LogFontSize { get; } = new() { Value = AppSettings.LogFontSize };

        public void SetLogViewFilter(string header)
        {
            filter = header;
            context.Run(() =>
            {
                // A new filter rebuilds the list from logger.LogEntries, so switching tabs loses
                // no entries. ToList takes a snapshot before any entry is added.
                FilteredLogView.Clear();
                logger.LogEntries.Where(Matches).ToList().ForEach(FilteredLogView.Add);
            });
        }

        /// <summary>
        /// For example, the header "equipment" matches entries of LogCategory.Equipment, because
        /// the comparison ignores case.
        /// </summary>
        private bool Matches(LogEntry entry) => filter == "All" || entry.Category.ToString().Equals(filter, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    ///     The mount's model and the point selected on its charts.
    /// </summary>
    public sealed class MountModelOnlineViewModel(IMount mount, ILogger logger)
    {
        /// <summary>
        ///     The colours of the model points, from the best (offset 0) to the worst (offset 1).
        /// </summary>
        public static IEnumerable<GradientStop> GradientStops =>
            new[] { new GradientStop(Colors.LimeGreen, 0), new GradientStop(Colors.Yellow, 0.5), new GradientStop(Colors.Red, 1) };

        /// <summary>
        /// Null until Refresh has run; Select then finds nothing and sets the selection to null.
        /// </summary>
        public NotifyingProperty<ModelInformation> ModelInformation { get; } = new();

        public NotifyingProperty<ModelPointInformation> SelectedModelPoint { get; } = new();

        public void Refresh() => ModelInformation.Value = mount.GetModelInformation();

        /// <summary>
        /// Chart coordinates come back as doubles, so a point matches when both coordinates differ
        /// by less than 1e-6 rather than being exactly equal. The first match wins, and no match
        /// clears the selection.
        /// </summary>
        public void SetSelectedPointXY(double x, double y) =>
            Select(p => Math.Abs(p.XPos - x) < 1e-6 && Math.Abs(p.YPos - y) < 1e-6);

        /// <summary>
        /// The same match for the polar chart, by RMS error and error angle.
        /// </summary>
        public void SetSelectedPointPolar(double rms, double angle) =>
            Select(p => Math.Abs(p.PointRMS - rms) < 1e-6 && Math.Abs(p.ErrorAngle - angle) < 1e-6);

        public void SaveNewModel(string name)
        {
            // SaveModel's result only decides between a notice and an error in the General log;
            // nothing else changes here.
            if (mount.SaveModel(name))
            {
                logger.LogNotice($"The model was saved in the mount as '{name}'", LogCategory.General);
            }
            else
            {
                logger.LogError($"The model could not be saved as '{name}'", LogCategory.General);
            }
        }

        private void Select(Func<ModelPointInformation, bool> match) =>
            SelectedModelPoint.Value = ModelInformation.Value?.ModelPoints.Value.FirstOrDefault(match);
    }

    /// <summary>
    ///     The mount model window: it follows the mount's model while it is open.
    /// </summary>
    public sealed class MountModelViewModel(IEventRegistry eventRegistry, MountModelOnlineViewModel onlineViewModel)
    {
        public MountModelOnlineViewModel OnlineViewModel => onlineViewModel;

        public void SubscribeForEvents()
        {
            // Reads the model immediately so the window shows it before any event arrives. Each
            // later MountModelEvent triggers a full re-read.
            onlineViewModel.Refresh();
            eventRegistry.RegisterEventConsumer<MountModelEvent>(MountModelEventHandler);
        }

        /// <summary>
        /// Unregisters the same handler method that SubscribeForEvents registered; without this
        /// call it stays registered.
        /// </summary>
        public void Cleanup() => eventRegistry.UnregisterEventConsumer<MountModelEvent>(MountModelEventHandler);

        private void MountModelEventHandler(MountModelEvent e) => onlineViewModel.Refresh();
    }

    /// <summary>
    ///     The cameras the imaging program (SGP or N.I.N.A.) offers: its web interface lists one a line.
    /// </summary>
    public sealed class CameraChooserViewModel(EquipmentProfileConfigurationViewModel configuration, ILogger logger)
    {
        public ObservableCollection<string> CameraModels { get; } = new();

        public string SelectedCameraModel { get; set; }

        public void SetLastModelSelection(string existingSelection)
        {
            // The NINA camera type queries the NINA address; every other type, ASCOM included,
            // queries the SGP address.
            var address = configuration.EditedProfile.Value.CameraType == CameraSoftwareSupported.NINA ? AppSettings.NINAServerAddress : AppSettings.SGPServerAddress;
            try
            {
                using var client = new HttpClient();
                // The request blocks until the web interface answers. A trailing "/" on the
                // address is trimmed so the path gets a single slash. The reply gives one model
                // per line: TrimEntries also drops a "\r" from Windows line ends, and blank lines
                // are skipped. Models are appended to whatever the list already holds.
                client.GetStringAsync($"{address.TrimEnd('/')}/camera/list").GetAwaiter().GetResult()
                    .Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).ToList().ForEach(CameraModels.Add);
            }
            catch (HttpRequestException e)
            {
                // Only HttpRequestException is caught and logged here; the list then stays as it
                // was.
                logger.LogError($"The camera list could not be read from {address}: {e.Message}", LogCategory.Equipment);
            }

            // The previous choice is set even if the reply did not list it or the request failed.
            SelectedCameraModel = existingSelection;
        }
    }

    /// <summary>
    ///     The profile window: the profiles, the one being edited, and saving, renaming and choosing a camera.
    /// </summary>
    public sealed class EquipmentProfileConfigurationViewModel
    {
        private readonly IEventRegistry eventRegistry;
        private readonly IProfileManager profileManager;

        public EquipmentProfileConfigurationViewModel(IEventRegistry eventRegistry, IProfileManager profileManager)
        {
            this.eventRegistry = eventRegistry;
            this.profileManager = profileManager;
            // SelectedProfile is the stored instance and EditedProfile a clone, so edits in the
            // window touch nothing stored until an update or save. With no active profile, a blank
            // Profile is edited.
            SelectedProfile = new NotifyingProperty<IProfile> { Value = profileManager.ActiveProfile };
            EditedProfile = new NotifyingProperty<IProfile> { Value = profileManager.ActiveProfile?.Clone() ?? new Profile() };
            // Choosing another profile replaces the clone at once and drops unsaved edits of the
            // previous one; CheckForUnsavedChanges is not consulted here.
            SelectedProfile.PropertyChanged += (s, e) => EditedProfile.Value = SelectedProfile.Value?.Clone() ?? new Profile();
            // The event carries the camera type's name and the model stored for that type; ASCOM
            // and any other type use AscomCameraModel.
            ChooseCameraCommand = new RelayCommand(() => eventRegistry.CreateEvent(new CameraChooseEvent(EditedProfile.Value.CameraType.ToString(),
                EditedProfile.Value.CameraType switch
                {
                    CameraSoftwareSupported.SGP => EditedProfile.Value.SGPCameraModel,
                    CameraSoftwareSupported.NINA => EditedProfile.Value.NINACameraModel,
                    _ => EditedProfile.Value.AscomCameraModel
                })));
            UpdateProfileCommand = new RelayCommand(UpdateSelectedProfile);
        }

        public ObservableCollection<IProfile> Profiles => profileManager.Profiles;

        public NotifyingProperty<IProfile> SelectedProfile { get; }

        public NotifyingProperty<IProfile> EditedProfile { get; }

        public ICommand ChooseCameraCommand { get; }

        public ICommand UpdateProfileCommand { get; }

        /// <summary>
        /// A fixed list in this order, unlike the two lists below, which take every enum value.
        /// </summary>
        public Array CameraTypes => new[] { CameraSoftwareSupported.ASCOM, CameraSoftwareSupported.SGP, CameraSoftwareSupported.NINA };

        public Array PlateSolvers => Enum.GetValues(typeof(PlateSolveParameterHelper.PlateSolverEnum));

        public Array PinPointCatalogs => Enum.GetValues(typeof(PinPointCatalogHelper.PinPointCatalogEnum));

        /// <summary>
        ///     Asks the user whether to drop the unsaved changes; true drops them.
        /// </summary>
        public Func<bool> AskToDiscardChanges { get; set; } = () =>
            MessageBox.Show("The profile has unsaved changes. Close without saving them?", "Profile", MessageBoxButton.YesNo) == MessageBoxResult.Yes;

        public void SaveNewProfile(string name)
        {
            // A duplicate name throws before anything is changed or saved.
            if (profileManager.IsProfilePresentByName(name))
            {
                throw new ArgumentException($"A profile named '{name}' already exists.");
            }

            // Saving a clone keeps EditedProfile separate from the stored profile. Setting
            // SelectedProfile below then replaces EditedProfile with another clone, this time of
            // the new profile.
            var profile = EditedProfile.Value.Clone();
            profile.ProfileName = name;
            profileManager.SaveProfile(profile);
            profileManager.SetActiveProfile(profile);
            SelectedProfile.Value = profile;
            SendUpdate(profile);
        }

        public void RenameSelectedProfile(IProfile profile, string name)
        {
            profileManager.RenameProfile(profile, name);
            // The edited copy is renamed too; otherwise CheckForUnsavedChanges would see the name
            // difference as an unsaved change.
            ChangeEditedProfile(p => p.ProfileName = name);
            if (profile == profileManager.ActiveProfile)
            {
                profileManager.SetActiveProfile(profile);
            }

            SendUpdate(profile);
        }

        /// <summary>
        /// A null model keeps the model already stored; the same holds for the two setters below.
        /// </summary>
        public void SetAscomCameraModel(string model) => ChangeEditedProfile(p => p.AscomCameraModel = model ?? p.AscomCameraModel);

        public void SetSGPCameraModel(string model) => ChangeEditedProfile(p => p.SGPCameraModel = model ?? p.SGPCameraModel);

        public void SetNINACameraModel(string model) => ChangeEditedProfile(p => p.NINACameraModel = model ?? p.NINACameraModel);

        /// <summary>
        ///     True keeps the window open: there are changes the user did not save and wants to keep; dropped changes are undone.
        /// </summary>
        public bool CheckForUnsavedChanges()
        {
            // Without a selection, the edits are compared with a blank Profile.
            var saved = SelectedProfile.Value ?? new Profile();
            // Serializing each with its runtime type compares all public properties of the
            // concrete profile class, not only those of IProfile. Any difference counts as
            // unsaved.
            if (JsonSerializer.Serialize(saved, saved.GetType()) == JsonSerializer.Serialize(EditedProfile.Value, EditedProfile.Value.GetType()))
            {
                return false;
            }

            if (!AskToDiscardChanges())
            {
                return true;
            }

            // Discarding restores a fresh clone of the saved profile for the window, then lets it
            // close.
            EditedProfile.Value = saved.Clone();
            return false;
        }

        private void UpdateSelectedProfile()
        {
            if (SelectedProfile.Value == null)
            {
                return;
            }

            var edited = EditedProfile.Value;
            // The edited instance takes the selected one's place in the manager's list. If the
            // selection is not in the list, IndexOf gives -1 and the indexer throws.
            profileManager.Profiles[profileManager.Profiles.IndexOf(SelectedProfile.Value)] = edited;
            // This swaps EditedProfile for a clone of the just-stored instance, so further edits
            // again go to a copy. The local variable keeps the stored instance for the calls
            // below.
            SelectedProfile.Value = edited;
            profileManager.SaveProfile(edited);
            profileManager.SetActiveProfile(edited);
            SendUpdate(edited);
        }

        /// <summary>
        ///     Changes the edited profile and shows the window the change: the profile itself tells only a new name, and the
        ///     update button's rule binds the whole profile.
        /// </summary>
        private void ChangeEditedProfile(Action<IProfile> change)
        {
            change(EditedProfile.Value);
            // NotifyingProperty raises PropertyChanged on every set, even of the same instance;
            // that is what makes this assignment refresh the bindings.
            EditedProfile.Value = EditedProfile.Value;
        }

        /// <summary>
        /// Save, rename and update all end here, announcing the profile with ProfileEvents.UPDATE.
        /// </summary>
        private void SendUpdate(IProfile profile) => eventRegistry.CreateEvent(new ProfileEvent(ProfileEvents.UPDATE, profile));
    }

    /// <summary>
    ///     The dome geometry settings.
    /// </summary>
    public sealed class DomeGeometrySetupViewModel
    {
        /// <summary>
        /// Each property writes straight through to AppSettings and raises no change event, so the
        /// view shows an outside change only when it reads the property again. SaveCommand calls
        /// AppSettings.SaveSettings.
        /// </summary>
        public bool DoDomeGeometryCalculations { get => AppSettings.DoDomeGeometryCalculations; set => AppSettings.DoDomeGeometryCalculations = value; }

        public double DomeDiameter { get => AppSettings.DomeDiameter; set => AppSettings.DomeDiameter = value; }

        public double NorthOffset { get => AppSettings.NorthOffset; set => AppSettings.NorthOffset = value; }

        public double EastOffset { get => AppSettings.EastOffset; set => AppSettings.EastOffset = value; }

        public double VerticalOffset { get => AppSettings.VerticalOffset; set => AppSettings.VerticalOffset = value; }

        public double GemOffset { get => AppSettings.GemOffset; set => AppSettings.GemOffset = value; }

        public ICommand SaveCommand { get; } = new RelayCommand(AppSettings.SaveSettings);
    }

    /// <summary>
    ///     What the update-available window shows.
    /// </summary>
    public sealed class ApplicationUpdateViewModel
    {
        public ApplicationUpdateViewModel()
        {
            // Opens DownloadAddress through the shell, which hands a web address to the default
            // browser. SetUpdate must have filled the address before the command runs.
            DownloadCommand = new RelayCommand(() => Process.Start(new ProcessStartInfo(DownloadAddress.Value) { UseShellExecute = true }));
        }

        public NotifyingProperty<string> CurrentVersion { get; } = new();

        public NotifyingProperty<string> NewVersion { get; } = new();

        public NotifyingProperty<string> DownloadAddress { get; } = new();

        public ICommand DownloadCommand { get; }

        public void SetUpdate(string currentVersion, string newVersion, string downloadAddress)
        {
            CurrentVersion.Value = currentVersion;
            NewVersion.Value = newVersion;
            DownloadAddress.Value = downloadAddress;
        }
    }
}
