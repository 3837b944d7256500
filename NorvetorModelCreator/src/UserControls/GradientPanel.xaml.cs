using System.Windows.Controls;

namespace Norvetor.ModelCreator.UserControls
{
    /// <summary>
    /// Interaction logic for GradientPanel.xaml
    /// </summary>
    public partial class GradientPanel : UserControl
    {
        public GradientPanel()
        {
            InitializeComponent();
        }
    }
}
