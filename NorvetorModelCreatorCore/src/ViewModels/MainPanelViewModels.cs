/*
 * View models for the main window's panels, each exposing NotifyingProperty values and commands
 * for bindings. Most subscribe in their constructors through IEventRegistry.RegisterEventConsumer
 * and turn each event into a property change. ModelRunOptionsViewModel and PointGeneratorViewModel
 * instead start from AppSettings values via Setting.Bind, which writes every later change back to
 * the settings. Commands are RelayCommands that call EquipmentController or IModelPointManager.
 * Command-line events reach two of them: one connects devices, the other sets run options. The
 * profile chooser pushes a chosen profile to IProfileManager and follows it back from profile
 * events.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Norvetor.ModelCreator.Core.Equipment;
using Norvetor.ModelCreator.Core.EquipmentProfiles;
using Norvetor.ModelCreator.Core.Eventing;
using Norvetor.ModelCreator.Core.Points;
using Norvetor.ModelCreator.Core.Utilities;
using Norvetor.ModelCreator.Settings;

namespace Norvetor.ModelCreator.Core.ViewModels
{
    internal static class Setting
    {
        /// <summary>
        ///     A property that starts with a setting's value and stores each change in it.
        /// </summary>
        public static NotifyingProperty<T> Bind<T>(T value, Action<T> store)
        {
            var property = new NotifyingProperty<T> { Value = value };
            // The initial value is assigned before this handler is attached, so building the
            // property does not write the setting back. From then on every assignment stores the
            // value, even one that repeats the current value, because NotifyingProperty raises
            // PropertyChanged on each set.
            property.PropertyChanged += (s, e) => store(property.Value);
            return property;
        }
    }

    /// <summary>
    ///     The active profile's devices.
    /// </summary>
    public sealed class DevicesControlViewModel
    {
        public DevicesControlViewModel(IEventRegistry eventRegistry, IProfileManager profileManager)
        {
            ActiveProfile = new NotifyingProperty<IProfile> { Value = profileManager.ActiveProfile };
            // Re-reads profileManager.ActiveProfile on every ProfileEvent, whatever its message,
            // instead of taking the profile from the event.
            eventRegistry.RegisterEventConsumer<ProfileEvent>(e => ActiveProfile.Value = profileManager.ActiveProfile);
        }

        public NotifyingProperty<IProfile> ActiveProfile { get; }
    }

    /// <summary>
    ///     Connects and disconnects the equipment from the main window and from the command line.
    /// </summary>
    public sealed class EquipmentConnectionControlViewModel
    {
        private readonly EquipmentController equipment;

        public EquipmentConnectionControlViewModel(IEventRegistry eventRegistry, EquipmentController equipment)
        {
            this.equipment = equipment;
            // The four commands differ only in the EquipmentKind passed to Toggle.
            MountCommand = new RelayCommand(() => Toggle(EquipmentKind.Mount));
            CameraCommand = new RelayCommand(() => Toggle(EquipmentKind.Camera));
            DomeCommand = new RelayCommand(() => Toggle(EquipmentKind.Dome));
            ObsCondCommand = new RelayCommand(() => Toggle(EquipmentKind.ObsCond));
            eventRegistry.RegisterEventConsumer<CommandLineOptionsEvent>(CommandLineHandler);
            // Refreshes all four flags whenever an EquipmentConnectedDisconnectedEvent arrives,
            // whichever device it concerns.
            eventRegistry.RegisterEventConsumer<EquipmentConnectedDisconnectedEvent>(e => ShowConnections());
        }

        /// <summary>
        /// These hold what IsConnected reported at the last refresh, not what the user clicked.
        /// </summary>
        public NotifyingProperty<bool> MountConnected { get; } = new();

        public NotifyingProperty<bool> CameraConnected { get; } = new();

        public NotifyingProperty<bool> DomeConnected { get; } = new();

        public NotifyingProperty<bool> ObsCondConnected { get; } = new();

        public ICommand MountCommand { get; }

        public ICommand CameraCommand { get; }

        public ICommand DomeCommand { get; }

        public ICommand ObsCondCommand { get; }

        private void Toggle(EquipmentKind kind)
        {
            // The choice follows the controller's current state, not the bound flag, so a flag
            // that is out of date still leads to the right call.
            if (equipment.IsConnected(kind))
            {
                equipment.Disconnect(kind);
            }
            else
            {
                equipment.Connect(kind);
            }

            // After Connect or Disconnect returns, the flags are re-read from the controller. If
            // either call throws, this line is not reached.
            ShowConnections();
        }

        /// <summary>
        ///     Shows each device's real state, also where a tick changed nothing.
        /// </summary>
        private void ShowConnections()
        {
            MountConnected.Value = equipment.IsConnected(EquipmentKind.Mount);
            CameraConnected.Value = equipment.IsConnected(EquipmentKind.Camera);
            DomeConnected.Value = equipment.IsConnected(EquipmentKind.Dome);
            ObsCondConnected.Value = equipment.IsConnected(EquipmentKind.ObsCond);
        }

        private void CommandLineHandler(CommandLineOptionsEvent e)
        {
            // Only messages ending in "Equipment" whose remainder names an EquipmentKind connect a
            // device. For example, "DomeEquipment" becomes "Dome" and connects the dome. A plain
            // "Dome", or a remainder that is no EquipmentKind name, is ignored, and the match is
            // case-sensitive. This handler only connects and does not refresh the flags itself.
            if (e.Message.EndsWith("Equipment") && Enum.TryParse(e.Message[..^"Equipment".Length], out EquipmentKind kind))
            {
                equipment.Connect(kind);
            }
        }
    }

    /// <summary>
    ///     The options of a model run, kept in the settings; the command line sets them too.
    /// </summary>
    public sealed class ModelRunOptionsViewModel
    {
        public ModelRunOptionsViewModel(IEventRegistry eventRegistry)
        {
            eventRegistry.RegisterEventConsumer<CommandLineOptionsEvent>(e =>
            {
                // Maps a command-line message to one of the four options; any other message gives
                // null and is ignored. Setting Value goes through Setting.Bind, so an option given
                // on the command line is also stored in the settings.
                var option = e.Message switch
                {
                    "ClearExisting" => ClearExistingAlignment,
                    "IncludeBase" => IncludeBasePoints,
                    "IncludeRefinement" => IncludeRefinementPoints,
                    "ExcludeSuccessful" => ExcludeSuccessfulPoints,
                    _ => null
                };
                if (option != null)
                {
                    option.Value = e.Flag;
                }
            });
        }

        /// <summary>
        /// Property initializers run before the constructor body, so all four properties exist when
        /// the command-line consumer above is registered.
        /// </summary>
        public NotifyingProperty<bool> ClearExistingAlignment { get; } = Setting.Bind(AppSettings.ClearExistingAlignment, v => AppSettings.ClearExistingAlignment = v);

        public NotifyingProperty<bool> IncludeBasePoints { get; } = Setting.Bind(AppSettings.IncludeBasePoints, v => AppSettings.IncludeBasePoints = v);

        public NotifyingProperty<bool> IncludeRefinementPoints { get; } = Setting.Bind(AppSettings.IncludeRefinementPoints, v => AppSettings.IncludeRefinementPoints = v);

        public NotifyingProperty<bool> ExcludeSuccessfulPoints { get; } = Setting.Bind(AppSettings.ExcludeSuccessfulPoints, v => AppSettings.ExcludeSuccessfulPoints = v);
    }

    public sealed class MountInformationViewModel
    {
        public MountInformationViewModel(IEventRegistry eventRegistry)
        {
            eventRegistry.RegisterEventConsumer<MountPositionEvent>(e =>
            {
                // Rounded to two decimals for display; for example, 123.456 becomes 123.46. Each
                // of the two assignments raises its own change.
                Az.Value = Math.Round(e.Az, 2);
                El.Value = Math.Round(e.El, 2);
            });
        }

        public NotifyingProperty<double> Az { get; } = new();

        public NotifyingProperty<double> El { get; } = new();
    }

    public sealed class ObservingConditionsControlViewModel
    {
        public ObservingConditionsControlViewModel(IEventRegistry eventRegistry, EquipmentController equipment)
        {
            eventRegistry.RegisterEventConsumer<EquipmentConnectedDisconnectedEvent>(e =>
            {
                // Only the ObsCondConnected message shows readings, and only when the controller
                // has an ObservingConditions object. Any other message leaves the last text in
                // place.
                if (EventMessages.ObsCondConnected.Equals(e.Message) && equipment.ObservingConditions is { } conditions)
                {
                    // Temperature gets one decimal, pressure and humidity none; for example,
                    // 12.34, 1013.2 and 55.6 give "12.3 °C, 1013 hPa, 56 %".
                    Conditions.Value = $"{conditions.Temperature:0.0} °C, {conditions.Pressure:0} hPa, {conditions.Humidity:0} %";
                }
            });
        }

        public NotifyingProperty<string> Conditions { get; } = new();
    }

    /// <summary>
    ///     Fills the chart with rows of model points from the point generator settings.
    /// </summary>
    public sealed class PointGeneratorViewModel(IModelPointManager pointManager)
    {
        /// <summary>
        /// These are null until Init binds them to the settings. Generate and any binding read
        /// them, so Init must run first.
        /// </summary>
        public NotifyingProperty<int> Rows { get; private set; }

        public NotifyingProperty<int> PointsPerRow { get; private set; }

        public NotifyingProperty<int> MinAltitude { get; private set; }

        public NotifyingProperty<int> MaxAltitude { get; private set; }

        public NotifyingProperty<int> MinAzimuth { get; private set; }

        public NotifyingProperty<int> MaxAzimuth { get; private set; }

        public NotifyingProperty<bool> EqualAzSpacing { get; private set; }

        public ICommand GenerateCommand => new RelayCommand(Generate);

        public void Init()
        {
            Rows = Setting.Bind(AppSettings.PointGeneratorRows, v => AppSettings.PointGeneratorRows = v);
            PointsPerRow = Setting.Bind(AppSettings.PointGeneratorPointsPerRow, v => AppSettings.PointGeneratorPointsPerRow = v);
            MinAltitude = Setting.Bind(AppSettings.PointGeneratorMinAltitude, v => AppSettings.PointGeneratorMinAltitude = v);
            MaxAltitude = Setting.Bind(AppSettings.PointGeneratorMaxAltitude, v => AppSettings.PointGeneratorMaxAltitude = v);
            MinAzimuth = Setting.Bind(AppSettings.PointGeneratorMinAzimuth, v => AppSettings.PointGeneratorMinAzimuth = v);
            MaxAzimuth = Setting.Bind(AppSettings.PointGeneratorMaxAzimuth, v => AppSettings.PointGeneratorMaxAzimuth = v);
            EqualAzSpacing = Setting.Bind(AppSettings.PointGeneratorEqualAzSpacing, v => AppSettings.PointGeneratorEqualAzSpacing = v);
        }

        /// <summary>
        ///     Rows from the lowest to the highest altitude; each row spreads its points over the azimuth range, and
        ///     without equal spacing a row holds fewer points the higher it lies, so they stand equally far apart on the sky.
        /// </summary>
        public void Generate()
        {
            // Existing points are removed first, so each run replaces the chart instead of adding
            // to it.
            pointManager.ClearPoints();
            // A row count below 1 is treated as 1, which places a single row at MinAltitude.
            var rows = Math.Max(Rows.Value, 1);
            double azRange = MaxAzimuth.Value - MinAzimuth.Value;
            // A span of 360 or more is a full circle: the step divides by count, so the last point
            // stops short of the first. Otherwise it divides by count - 1, so both ends get a
            // point; for example, 0 to 180 with 5 points gives 0, 45, 90, 135 and 180.
            var fullCircle = azRange >= 360;
            for (var row = 0; row < rows; row++)
            {
                // Altitudes are spread evenly from MinAltitude to MaxAltitude, both included. The
                // double cast keeps fractions, so 20 to 75 over 3 rows gives 20, 47.5 and 75.
                var el = rows == 1 ? MinAltitude.Value : MinAltitude.Value + row * (MaxAltitude.Value - MinAltitude.Value) / (double)(rows - 1);
                // Unequal spacing scales the count by cos(el)/cos(MinAltitude), rounds it, and
                // keeps at least 1. The lowest row always keeps PointsPerRow. With 8 points and
                // rows at 20, 50 and 80 degrees, the rows get 8, 5 and 1 points: 8 × cos 50°/cos
                // 20° ≈ 5.47 rounds to 5, and 8 × cos 80°/cos 20° ≈ 1.48 rounds to 1.
                var count = EqualAzSpacing.Value
                    ? PointsPerRow.Value
                    : (int)Math.Max(1, Math.Round(PointsPerRow.Value * Math.Cos(el * Math.PI / 180) / Math.Cos(MinAltitude.Value * Math.PI / 180)));
                // A single point per row sits at MinAzimuth. A count of 0, possible only with
                // equal spacing and PointsPerRow 0, gives a step that the empty loop never uses.
                var step = azRange / (fullCircle || count == 1 ? count : count - 1);
                for (var i = 0; i < count; i++)
                {
                    // With 0 to 360 and 8 points, the azimuths are 0, 45, and so on up to 315.
                    pointManager.AddNewPoint(new Point(MinAzimuth.Value + i * step, el));
                }
            }
        }
    }

    /// <summary>
    ///     The profile chooser of the main window; choosing one makes it the active profile.
    /// </summary>
    public sealed class ProfileComboBoxViewModel
    {
        public ProfileComboBoxViewModel(IEventRegistry eventRegistry, IProfileManager profileManager)
        {
            // The manager's own collection is exposed, so profiles it adds or removes appear in
            // the list without copying.
            Profiles = profileManager.Profiles;
            SelectedProfile = new NotifyingProperty<IProfile> { Value = profileManager.ActiveProfile };
            SelectedProfile.PropertyChanged += (s, e) =>
            {
                // A null selection never changes the active profile. The inequality check stops an
                // echo, because the consumer below sets this same property when the manager
                // reports a new active profile.
                if (SelectedProfile.Value != null && SelectedProfile.Value != profileManager.ActiveProfile)
                {
                    profileManager.SetActiveProfile(SelectedProfile.Value);
                }
            };
            eventRegistry.RegisterEventConsumer<ProfileEvent>(e =>
            {
                // Only SET_ACTIVE_PROFILE messages move the selection, and only when it differs.
                // So the handler above does not call SetActiveProfile again for the profile that
                // was just set.
                if (ProfileEvents.SET_ACTIVE_PROFILE.Equals(e.Message) && SelectedProfile.Value != e.ActiveProfile)
                {
                    SelectedProfile.Value = e.ActiveProfile;
                }
            });
        }

        public ObservableCollection<IProfile> Profiles { get; }

        public NotifyingProperty<IProfile> SelectedProfile { get; }
    }

    /// <summary>
    ///     The last thing the program logged.
    /// </summary>
    public sealed class StatusBarViewModel
    {
        public StatusBarViewModel(IEventRegistry eventRegistry)
        {
            // Each LogEvent replaces the text; nothing of earlier messages is kept.
            eventRegistry.RegisterEventConsumer<LogEvent>(e => Status.Value = e.Message);
        }

        public NotifyingProperty<string> Status { get; } = new();
    }
}
