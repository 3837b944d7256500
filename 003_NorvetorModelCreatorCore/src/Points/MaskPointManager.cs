using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;
using Microsoft.Win32;
using Norvetor.ModelCreator.Core.EquipmentProfiles;
using Norvetor.ModelCreator.Core.Eventing;
using Norvetor.ModelCreator.Core.Utilities;

namespace Norvetor.ModelCreator.Core.Points
{
    public interface IMaskPointManager
    {
        ObservableCollection<MaskPoint> PointList { get; }

        void AddNewPoint(Point point);

        void RemovePoint(double index);

        void LoadPoints();

        void LoadPoints(string path);

        void SavePoints();

        void SavePoints(string path);

        void ClearPoints();
    }

    /// <summary>
    ///     The horizon mask, kept in azimuth order; its .msk files hold azimuth and elevation a line.
    /// </summary>
    public sealed class MaskPointManager : IMaskPointManager
    {
        public const string FileExtension = ".msk";

        private readonly IApplicationConfiguration configuration;
        private readonly SynchronizationContext context = SynchronizationContext.Current;
        private readonly IProfileManager profileManager;

        public MaskPointManager(IEventRegistry eventRegistry, IApplicationConfiguration configuration, IProfileManager profileManager)
        {
            this.configuration = configuration;
            this.profileManager = profileManager;
            eventRegistry.RegisterEventConsumer<ProfileEvent>(ProfileEventHandler);
        }

        public ObservableCollection<MaskPoint> PointList { get; } = new();

        public void AddNewPoint(Point point) =>
            context.Run(() =>
            {
                var index = PointList.TakeWhile(p => p.Az <= point.X).Count();
                PointList.Insert(index, new MaskPoint { Az = point.X, El = point.Y });
            });

        public void RemovePoint(double index) => context.Run(() => PointList.RemoveAt((int)index));

        public void LoadPoints() =>
            PointFiles.Choose(new OpenFileDialog(), configuration.GetPointsFolderPath(), FileExtension, LoadPoints);

        public void LoadPoints(string path)
        {
            var points = PointFiles.Read(path).Select(v => new MaskPoint { Az = PointFiles.ToDouble(v[0]), El = PointFiles.ToDouble(v[1]) }).OrderBy(p => p.Az).ToList();
            context.Run(() =>
            {
                PointList.Clear();
                points.ForEach(PointList.Add);
            });
            profileManager.SetPointFiles(null, path);
        }

        public void SavePoints() =>
            PointFiles.Choose(new SaveFileDialog(), configuration.GetPointsFolderPath(), FileExtension, SavePoints);

        public void SavePoints(string path)
        {
            PointFiles.Write(path, PointList.Select(p => new object[] { p.Az, p.El }));
            profileManager.SetPointFiles(null, path);
        }

        public void ClearPoints() => context.Run(() => PointList.Clear());

        private void ProfileEventHandler(ProfileEvent e)
        {
            if (ProfileEvents.SET_ACTIVE_PROFILE.Equals(e.Message) && System.IO.File.Exists(e.ActiveProfile?.MaskPointFile))
            {
                LoadPoints(e.ActiveProfile.MaskPointFile);
            }
        }
    }
}
