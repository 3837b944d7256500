/*
 * The main application window sets its title from the assembly version and takes its view model
 * and event registry from the IoC container. It subscribes handlers for profile, log and updater
 * events. One log window and one update window are created per main window and are shown or hidden
 * by button clicks and by event messages, matched on their exact text with case ignored. Closing
 * saves settings, logs and flushes the log file, then shuts the application down.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using Norvetor.ModelCreator.Core.DependencyInjection;
using Norvetor.ModelCreator.Core.Eventing;
using Norvetor.ModelCreator.Core.Logging;
using Norvetor.ModelCreator.Core.ViewModels;
using Norvetor.ModelCreator.Settings;
using Norvetor.ModelCreator.Utilities;
using Norvetor.ModelCreator.ViewModels;

namespace Norvetor.ModelCreator.Windows
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        private readonly IEventRegistry _eventRegistry;
        private readonly LogWindow _logWindow;
        private readonly UpdateAvailableWindow _updateWindow;

        internal MainWindow()
        {
            InitializeComponent();

            var thisAssembly = Assembly.GetExecutingAssembly().GetName();
            Title = thisAssembly.Name + " V" + thisAssembly.Version.ToString().Substring(0, 7);

            DataContext = IoC.Get<MainWindowViewModel>();
            _eventRegistry = IoC.Get<IEventRegistry>();

            SubscribeToEvents();

            // Passes the stored top and left position from the settings to the window's own
            // placement helper.
            this.CenterIfNeeded(AppSettings.MainWindowTop, AppSettings.MainWindowLeft);

            _logWindow = new LogWindow(IoC.Get<LogViewModel>());
            _updateWindow = new UpdateAvailableWindow();
        }

        private void HideLogWindow()
        {
            _logWindow.Hide();
            LogButton.Content = "Log";
        }

        /// <summary>
        /// Toggles on the window's actual visibility, and each branch also sets the button label so
        /// it matches the new state.
        /// </summary>
        private void LogButton_Click(object sender, RoutedEventArgs e)
        {
            if (!_logWindow.IsVisible)
            {
                ShowLogWindow();
                return;
            }

            HideLogWindow();
        }

        private void ShowLogWindow()
        {
            _logWindow.Show();
            LogButton.Content = "Hide Log";
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            AppSettings.SaveSettings();
            var logger = IoC.Get<ILogger>();
            logger.LogInfo("Closing ModelCreator.", LogCategory.Serilog);
            logger.FlushLogFile();
            Application.Current.Shutdown();
        }

        private void LogEventHandler(LogEvent e)
        {
            // Because && binds tighter than ||, the slewed-off message opens the log only when
            // ShowLogOnError is set, while the device-setup message always opens it.
            if ("Pointing mount slewed off program - resetting state machine to idle state.".Equals(e.Message,
                    StringComparison.OrdinalIgnoreCase) && AppSettings.ShowLogOnError
                || "Opening Device Setup Dialog.".Equals(e.Message, StringComparison.OrdinalIgnoreCase))
            {
                try
                {
                    // Runs ShowLogWindow synchronously on the application's dispatcher thread,
                    // where window and button changes are made.
                    Application.Current.Dispatcher.Invoke(new Action(ShowLogWindow));
                }
                catch (TaskCanceledException)
                {
                    // ignore: can happen on exit of the app
                }

                return;
            }

            // Hides the log window and resets the button label to "Log".
            if ("Closing log window.".Equals(e.Message, StringComparison.OrdinalIgnoreCase))
            {
                HideLogWindow();
            }
        }

        private void ProfileEventHandler(ProfileEvent e)
        {
            if (e.Message.Equals(ProfileEvents.SET_ACTIVE_PROFILE, StringComparison.OrdinalIgnoreCase))
            {
                // Records the selected profile name in the settings, which are saved when the
                // window closes.
                AppSettings.LastProfileSelection = e.ActiveProfile.ProfileName;
            }
        }

        private void SubscribeToEvents()
        {
            _eventRegistry.RegisterEventConsumer<ProfileEvent>(ProfileEventHandler);
            _eventRegistry.RegisterEventConsumer<LogEvent>(LogEventHandler);
            _eventRegistry.RegisterEventConsumer<UpdaterEvent>(UpdateEventHandler);
        }

        private void UpdateEventHandler(UpdaterEvent e)
        {
            if ("Updater created.".Equals(e.Message, StringComparison.OrdinalIgnoreCase))
            {
                // BeginInvoke queues the dialog on the dispatcher, so this handler returns at once
                // instead of waiting for the modal ShowDialog to end.
                Dispatcher.BeginInvoke(new Action(() =>
                    {
                        _updateWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                        _updateWindow.ShowDialog();
                    }
                ));
            }
            else if ("No update found.".Equals(e.Message, StringComparison.OrdinalIgnoreCase))
            {
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    // Closes the same update window instance that was opened as a dialog on
                    // "Updater created.".
                    _updateWindow.Close();
                }));
            }
        }

        private void ProfileButton_Click(object sender, RoutedEventArgs e)
        {
            // Calls the handler directly, so the log window is shown before the modal profile
            // dialog blocks this method.
            LogEventHandler(new LogEvent("Opening Device Setup Dialog."));
            IoC.Get<ProfileWindow>().ShowDialog();
        }

        private void ModelButton_Click(object sender, RoutedEventArgs e)
        {
            var modelDialog = new MountModelWindow();
            // Publishes through the registry, so the message reaches LogEventHandler through its
            // subscription and also reaches any other consumers of LogEvent.
            _eventRegistry.CreateEvent(new LogEvent("Opening Device Setup Dialog."));
            modelDialog.ShowDialog();
        }
    }
}
