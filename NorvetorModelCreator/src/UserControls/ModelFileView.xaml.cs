using System.Windows.Controls;

namespace Norvetor.ModelCreator.UserControls
{
    /// <summary>
    /// Interaction logic for ModelFileView.xaml
    /// </summary>
    public partial class ModelFileView : UserControl
    {
        public ModelFileView() => InitializeComponent();
    }
}
