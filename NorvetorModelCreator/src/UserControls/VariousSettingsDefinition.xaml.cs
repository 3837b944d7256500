/*
 * Code-behind for a various settings definition control; its constructor only loads the
 * XAML-defined content.
 */
using System.Windows.Controls;

namespace Norvetor.ModelCreator.UserControls
{
    /// <summary>
    ///     Interaction logic for VariousSettingsDefinition.xaml
    /// </summary>
    public partial class VariousSettingsDefinition: UserControl
    {
        public VariousSettingsDefinition()
        {
            InitializeComponent();
        }
    }
}
