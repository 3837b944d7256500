using System.Windows;
using System.Windows.Controls;

namespace Norvetor.ModelCreator.UserControls
{  
    /// <summary>
    /// Interaction logic for MountModelOnlineView.xaml
    /// </summary>
    public partial class MountModelOnlineView
    {
        public MountModelOnlineView() => InitializeComponent();
    }
}
