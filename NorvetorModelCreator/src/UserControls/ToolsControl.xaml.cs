/*
 * Code-behind for a tools panel whose two click handlers resolve services from the IoC container,
 * one launching a virtual keypad and one updating UTC and Earth-rotation data.
 */
namespace Norvetor.ModelCreator.UserControls
{
    using System.Windows;
    using System.Windows.Controls;
    using ModelCreator.Core.DependencyInjection;
    using ModelCreator.Core.SupportedSoftware;

    /// <summary>
    ///     Interaction logic for ToolsControl.xaml
    /// </summary>
    public partial class ToolsControl : UserControl
    {
        public ToolsControl()
        {
            InitializeComponent();
        }

        private void LaunchKeypad_Click(object sender, RoutedEventArgs e)
        {
            // Resolved on each click rather than stored, so the container decides which instance
            // is used.
            IoC.Get<VirtualKeypad>().Launch();
        }

        private void UTCDataUpdate_Click(object sender, RoutedEventArgs e)
        {
            IoC.Get<QCIUpdaterUtility>().UpdateUTCAndEarthRotation();
        }
    }
}
