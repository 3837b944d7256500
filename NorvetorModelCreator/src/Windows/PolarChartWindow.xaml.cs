namespace Norvetor.ModelCreator.Windows
{
    using System.ComponentModel;
    using System.Windows;
    using Norvetor.ModelCreator.Core.DependencyInjection;
    using Norvetor.ModelCreator.Core.Utilities;
    using Norvetor.ModelCreator.ViewModels;

    /// <summary>
    /// Interaction logic for PolarChartWindow.xaml
    /// </summary>
    public partial class PolarChartWindow : Window
    {
        private PolarChartViewModel viewModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="PolarChartWindow"/> class.
        /// </summary>
        public PolarChartWindow()
        {
            AeroSnapHelper.Attach(this);
            this.InitializeComponent();

            // resolve view model
            this.viewModel = IoC.Get<PolarChartViewModel>();
            this.DataContext = this.viewModel;
        }

        /// <summary>
        /// Cleans up the view model on closing of the window.
        /// </summary>
        /// <param name="sender"><inheritdoc/></param>
        /// <param name="e"><inheritdoc/></param>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            this.viewModel.Cleanup();
        }
    }
}
