/*
 * Code-behind for a WPF user control that only loads its XAML layout.
 */
namespace Norvetor.ModelCreator.UserControls
{
    public partial class ObsCondSettingsDefinition : System.Windows.Controls.UserControl
    {
        public ObsCondSettingsDefinition()
        {
            InitializeComponent();
        }
    }
}
