/*
 * Registers the Core's services with Ninject. Most are single instances, so every part that asks
 * gets the same event registry, logger, point managers, mount and view models. The setup verifier
 * and the updater are built fresh for each request.
 */
using Ninject;
using Ninject.Modules;
using Norvetor.ModelCreator.Core.AutoUpdater;
using Norvetor.ModelCreator.Core.Equipment;
using Norvetor.ModelCreator.Core.EquipmentProfiles;
using Norvetor.ModelCreator.Core.Eventing;
using Norvetor.ModelCreator.Core.Logging;
using Norvetor.ModelCreator.Core.ModelRun;
using Norvetor.ModelCreator.Core.MountControl;
using Norvetor.ModelCreator.Core.Points;
using Norvetor.ModelCreator.Core.SupportedSoftware;
using Norvetor.ModelCreator.Core.Utilities;
using Norvetor.ModelCreator.Core.ViewModels;

namespace Norvetor.ModelCreator.Core.DependencyInjection
{
    /// <summary>
    ///     Binds the Core's services; those that several parts share are single instances.
    /// </summary>
    public sealed class ModelCreatorCoreModule : NinjectModule
    {
        public override void Load()
        {
            Bind<IEventRegistry>().To<EventRegistry>().InSingletonScope();
            Bind<ILogger>().To<Logger>().InSingletonScope();
            Bind<IApplicationConfiguration>().To<ApplicationConfiguration>().InSingletonScope();
            Bind<IProfileManager>().To<ProfileManager>().InSingletonScope();
            Bind<IModelPointManager>().To<ModelPointManager>().InSingletonScope();
            Bind<IMaskPointManager>().To<MaskPointManager>().InSingletonScope();
            Bind<IMount>().To<Mount>().InSingletonScope();
            Bind<EquipmentController>().ToSelf().InSingletonScope();
            Bind<IModelRunner>().To<ModelRunner>().InSingletonScope();
            Bind<IModelRunSetupVerifier>().To<ModelRunSetupVerifier>();
            Bind<SoftwareRegistry>().ToSelf().InSingletonScope();
            // Resolves through the SoftwareRegistry binding, so the interface and the concrete
            // type share one instance.
            Bind<ISoftwareRegistry>().ToMethod(context => context.Kernel.Get<SoftwareRegistry>());
            // A new updater is built for each request, but the view model it fills is the shared
            // one bound below.
            Bind<IAppUpdater>().To<AppUpdater>();
            Bind<ApplicationUpdateViewModel>().ToSelf().InSingletonScope();
            Bind<LogViewModel>().ToSelf().InSingletonScope();
            Bind<EquipmentProfileConfigurationViewModel>().ToSelf().InSingletonScope();
            Bind<MountModelOnlineViewModel>().ToSelf().InSingletonScope();
        }
    }
}
