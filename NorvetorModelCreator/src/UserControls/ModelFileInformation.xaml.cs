/*
 * A WPF user control whose constructor only loads its XAML layout, with no further code-behind
 * logic.
 */
using System.Windows.Controls;

namespace Norvetor.ModelCreator.UserControls
{
    /// <summary>
    /// Interaction logic for ModelFileInformation.xaml
    /// </summary>
    public partial class ModelFileInformation : UserControl
    {
        public ModelFileInformation()
        {
            InitializeComponent();
        }
    }
}
