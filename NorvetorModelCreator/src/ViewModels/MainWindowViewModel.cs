using System;
using System.Windows.Input;
using Norvetor.ModelCreator.Core.Eventing;
using Norvetor.ModelCreator.Core.ModelRun;
using Norvetor.ModelCreator.Core.MountControl;
using Norvetor.ModelCreator.Core.Utilities;
using Norvetor.ModelCreator.Core.ViewModels;
using Norvetor.ModelCreator.Core.DependencyInjection;

namespace Norvetor.ModelCreator.ViewModels
{
    /// <summary>
    /// The MainWindow view model
    /// </summary>
    internal sealed class MainWindowViewModel
    {
        /// <summary>
        /// Event related services
        /// </summary>
        private readonly IEventRegistry eventRegistry;

        /// <summary>
        /// The model run service
        /// </summary>
        private readonly IModelRunner modelRunner;

        /// <summary>
        /// The mount controlling service
        /// </summary>
        private readonly IMount mount;

        /// <summary>
        /// Handles the Abort model run command
        /// </summary>
        public ICommand AbortModelRunCommand { get; private set; }
        /// <summary>
        /// If the 10Micron mount is connected
        /// </summary>
        public NotifyingProperty<bool> Is10MicronMountConnected { get; private set; }
        /// <summary>
        /// If modelling is running
        /// </summary>
        public NotifyingProperty<bool> IsModellingRunning { get; private set; }
        /// <summary>
        /// The run button caption
        /// </summary>
        public NotifyingProperty<string> RunButtonCaption { get; private set; }
        /// <summary>
        /// Handles the start model run command
        /// </summary>
        public ICommand StartModelRunCommand { get; private set; }

        // View Models

        /// <summary>
        /// The Devices Control View Model
        /// </summary>
        public DevicesControlViewModel DevicesControlViewModel { get; }
        /// <summary>
        /// The Equipment Control View Model
        /// </summary>
        public EquipmentConnectionControlViewModel EquipmentControlViewModel { get; }
        /// <summary>
        /// The Model Run Options View Model
        /// </summary>
        public ModelRunOptionsViewModel ModelRunOptionsViewModel { get; }
        /// <summary>
        /// The Mount Information Control View Model
        /// </summary>
        public MountInformationViewModel MountInformationViewModel { get; }
        /// <summary>
        /// The Observing Conditions Control View Model
        /// </summary>
        public ObservingConditionsControlViewModel ObservingConditionsControlViewModel  { get; }
        /// <summary>
        /// The Point Generator Control View Model
        /// </summary>
        public PointGeneratorViewModel PointGeneratorViewModel { get; }
        /// <summary>
        /// The Profile Combobox View Model
        /// </summary>
        public ProfileComboBoxViewModel ProfileComboBoxViewModel { get; }
        /// <summary>
        /// The Status Bar View Model
        /// </summary>
        public StatusBarViewModel StatusBarViewModel { get; }

        public MainWindowViewModel(IEventRegistry eventRegistry, IMount mount, IModelRunner modelRunner)
        {
            // Globals
            Is10MicronMountConnected = new NotifyingProperty<bool>() {Value = false};
            IsModellingRunning = new NotifyingProperty<bool>() {Value = false};
            RunButtonCaption = new NotifyingProperty<string>() {Value = "Start"};

            // Local
            this.eventRegistry = eventRegistry;
            this.mount = mount;
            this.modelRunner = modelRunner;

            AbortModelRunCommand = new RelayCommand(() => { modelRunner.AbortModelRun(); });
            StartModelRunCommand = new RelayCommand(() => { StartModelRun(); });

            // Register View Models
            DevicesControlViewModel = IoC.Get<DevicesControlViewModel>();
            EquipmentControlViewModel = IoC.Get<EquipmentConnectionControlViewModel>();
            ModelRunOptionsViewModel = IoC.Get<ModelRunOptionsViewModel>();
            MountInformationViewModel = IoC.Get<MountInformationViewModel>();
            ObservingConditionsControlViewModel = IoC.Get<ObservingConditionsControlViewModel>();
            PointGeneratorViewModel = IoC.Get<PointGeneratorViewModel>();
            ProfileComboBoxViewModel = IoC.Get<ProfileComboBoxViewModel>();
            StatusBarViewModel = IoC.Get<StatusBarViewModel>();

            SubscribeToEvents();

            PointGeneratorViewModel.Init();
        }

        /// <summary>
        /// Starts, pauses or continues a model run depending on its status
        /// </summary>
        private void StartModelRun()
        {
            switch (modelRunner.GetModelRunStatus())
            {
                case ModelRunStatus.Stopped:
                    modelRunner.StartModelRun();
                    break;
                case ModelRunStatus.Running:
                    modelRunner.PauseModelRun();
                    break;
                case ModelRunStatus.Paused:
                    modelRunner.ContinueModelRun();
                    break;
            }
        }

        /// <summary>
        /// Handles the CommandLine Event
        /// </summary>
        /// <param name="e"></param>
        private void CommandLineHandler(CommandLineOptionsEvent e)
        {
            if (!"StartModelRun".Equals(e.Message, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            StartModelRun();
        }

        /// <summary>
        /// Handles Equipment Connect/Disconnect events
        /// </summary>
        /// <param name="e"></param>
        private void EquipmentConnectDisconnectHandler(EquipmentConnectedDisconnectedEvent e)
        {
            if (EventMessages.MountConnected.Equals(e.Message, StringComparison.OrdinalIgnoreCase))
            {
                Is10MicronMountConnected.Value = mount.Is10MicronMountConnected();
                return;
            }

            if (EventMessages.MountDisconnected.Equals(e.Message, StringComparison.OrdinalIgnoreCase))
            {
                Is10MicronMountConnected.Value = false;
            }
        }

        /// <summary>
        /// Handles the model run events
        /// </summary>
        /// <param name="e"></param>
        private void ModelRunEventHandler(ModelRunEvent e)
        {
            if ("running".Equals(e.Message, StringComparison.OrdinalIgnoreCase))
            {
                IsModellingRunning.Value = true;
                RunButtonCaption.Value = "Pause";
                return;
            }

            if ("completed".Equals(e.Message, StringComparison.OrdinalIgnoreCase))
            {
                IsModellingRunning.Value = false;
                RunButtonCaption.Value = "Start";
                return;
            }

            if ("failed".Equals(e.Message, StringComparison.OrdinalIgnoreCase))
            {
                modelRunner.AbortModelRun();
                return;
            }

            if ("paused".Equals(e.Message, StringComparison.OrdinalIgnoreCase))
            {
                RunButtonCaption.Value = "Continue";
                return;
            }

            if ("continued".Equals(e.Message, StringComparison.OrdinalIgnoreCase))
            {
                RunButtonCaption.Value = "Pause";
            }
        }

        /// <summary>
        /// Subscribes to the events this VM is concerned with
        /// </summary>
        private void SubscribeToEvents()
        {
            eventRegistry.RegisterEventConsumer<ModelRunEvent>(ModelRunEventHandler);
            eventRegistry.RegisterEventConsumer<EquipmentConnectedDisconnectedEvent>(
                EquipmentConnectDisconnectHandler);
            eventRegistry.RegisterEventConsumer<CommandLineOptionsEvent>(CommandLineHandler);
        }
    }
}
