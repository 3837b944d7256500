/*
 * Lets the user configure an equipment profile bound to an EquipmentProfileConfigurationViewModel,
 * and picks cameras when a CameraChooseEvent arrives. The event's message chooses the picker: the
 * ASCOM chooser, or a CameraChooseWindow for SGP or NINA. The result goes back to the matching
 * view model setter. Closing is cancelled while the view model reports unsaved changes, and the
 * event consumer is unregistered only once a close goes ahead.
 */
namespace Norvetor.ModelCreator.Windows
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Media.Animation;
    using ASCOM.Utilities;
    using Norvetor.ModelCreator.Core.DependencyInjection;
    using Norvetor.ModelCreator.Core.Eventing;
    using Norvetor.ModelCreator.Core.Logging;
    using Norvetor.ModelCreator.Core.Utilities;
    using Norvetor.ModelCreator.Core.ViewModels;

    /// <summary>
    /// Interaction logic for ProfileWindow.xaml.
    /// </summary>
    public partial class ProfileWindow : Window, ICloseable
    {
        private readonly IEventRegistry eventRegistry;
        private readonly EquipmentProfileConfigurationViewModel viewModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProfileWindow"/> class.
        /// </summary>
        public ProfileWindow()
        {
            AeroSnapHelper.Attach(this);
            this.InitializeComponent();

            this.viewModel = IoC.Get<EquipmentProfileConfigurationViewModel>();
            this.eventRegistry = IoC.Get<IEventRegistry>();
            this.DataContext = this.viewModel;

            // Stays registered for the window's lifetime and is removed in Window_Closing only
            // when the close is not cancelled.
            this.eventRegistry.RegisterEventConsumer<CameraChooseEvent>(this.ChooseCamera);
        }

        private void ChooseCamera(CameraChooseEvent e)
        {
            // Matching ignores case; a message matching none of the three names leaves the view
            // model unchanged.
            if ("Ascom".Equals(e.Message, StringComparison.OrdinalIgnoreCase))
            {
                using (var ascomCameraDiscovery = new Chooser())
                {
                    ascomCameraDiscovery.DeviceType = "Camera";
                    // The chooser is given the current selection, so that device can start out
                    // selected.
                    this.viewModel.SetAscomCameraModel(ascomCameraDiscovery.Choose(e?.ExistingSelection));
                }
            }
            else if ("SGP".Equals(e.Message, StringComparison.OrdinalIgnoreCase))
            {
                var cameraChooser = new CameraChooseWindow(e.ExistingSelection);
                // ShowDialog blocks until the picker closes, so the selection read next is final.
                cameraChooser.ShowDialog();
                this.viewModel.SetSGPCameraModel(cameraChooser.GetSelectedCameraModel());
            }
            else if ("NINA".Equals(e.Message, StringComparison.OrdinalIgnoreCase))
            {
                try
                {
                    // Any InvalidOperationException from this check or the picker is logged below,
                    // and then no NINA camera model is set.
                    IoC.Get<NINAProcessStarter>().CheckIsRunning();
                    var cameraChooser = new CameraChooseWindow(e.ExistingSelection);
                    cameraChooser.ShowDialog();
                    this.viewModel.SetNINACameraModel(cameraChooser.GetSelectedCameraModel());
                }
                catch (InvalidOperationException exception)
                {
                    IoC.Get<ILogger>().LogException(exception, LogCategory.Error);
                }
            }
        }

        private void HideWindow()
        {
            this.Hide();
        }

        private void ProfileUpdate_TargetUpdated(object sender, DataTransferEventArgs e)
        {
            // The animation plays only when the bound update text is not blank.
            if (!string.IsNullOrWhiteSpace(this.ProfileUpdate.Text))
            {
                (this.FindResource("ProfileChanged") as Storyboard)?.Begin();
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // A true result from the unsaved-changes check cancels the close and keeps the window
            // open.
            e.Cancel = this.viewModel.CheckForUnsavedChanges();
            if (!e.Cancel)
            {
                this.eventRegistry.UnregisterEventConsumer<CameraChooseEvent>(this.ChooseCamera);
            }
        }

        /// <summary>
        /// Safely closes the window.
        /// </summary>
        void ICloseable.Close()
        {
            this.Close();
        }
    }
}
