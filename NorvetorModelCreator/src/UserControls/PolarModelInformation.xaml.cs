/*
 * Code-behind that takes its PolarPlotViewModel from the IoC container and calls its Cleanup when
 * the hosting window starts closing. The Closing hook is attached in the Loaded handler because
 * the control may not be inside a window before it loads.
 */
using Norvetor.ModelCreator.Core.DependencyInjection;
using Norvetor.ModelCreator.ViewModels.MountModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Norvetor.ModelCreator.UserControls
{
    /// <summary>
    /// Interaction logic for PolarModelInformation.xaml
    /// </summary>
    public partial class PolarModelInformation : UserControl
    {
        public PolarModelInformation()
        {
            InitializeComponent();
            DataContext = IoC.Get<PolarPlotViewModel>();

            Loaded += Window_Loaded;
        }

        private void Window_Closing(object sender, CancelEventArgs e) => 
            (DataContext as PolarPlotViewModel).Cleanup();

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // GetWindow returns null without a window ancestor; the pattern match then skips
            // subscribing.
            if (Window.GetWindow(this) is Window window)
                window.Closing += Window_Closing;
        }
    }
}
