/*
 * Modal dialog for entering a model name: Save sets DialogResult to true, which ends a ShowDialog
 * call with true, and the caller then reads the typed text through GetModelName.
 */
using System.Windows;
using System.Windows.Controls;

namespace Norvetor.ModelCreator.Windows
{
    public partial class EnterMountModelNameWindow : Window
    {
        public EnterMountModelNameWindow()
        {
            InitializeComponent();
        }

        public string GetModelName()
        {
            return ModelNameInput.Text;
        }

        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
