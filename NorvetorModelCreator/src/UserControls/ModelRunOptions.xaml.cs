/*
 * WPF user control code-behind; the constructor only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace Norvetor.ModelCreator.UserControls
{
    public partial class ModelRunOptions : UserControl
    {
        public ModelRunOptions()
        {
            InitializeComponent();
        }
    }
}
