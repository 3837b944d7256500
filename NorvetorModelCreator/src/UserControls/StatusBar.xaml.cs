using System.Windows.Controls;

namespace Norvetor.ModelCreator.UserControls
{
    /// <summary>
    ///     Interaction logic for StatusBar.xaml
    /// </summary>
    public partial class StatusBar: UserControl
    {
        public StatusBar()
        {
            InitializeComponent();
        }
    }
}
