namespace Norvetor.ModelCreator.Windows
{
    using System.Windows;
    using Norvetor.ModelCreator.Core.Utilities;

    /// <summary>
    /// Interaction logic for DomeGeometrySetupWindow.xaml
    /// </summary>
    public partial class DomeGeometrySetupWindow : Window, ICloseable
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DomeGeometrySetupWindow" /> class.
        /// </summary>
        public DomeGeometrySetupWindow()
        {
            this.InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Closes the window once Save is clicked: a cancel button that has a command does not close it.
        /// </summary>
        private void Save_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        #endregion

        #region Explicit Interface Methods

        void ICloseable.Close()
        {
            this.Close();
        }

        #endregion
    }
}
