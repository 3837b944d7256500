/*
 * Base for the chart's point lists. It holds an observable list whose changes are posted through
 * the synchronization context captured when the manager is built. It lets the user pick a file in
 * the points folder to load or save. When a profile event makes a profile active, it reloads from
 * that profile's file. Subclasses supply the file format through LoadPoints(string) and
 * SavePoints(string), and name the profile's file through GetProfileFile.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using Norvetor.ModelCreator.Core.EquipmentProfiles;
using Norvetor.ModelCreator.Core.Eventing;
using Norvetor.ModelCreator.Core.Utilities;

namespace Norvetor.ModelCreator.Core.Points
{
    /// <summary>
    ///     A list of points on the chart, changed on the thread that created it, kept in files in the points folder;
    ///     the active profile's file is loaded when the profile becomes active.
    /// </summary>
    public abstract class AbstractPointManager<T>
    {
        /// <summary>
        /// The context of the thread that builds the manager. Every list change in these classes is
        /// handed to it through Run.
        /// </summary>
        protected readonly SynchronizationContext context = SynchronizationContext.Current;
        protected readonly IProfileManager profileManager;
        private readonly IApplicationConfiguration configuration;
        private readonly string fileExtension;

        protected AbstractPointManager(IEventRegistry eventRegistry, IApplicationConfiguration configuration, IProfileManager profileManager, string fileExtension)
        {
            this.configuration = configuration;
            this.profileManager = profileManager;
            this.fileExtension = fileExtension;
            // Registered in the constructor, so a profile activated later reloads the list without
            // any further call.
            eventRegistry.RegisterEventConsumer<ProfileEvent>(ProfileEventHandler);
        }

        public ObservableCollection<T> PointList { get; } = new();

        public void LoadPoints() => PointFiles.Choose(new OpenFileDialog(), configuration.GetPointsFolderPath(), fileExtension, LoadPoints);

        public abstract void LoadPoints(string path);

        public void SavePoints() => PointFiles.Choose(new SaveFileDialog(), configuration.GetPointsFolderPath(), fileExtension, SavePoints);

        public abstract void SavePoints(string path);

        public void ClearPoints() => context.Run(() => PointList.Clear());

        protected abstract string GetProfileFile(IProfile profile);

        /// <summary>
        /// Clearing and refilling happen in one callback, so the list is swapped as a single step
        /// on the context's thread. The subclasses pass a finished list, so the file has already
        /// been read before the callback runs.
        /// </summary>
        protected void ReplacePoints(IEnumerable<T> points) =>
            context.Run(() =>
            {
                PointList.Clear();
                points.ForEach(PointList.Add);
            });

        private void ProfileEventHandler(ProfileEvent e)
        {
            // Other profile messages, a null profile and a missing file are all ignored, and the
            // current list is left as it is.
            if (ProfileEvents.SET_ACTIVE_PROFILE.Equals(e.Message) && e.ActiveProfile != null && File.Exists(GetProfileFile(e.ActiveProfile)))
            {
                LoadPoints(GetProfileFile(e.ActiveProfile));
            }
        }
    }
}
