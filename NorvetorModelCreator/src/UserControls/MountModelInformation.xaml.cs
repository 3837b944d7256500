using System.Windows.Controls;

namespace Norvetor.ModelCreator.UserControls
{
    /// <summary>
    /// Interaction logic for MountModelInformation.xaml
    /// </summary>
    public partial class MountModelInformation
    {
        public MountModelInformation() => InitializeComponent();
    }
}
