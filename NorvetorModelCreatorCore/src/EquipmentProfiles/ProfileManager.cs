/*
 * Keeps the list of profiles and which one is active; each profile is stored as a JSON file named
 * after it in the profiles folder. Names are matched ignoring case through FindProfile. Saving
 * writes the file and adds the profile to the list, and renaming deletes the old file first.
 * Changing the active profile or its point files raises a ProfileEvent.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text.Json;
using Norvetor.ModelCreator.Core.Eventing;
using Norvetor.ModelCreator.Core.Logging;
using Norvetor.ModelCreator.Core.Utilities;

namespace Norvetor.ModelCreator.Core.EquipmentProfiles
{
    public interface IProfileManager
    {
        ObservableCollection<IProfile> Profiles { get; }

        IProfile ActiveProfile { get; }

        void LoadProfiles();

        bool IsProfilePresentByName(string name);

        void RestoreLastProfileSelection(string name);

        void SetActiveProfile(IProfile profile);

        void SaveProfile(IProfile profile);

        void RenameProfile(IProfile profile, string newName);

        void SetPointFiles(string modelPointFile, string maskPointFile);
    }

    /// <summary>
    ///     The profiles, one JSON file each in the profiles folder, and the active one.
    /// </summary>
    public sealed class ProfileManager : IProfileManager
    {
        private readonly IApplicationConfiguration configuration;
        private readonly IEventRegistry eventRegistry;
        private readonly ILogger logger;

        public ProfileManager(IEventRegistry eventRegistry, IApplicationConfiguration configuration, ILogger logger)
        {
            this.eventRegistry = eventRegistry;
            this.configuration = configuration;
            this.logger = logger;
        }

        public ObservableCollection<IProfile> Profiles { get; } = new();

        public IProfile ActiveProfile { get; private set; }

        /// <summary>
        /// Replaces the list with one profile per *.json file, ordered by path. ActiveProfile is
        /// not touched.
        /// </summary>
        public void LoadProfiles()
        {
            Profiles.Clear();
            foreach (var file in Directory.GetFiles(configuration.GetProfilesFolderPath(), "*.json").OrderBy(f => f))
            {
                Profiles.Add(JsonSerializer.Deserialize<Profile>(File.ReadAllText(file)));
            }
        }

        public bool IsProfilePresentByName(string name) => FindProfile(name) != null;

        /// <summary>
        /// An unknown name is logged as information and leaves the active profile as it was.
        /// </summary>
        public void RestoreLastProfileSelection(string name)
        {
            var profile = FindProfile(name);
            if (profile == null)
            {
                logger.LogInfo($"There is no profile named '{name}'", LogCategory.General);
                return;
            }

            SetActiveProfile(profile);
        }

        /// <summary>
        /// No check is made that the profile is in Profiles, or that it is not null.
        /// </summary>
        public void SetActiveProfile(IProfile profile)
        {
            ActiveProfile = profile;
            eventRegistry.CreateEvent(new ProfileEvent(ProfileEvents.SET_ACTIVE_PROFILE, profile));
        }

        public void SaveProfile(IProfile profile)
        {
            // The file name comes from the current ProfileName, so saving after a rename writes a
            // new file. The cast means only Profile instances can be saved. The list check
            // compares references, since Profile does not override Equals.
            File.WriteAllText(GetPath(profile.ProfileName), JsonSerializer.Serialize((Profile)profile));
            if (!Profiles.Contains(profile))
            {
                Profiles.Add(profile);
            }
        }

        /// <summary>
        /// The check ignores case and includes the profile itself, so renaming Main to MAIN throws.
        /// The old file is deleted before the name changes, because GetPath builds the path from
        /// the current name.
        /// </summary>
        public void RenameProfile(IProfile profile, string newName)
        {
            if (IsProfilePresentByName(newName))
            {
                throw new ArgumentException($"A profile named '{newName}' already exists.");
            }

            File.Delete(GetPath(profile.ProfileName));
            profile.ProfileName = newName;
            SaveProfile(profile);
        }

        public void SetPointFiles(string modelPointFile, string maskPointFile)
        {
            // && binds tighter than ||, so this returns when there is no active profile or when
            // neither file would change. A null argument means keep the current value. Example:
            // with mask file A, SetPointFiles(null, B) keeps the model file, sets B, saves and
            // raises UPDATE.
            if (ActiveProfile == null
                || (modelPointFile ?? ActiveProfile.ModelPointFile) == ActiveProfile.ModelPointFile
                && (maskPointFile ?? ActiveProfile.MaskPointFile) == ActiveProfile.MaskPointFile)
            {
                return;
            }

            ActiveProfile.ModelPointFile = modelPointFile ?? ActiveProfile.ModelPointFile;
            ActiveProfile.MaskPointFile = maskPointFile ?? ActiveProfile.MaskPointFile;
            SaveProfile(ActiveProfile);
            eventRegistry.CreateEvent(new ProfileEvent(ProfileEvents.UPDATE, ActiveProfile));
        }

        /// <summary>
        /// Returns the first profile whose name equals the argument ignoring case, or null.
        /// </summary>
        private IProfile FindProfile(string name) =>
            Profiles.FirstOrDefault(p => string.Equals(p.ProfileName, name, StringComparison.OrdinalIgnoreCase));

        private string GetPath(string name) => Path.Combine(configuration.GetProfilesFolderPath(), name + ".json");
    }
}
