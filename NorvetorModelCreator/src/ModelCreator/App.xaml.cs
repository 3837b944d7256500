/*
 * Starts the WPF application. It hooks both unhandled-exception events, stops early if
 * prerequisites are missing, sets a process-wide culture, builds the IoC container, then
 * initializes logging, configuration, housekeeping, software discovery and profiles before showing
 * the main window. The order matters: IoC.Init must come before every IoC.Get, and profiles are
 * loaded before the last selection is restored. When command-line arguments are present, they are
 * processed on a background task and the update check is skipped.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Norvetor.ModelCreator.CommandLine;
using Norvetor.ModelCreator.Core.AutoUpdater;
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
using Norvetor.ModelCreator.Windows;

namespace ModelCreator
{
    public sealed partial class App : Application
    {
        /// <summary>
        /// Set by the first NotifyOfCrash call so that a later exception reaching either handler
        /// returns at once instead of prompting again.
        /// </summary>
        private bool crashed;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // Covers exceptions raised on threads other than the UI dispatcher, which the handler
            // below does not see.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            DispatcherUnhandledException += Application_DispatcherUnhandledException;

            // The checker is built with new rather than IoC.Get because the container does not
            // exist yet.
            if (ArePrerequisitesMissing())
            {
                Current.Shutdown();
                return;
            }

            // Runs before any service is created. DefaultThreadCurrentCulture also applies to
            // threads started later, such as the command-line task.
            SetApplicationwideCulture();
            InitDependencyInjection();

            InitApplication();
            AppSettings.UpdateServerAddresses();

            // Create the startup window
            MainWindow = new MainWindow();

            MainWindow.Show();

            var profileManager = IoC.Get<IProfileManager>();
            profileManager.RestoreLastProfileSelection(AppSettings.LastProfileSelection);

            // Lets tooltips appear on disabled controls. OverrideMetadata may only be applied once
            // per type, which is why it sits in OnStartup.
            ToolTipService.ShowOnDisabledProperty.OverrideMetadata(typeof(Control), new FrameworkPropertyMetadata(true));

            // Command-line mode runs off the UI thread so the window stays responsive. The return
            // skips the update check below.
            if (e != null && e.Args.Length != 0)
            {
                Task.Run(() =>
                 {
                     var commandLineProcessor = new CommandLineProcessor(IoC.Get<IEventRegistry>(), profileManager, IoC.Get<ILogger>(), IoC.Get<IApplicationConfiguration>(), IoC.Get<IModelRunSetupVerifier>(), e.Args);
                     commandLineProcessor.ProcessCommandLine();
                 });
                return;
            }

            var updater = IoC.Get<IAppUpdater>();
            updater.CheckForUpdate();
        }

        private void Application_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            NotifyOfCrash(e.Exception);
        }

        private bool ArePrerequisitesMissing()
        {
            var prerequisiteChecker = new PrerequisiteChecker();
            prerequisiteChecker.CheckPrerequisites();
            return prerequisiteChecker.HadErrors;
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject is not guaranteed to be an Exception, so ex can be null here.
            var ex = e.ExceptionObject as Exception;
            NotifyOfCrash(ex);
        }

        private void InitApplication()
        {
            var logger = IoC.Get<ILogger>();
            logger.LogInfo($"{ResourceAssembly.GetName().Name} {ResourceAssembly.GetName().Version}", LogCategory.Application);

            var config = IoC.Get<IApplicationConfiguration>();
            config.Init();

            var houseKeeper = IoC.Get<HouseKeeper>();
            houseKeeper.DoHousekeeping();

            // Register all known / supported software
            var softwareRegistry = IoC.Get<SoftwareRegistry>();
            softwareRegistry.FindSoftware();

            var profileManager = IoC.Get<IProfileManager>();
            profileManager.LoadProfiles();
        }

        private void InitDependencyInjection()
        {
            IoC.Init(new ModelCreatorCoreModule(), new ModelCreatorUIModule());
        }

        private void NotifyOfCrash(Exception ex)
        {
            if (crashed)
            {
                return;
            }

            crashed = true;

            // Save settings
            AppSettings.SaveSettings();
            if (MessageBox.Show($"The application crashed unexpectedly.{Environment.NewLine}Sending a crash report helps to fix the problem.{Environment.NewLine}{Environment.NewLine}Would you like to send a crash report ?", "Fatal error", MessageBoxButton.YesNo, MessageBoxImage.Hand) == MessageBoxResult.Yes)
            {
                var logger = IoC.Get<ILogger>();

                // The exception is logged before the log text is read, so it appears in the mailed
                // report body.
                logger.LogException(ex, LogCategory.Application);

                // The log text is URI-escaped so that line breaks and reserved characters survive
                // inside the mailto query.
                Process.Start(new ProcessStartInfo("mailto:support@modelcreator.example?subject=Crash%20report&body=" + Uri.EscapeDataString(logger.GetLogEntriesAsString())) { UseShellExecute = true });
                Current.Shutdown();
            }
        }

        private void SetApplicationwideCulture()
        {
            var currentCulture = Thread.CurrentThread.CurrentCulture;

            // The current culture is copied and then only its number separators are changed. For
            // example, under a comma-decimal culture, 1234.5 formats as "1234.5" with no grouping,
            // instead of "1.234,5".
            var customCulture = new CultureInfo(currentCulture.Name);
            customCulture.NumberFormat.NumberDecimalSeparator = ".";
            customCulture.NumberFormat.NumberGroupSeparator = "";

            CultureInfo.DefaultThreadCurrentCulture = customCulture;
            CultureInfo.DefaultThreadCurrentUICulture = customCulture;

            Thread.CurrentThread.CurrentCulture = customCulture;
            Thread.CurrentThread.CurrentUICulture = customCulture;

            // WPF binding conversions use the element Language property, not the thread culture.
            // Overriding its default makes them follow the current culture's language tag.
            FrameworkElement.LanguageProperty.OverrideMetadata(
                typeof(FrameworkElement),
                new FrameworkPropertyMetadata(System.Windows.Markup.XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag)));
        }
    }
}
