/*
 * Builds a window around a MountModelViewModel taken from the IoC container, subscribing it for
 * events before binding it and calling Cleanup on it when the window closes.
 */
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.ComponentModel;
using OxyPlot.Wpf;
using Norvetor.ModelCreator.Core.DependencyInjection;
using Norvetor.ModelCreator.Core.ViewModels;
using Norvetor.ModelCreator.Core.Utilities;

namespace Norvetor.ModelCreator.Windows
{
    /// <summary>
    /// Interaction logic for MountModelWindow.xaml
    /// </summary>
    public partial class MountModelWindow : Window, ICloseable
    {
        public MountModelWindow()
        {
            InitializeComponent();
            var viewModel = IoC.Get<MountModelViewModel>();
            viewModel.SubscribeForEvents();
            DataContext = viewModel;
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ((MountModelViewModel)DataContext).Cleanup();
        }

        void ICloseable.Close()
        {
            // Forwards to Window.Close, which raises the Closing event just as a user close does.
            Close();
        }
    }
}
