/*
 * Code-behind for a WPF settings control with two click handlers: one resolves an all-sky solver
 * from the IoC container and starts its index wizard, the other opens a modal configuration
 * window.
 */
namespace Norvetor.ModelCreator.UserControls
{
    using Norvetor.ModelCreator.Core.DependencyInjection;
    using Norvetor.ModelCreator.Core.PlateSolver;
    using Norvetor.ModelCreator.Windows;
    using System.Windows;

    /// <summary>
    /// Interaction logic for PlateSolverSettingsDefinition.xaml
    /// </summary>
    public partial class PlateSolverSettingsDefinition : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Class contructor
        /// </summary>
        public PlateSolverSettingsDefinition()
        {
            InitializeComponent();
        }

        private void AllSkyIndexWizard_Click(object sender, RoutedEventArgs e)
        {
            // Resolved on every click rather than kept in a field.
            var allSkySolver = IoC.Get<AllSkySolver>();
            allSkySolver.IndexWizard();
        }

        private void PinPointCatalogSetup_Click(object sender, RoutedEventArgs e)
        {
            var window = new PinPointConfigurationWindow();

            // Giving the window this control's DataContext binds it to the same object, so both
            // views share one set of settings.
            window.DataContext = this.DataContext;
            // ShowDialog blocks until the window closes.
            window.ShowDialog();
        }
    }
}
