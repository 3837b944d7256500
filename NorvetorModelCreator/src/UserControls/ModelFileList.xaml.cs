using System.Windows.Controls;

namespace Norvetor.ModelCreator.UserControls
{
    /// <summary>
    /// Interaction logic for ModelFileList.xaml
    /// </summary>
    public partial class ModelFileList : UserControl
    {
        public ModelFileList()
        {
            InitializeComponent();
        }
    }
}
