namespace Norvetor.ModelCreator.UserControls
{
    /// <summary>
    /// Interaction logic for MountSettingsDefinition.xaml
    /// </summary>
    public partial class MountSettingsDefinition : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Class contructor
        /// </summary>
        public MountSettingsDefinition()
        {
            this.InitializeComponent();
        }
    }
}
