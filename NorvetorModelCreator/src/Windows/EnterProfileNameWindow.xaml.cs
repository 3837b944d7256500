/*
 * Modal dialog asking for a profile name, with a caller-supplied title and caption and an optional
 * prefilled name. Typed characters matching the prohibited set are rejected before they reach the
 * input. Save sets DialogResult to true so the caller can read the name through GetProfileName.
 */
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;

namespace Norvetor.ModelCreator.Windows
{
    public partial class EnterProfileNameWindow : Window
    {
        private static readonly Regex prohibitedCharacters = new Regex("[\\\\/:*?\"<>|]");

        public EnterProfileNameWindow(string title, string caption, string profileName = null)
        {
            InitializeComponent();

            Title = title;
            InputText.Content = caption;

            // A null, empty or whitespace-only name leaves the input at its default text.
            if (string.IsNullOrWhiteSpace(profileName))
            {
                return;
            }

            ProfileNameInput.Text = profileName;
        }

        public string GetProfileName()
        {
            return ProfileNameInput.Text;
        }

        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void InputText_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (prohibitedCharacters.IsMatch(e.Text))
            {
                e.Handled = true;
            }

            base.OnPreviewTextInput(e);
        }
    }
}
