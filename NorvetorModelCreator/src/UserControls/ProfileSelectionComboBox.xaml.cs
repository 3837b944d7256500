/*
 * Code-behind for a profile selection combo box; its constructor only loads the XAML-defined
 * content.
 */
using System.Windows.Controls;

namespace Norvetor.ModelCreator.UserControls
{
    /// <summary>
    ///     Interaction logic for ProfileSelectionComboBox.xaml
    /// </summary>
    public partial class ProfileSelectionComboBox: UserControl
    {
        public ProfileSelectionComboBox()
        {
            InitializeComponent();
        }
    }
}
