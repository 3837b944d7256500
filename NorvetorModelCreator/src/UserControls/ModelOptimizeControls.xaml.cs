/*
 * A WPF user control whose constructor just loads its XAML layout, adding no other code-behind
 * behavior.
 */
using System.Windows.Controls;

namespace Norvetor.ModelCreator.UserControls
{
    /// <summary>
    /// Interaction logic for ModelOptimizeControls.xaml
    /// </summary>
    public partial class ModelOptimizeControls : UserControl
    {
        public ModelOptimizeControls()
        {
            InitializeComponent();
        }
    }
}
