/*
 * WPF user control code-behind whose constructor only loads the XAML-defined content.
 */
using System.Windows.Controls;

namespace Norvetor.ModelCreator.UserControls
{
    public partial class EquipmentConnectionControl : UserControl
    {
        public EquipmentConnectionControl()
        {
            InitializeComponent();
        }
    }
}
