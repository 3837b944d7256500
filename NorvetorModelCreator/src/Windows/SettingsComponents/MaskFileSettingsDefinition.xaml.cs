/*
 * Code-behind for the mask file settings panel; it only loads its XAML-defined layout when
 * constructed, adding no logic.
 */
using System.Windows.Controls;

namespace Norvetor.ModelCreator.Windows.SettingsComponents
{
    /// <summary>
    /// Interaction logic for MaskFileSettingsDefinition.xaml
    /// </summary>
    public partial class MaskFileSettingsDefinition : UserControl
    {
        public MaskFileSettingsDefinition()
        {
            InitializeComponent();
        }
    }
}
