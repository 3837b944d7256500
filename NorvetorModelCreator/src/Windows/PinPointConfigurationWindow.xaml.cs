namespace Norvetor.ModelCreator.Windows
{
    using System.Windows;
    using Norvetor.ModelCreator.Core.Utilities;

    /// <summary>
    /// Interaction logic for PinPointConfigurationWindow.xaml
    /// </summary>
    public partial class PinPointConfigurationWindow : Window, ICloseable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PinPointConfigurationWindow"/> class.
        /// </summary>
        public PinPointConfigurationWindow()
        {
            AeroSnapHelper.Attach(this);
            this.InitializeComponent();
        }

        /// <summary>
        /// Safely closes the window.
        /// </summary>
        void ICloseable.Close()
        {
            this.Close();
        }
    }
}
