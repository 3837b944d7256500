/*
 * Code-behind for the observing conditions user control; it only loads its XAML-defined layout
 * when constructed.
 */
using System.Windows.Controls;

namespace Norvetor.ModelCreator.UserControls
{
    /// <summary>
    /// Interaction logic for ObservingConditionsControl.xaml
    /// </summary>
    public partial class ObservingConditionsControl : UserControl
    {
        public ObservingConditionsControl()
        {
            InitializeComponent();
        }
    }
}
