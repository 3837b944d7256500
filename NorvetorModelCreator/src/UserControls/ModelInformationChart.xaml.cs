/*
 * A WPF user control bound to a ModelPlotViewModel taken from the IoC container; once loaded, it
 * hooks its host window's Closing event so the view model's Cleanup runs when that window closes.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Norvetor.ModelCreator.Core.DependencyInjection;
using Norvetor.ModelCreator.ViewModels.MountModel;

namespace Norvetor.ModelCreator.UserControls
{
    /// <summary>
    /// Interaction logic for ModelInformationChart.xaml
    /// </summary>
    public partial class ModelInformationChart : UserControl
    {
        public ModelInformationChart()
        {
            InitializeComponent();
            DataContext = IoC.Get<ModelPlotViewModel>();

            Loaded += Window_Loaded;
        }

        void Window_Closing(object sender, CancelEventArgs e) => ((ModelPlotViewModel)DataContext).Cleanup();

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            var window = Window.GetWindow(this);
            // Without a hosting Window, GetWindow returns null and Cleanup is never triggered.
            if (window != null)
            {
                window.Closing += Window_Closing;
            }
        }
    }
}
