/*
 * Code-behind for the point generator user control; it only loads its XAML-defined layout when
 * constructed.
 */
using System.Windows.Controls;

namespace Norvetor.ModelCreator.UserControls
{
    /// <summary>
    /// Interaction logic for PointGeneratorControl.xaml
    /// </summary>
    public partial class PointGeneratorControl : UserControl
    {
        public PointGeneratorControl()
        {
            InitializeComponent();
        }
    }
}
