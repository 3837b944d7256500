/*
 * Window whose only logic binds it to the application-update view model resolved from the
 * container.
 */
using Norvetor.ModelCreator.Core.DependencyInjection;
using Norvetor.ModelCreator.Core.Utilities;
using Norvetor.ModelCreator.Core.ViewModels;
using System.Windows;

namespace Norvetor.ModelCreator.Windows
{
    public partial class UpdateAvailableWindow : Window, ICloseable
    {
        public UpdateAvailableWindow()
        {
            InitializeComponent();
            DataContext = IoC.Get<ApplicationUpdateViewModel>();
        }

        /// <summary>
        /// Explicit ICloseable implementation that forwards to the window's own Close.
        /// </summary>
        void ICloseable.Close() => Close();
    }
}
