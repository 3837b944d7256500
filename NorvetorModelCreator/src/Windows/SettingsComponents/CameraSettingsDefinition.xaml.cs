/*
 * Code-behind for the camera settings panel; it only loads its XAML-defined layout when
 * constructed, adding no logic.
 */
using System.Windows.Controls;

namespace Norvetor.ModelCreator.Windows.SettingsComponents
{
    /// <summary>
    /// Interaction logic for CameraSettingsDefinition.xaml
    /// </summary>
    public partial class CameraSettingsDefinition : UserControl
    {
        public CameraSettingsDefinition()
        {
            InitializeComponent();
        }
    }
}
