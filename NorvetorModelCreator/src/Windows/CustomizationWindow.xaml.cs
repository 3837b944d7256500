/*
 * A settings window for log colors, log font size, base and refinement point colors, and two
 * update-source addresses. It binds to itself and offers fixed font sizes. Reset writes defaults
 * to both AppSettings and the on-screen pickers and text boxes, then raises an
 * AppCustomizationEvent. Only the close button persists settings, saving before raising the same
 * event and closing.
 */
namespace Norvetor.ModelCreator.Windows
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Markup;
    using System.Windows.Media;
    using Norvetor.ModelCreator.Core.DependencyInjection;
    using Norvetor.ModelCreator.Core.Eventing;
    using Norvetor.ModelCreator.Settings;
    using Color = System.Drawing.Color;

    /// <summary>
    /// Interaction logic for CustomizationWindow.xaml
    /// </summary>
    public partial class CustomizationWindow : Window
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomizationWindow" /> class.
        /// </summary>
        public CustomizationWindow()
        {
            this.InitializeComponent();
            // The font sizes on offer; the value 14 used by ResetLogSettings is among them.
            this.FontSizeComboBox.ItemsSource = new List<double>
            {
                10, 12, 14, 16, 18, 20
            };

            // Bindings in the XAML resolve against this window's own members.
            this.DataContext = this;
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }

        #endregion

        #region Methods

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            // Saves first, then raises the event, then closes.
            AppSettings.SaveSettings();
            this.SendChangeEvent();

            this.Close();
        }

        /// <summary>
        /// Reset changes the in-memory settings and controls and raises the event, but does not
        /// save; they are persisted only when the close button is used.
        /// </summary>
        private void ButtonReset_Click(object sender, RoutedEventArgs e)
        {
            this.ResetLogSettings();
            this.ResetChartSettings();

            this.ResetUpdateLocations();

            this.SendChangeEvent();
        }

        /// <summary>
        /// Casts the argument to string and parses it with the WPF ColorConverter, casting the
        /// boxed result to a media Color. A non-string argument throws on the cast, and an
        /// unparsable string throws in the converter.
        /// </summary>
        private static System.Windows.Media.Color GetMediaColorFromString(object color)
        {
            return (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString((string)color);
        }
        
        /// <summary>
        /// Each setting is assigned before its picker, so the picker is parsed from the value just
        /// stored and shows exactly that value.
        /// </summary>
        private void ResetBasePoints()
        {
            AppSettings.BasePointColor = ApplicationDefaults.DefaultBasePointColor;
            this.BasePointColor.SelectedColor = GetMediaColorFromString(AppSettings.BasePointColor);
            AppSettings.BasePointNextColor = ApplicationDefaults.DefaultNextPointColor;
            this.BasePointNextColor.SelectedColor = GetMediaColorFromString(AppSettings.BasePointNextColor);
            AppSettings.BasePointSolveFailedColor = ApplicationDefaults.DefaultSolveFailedColor;
            this.BasePointFailedColor.SelectedColor = GetMediaColorFromString(AppSettings.BasePointSolveFailedColor);
            AppSettings.BasePointSolveSuccessfulColor = ApplicationDefaults.DefaultSolveSuccessfulColor;
            this.BasePointSuccessfulColor.SelectedColor = GetMediaColorFromString(AppSettings.BasePointSolveSuccessfulColor);
        }

        /// <summary>
        /// Chart settings cover both point groups, base points first.
        /// </summary>
        private void ResetChartSettings()
        {
            this.ResetBasePoints();
            this.ResetRefinementPoints();
        }

        private void ResetLogSettings()
        {
            // Each log color is held in two forms, a media color for the picker and a
            // System.Drawing color for AppSettings, so each has its own paired default.
            this.LogInfoColor.SelectedColor = ApplicationDefaults.DefaultLogInfoMediaColor;
            AppSettings.LogInfoColor = ApplicationDefaults.DefaultLogInfoSystemColor;
            this.LogWarningColor.SelectedColor = ApplicationDefaults.DefaultLogWarningMediaColor;
            AppSettings.LogWarningColor = ApplicationDefaults.DefaultLogWarningSystemColor;
            this.LogErrorColor.SelectedColor = ApplicationDefaults.DefaultLogErrorMediaColor;
            AppSettings.LogErrorColor = ApplicationDefaults.DefaultLogErrorSystemColor;

            // Sets only the stored font size; no control is assigned here.
            AppSettings.LogFontSize = 14;
        }

        private void ResetRefinementPoints()
        {
            AppSettings.RefinementPointColor = ApplicationDefaults.DefaultRefinementPointColor;
            this.RefinementPointColor.SelectedColor = GetMediaColorFromString(AppSettings.RefinementPointColor);
            // Uses the same default as the base point next color, so both groups reset to one
            // shared color.
            AppSettings.RefinementPointNextColor = ApplicationDefaults.DefaultNextPointColor;
            this.RefinementPointNextColor.SelectedColor = GetMediaColorFromString(AppSettings.RefinementPointNextColor);
            AppSettings.RefinementPointSolveFailedColor = ApplicationDefaults.DefaultSolveFailedColor;
            this.RefinementPointFailedColor.SelectedColor = GetMediaColorFromString(AppSettings.RefinementPointSolveFailedColor);
            AppSettings.RefinementPointSolveSuccessfulColor = ApplicationDefaults.DefaultSolveSuccessfulColor;
            this.RefinementPointSuccessfulColor.SelectedColor = GetMediaColorFromString(AppSettings.RefinementPointSolveSuccessfulColor);
        }

        private void ResetUpdateLocations()
        {
            // The chained assignment gives the setting and its text box the same string.
            this.TaiUTCSource.Text = AppSettings.TAIUTCSource = "http://maia.usno.navy.mil/ser7/tai-utc.dat";
            this.FinalsSource.Text = AppSettings.FinalsSource = @"http://maia.usno.navy.mil/ser7/finals.all";
        }

        private void SendChangeEvent()
        {
            // Resolves the registry from the container on every call; reset and close send the
            // same message text.
            IoC.Get<IEventRegistry>().CreateEvent(new AppCustomizationEvent("Customization window closed."));
        }

        #endregion
    }
}
