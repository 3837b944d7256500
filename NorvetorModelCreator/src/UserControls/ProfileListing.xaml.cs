/*
 * Code-behind for a profile list control. While the control is visible, it listens for profile
 * events and selects the active profile when an "update" message arrives. Its two button handlers
 * ask for a name in a modal dialog and pass it to the equipment profile view model taken from
 * DataContext. An ArgumentException from the view model is shown in a message box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Norvetor.ModelCreator.Core.DependencyInjection;
using Norvetor.ModelCreator.Core.EquipmentProfiles;
using Norvetor.ModelCreator.Core.Eventing;
using Norvetor.ModelCreator.Core.ViewModels;
using Norvetor.ModelCreator.Windows;

namespace Norvetor.ModelCreator.UserControls
{
    /// <summary>
    ///     Interaction logic for ProfileListing.xaml
    /// </summary>
    public partial class ProfileListing: UserControl
    {
        /// <summary>
        /// Resolved once in the constructor and then used to add or remove the profile event
        /// handler as visibility changes.
        /// </summary>
        private IEventRegistry eventRegistry;

        public ProfileListing()
        {
            InitializeComponent();
            IsVisibleChanged += ProfileListing_IsVisibleChanged;
            eventRegistry = IoC.Get<IEventRegistry>();
        }

        private void ProfileListing_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // NewValue holds the new IsVisible value, so the handler is registered on show and
            // unregistered on hide, and a hidden control receives no profile events.
            if ((bool) e.NewValue)
                eventRegistry.RegisterEventConsumer<ProfileEvent>(ProfileEventHandler);
            else
                eventRegistry.UnregisterEventConsumer<ProfileEvent>(ProfileEventHandler);
        }

        private void ProfileEventHandler(ProfileEvent e)
        {
            // The literal is the receiver, so a null Message is simply not matched; any casing
            // such as "UPDATE" matches, and every other message is ignored.
            if ("update".Equals(e.Message, StringComparison.OrdinalIgnoreCase))
                ProfileListBox.SelectedItem = e.ActiveProfile;
        }

        private void SaveNewProfile_Click(object sender, RoutedEventArgs e)
        {
            var profileNameWindow =
                new EnterProfileNameWindow("Enter a name for the new profile", "Save new profile", null);
            profileNameWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            // ShowDialog returns a nullable bool, so only an explicit true goes on; cancelling or
            // closing the dialog does nothing.
            if (profileNameWindow.ShowDialog() == true)
                try
                {
                    var profileName = profileNameWindow.GetProfileName();
                    // An empty or whitespace-only name ends the handler silently, without a
                    // message.
                    if (string.IsNullOrWhiteSpace(profileName))
                        return;
                    ((EquipmentProfileConfigurationViewModel) DataContext).SaveNewProfile(profileName);
                }
                catch (ArgumentException argumentException)
                {
                    MessageBox.Show(argumentException.Message, "Profile", MessageBoxButton.OK,
                        MessageBoxImage.Hand);
                }
        }

        private void RenameProfile_Click(object sender, RoutedEventArgs e)
        {
            var selectedProfile = (IProfile) ProfileListBox.SelectedItem;
            var profileNameWindow = new EnterProfileNameWindow("Enter a new name for the profile", "Rename profile",
                selectedProfile.ProfileName);
            profileNameWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            if (profileNameWindow.ShowDialog() == true)
                try
                {
                    var newName = profileNameWindow.GetProfileName();
                    // The comparison is ordinal and case-sensitive, so renaming "Main" to "main"
                    // still reaches the view model, while an identical name returns early.
                    if (string.IsNullOrWhiteSpace(newName) || newName.Equals(selectedProfile.ProfileName))
                        return;
                    ((EquipmentProfileConfigurationViewModel) DataContext).RenameSelectedProfile(selectedProfile,
                        newName);
                }
                catch (ArgumentException argumentException)
                {
                    MessageBox.Show(argumentException.Message, "Profile", MessageBoxButton.OK,
                        MessageBoxImage.Hand);
                }
        }
    }
}
