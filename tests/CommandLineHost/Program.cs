// Test helper: does what App.OnStartup and MainWindow do for a command-line start, minus the windows.
using System.Threading;
using Norvetor.ModelCreator.CommandLine;
using Norvetor.ModelCreator.Core.DependencyInjection;
using Norvetor.ModelCreator.Core.EquipmentProfiles;
using Norvetor.ModelCreator.Core.Eventing;
using Norvetor.ModelCreator.Core.Logging;
using Norvetor.ModelCreator.Core.ModelRun;
using Norvetor.ModelCreator.Core.SupportedSoftware;
using Norvetor.ModelCreator.Core.Utilities;
using Norvetor.ModelCreator.DependencyInjection;
using Norvetor.ModelCreator.Settings;
using Norvetor.ModelCreator.Utilities;
using Norvetor.ModelCreator.ViewModels;

// Every later step resolves its services from the container set up here, so this call comes first;
// configuration, housekeeping, software discovery and profile loading then run in that order
// before any profile is chosen.
IoC.Init(new ModelCreatorCoreModule(), new ModelCreatorUIModule());
IoC.Get<ILogger>().LogInfo("Command-line host", LogCategory.Application);
IoC.Get<IApplicationConfiguration>().Init();
IoC.Get<HouseKeeper>().DoHousekeeping();
IoC.Get<SoftwareRegistry>().FindSoftware();
var profileManager = IoC.Get<IProfileManager>();
profileManager.LoadProfiles();
// The main window view model is resolved before the last profile selection is restored, and the
// instance is not kept.
IoC.Get<MainWindowViewModel>();
profileManager.RestoreLastProfileSelection(AppSettings.LastProfileSelection);
new CommandLineProcessor(IoC.Get<IEventRegistry>(), profileManager, IoC.Get<ILogger>(), IoC.Get<IApplicationConfiguration>(),
    IoC.Get<IModelRunSetupVerifier>(), args).ProcessCommandLine();
// Blocks the main thread for good, so the process keeps running after ProcessCommandLine returns.
Thread.Sleep(Timeout.Infinite);
