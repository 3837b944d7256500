/*
 * Code-behind for the dome settings panel, whose setup button opens a modal dome geometry window.
 */
using System.Windows;
using System.Windows.Controls;

namespace Norvetor.ModelCreator.Windows.SettingsComponents
{
    /// <summary>
    /// Interaction logic for DomeSettingsDefinition.xaml
    /// </summary>
    public partial class DomeSettingsDefinition : UserControl
    {
        public DomeSettingsDefinition()
        {
            InitializeComponent();
        }

        private void DomeSetupButton_Click(object sender, RoutedEventArgs e)
        {
            // Each click builds a new window with a new view model, so no state carries over
            // between openings.
            DomeGeometrySetupWindow w = new()
            {
                DataContext = new Core.ViewModels.DomeGeometrySetupViewModel()
            };

            // ShowDialog blocks until the window closes, and its result is discarded.
            _ = w.ShowDialog();
        }
    }
}
