/*
 * Code-behind for a control whose save button opens a modal name-entry window and, once the user
 * confirms, passes the entered name to the bound view model's SaveNewModel.
 */
using Norvetor.ModelCreator.Core.ViewModels;
using Norvetor.ModelCreator.Windows;
using System.Windows.Controls;

namespace Norvetor.ModelCreator.UserControls
{
    /// <summary>
    /// Interaction logic for MountModelControls.xaml
    /// </summary>
    public partial class MountModelControls : UserControl
    {
        public MountModelControls() => InitializeComponent();

        private void SaveNewModel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            EnterMountModelNameWindow enterNewModelNameWindow = new EnterMountModelNameWindow();
            // ShowDialog returns a nullable bool, so comparing with true skips saving when the
            // dialog is cancelled or closed.
            if (enterNewModelNameWindow.ShowDialog() == true) {
                var modelName = enterNewModelNameWindow.GetModelName();
                (DataContext as MountModelOnlineViewModel).SaveNewModel(modelName);
            }
        }
    }
}
