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
    public interface IModelPointManager
    {
        ObservableCollection<ModelPoint> PointList { get; }

        void AddNewPoint(Point point);

        void RemovePoint(ModelPoint point);

        void TogglePointType(ModelPoint point);

        void SetPointState(ModelPoint point, ModelPointState state);

        int GetPointCount(ModelPointType type);

        void LoadPoints();

        void LoadPoints(string path);

        void SavePoints();

        void SavePoints(string path);

        void ClearPoints();
    }

    /// <summary>
    ///     The model points on the chart; they are kept in .mpo files: azimuth, elevation and type a line.
    /// </summary>
    public sealed class ModelPointManager : IModelPointManager
    {
        public const string FileExtension = ".mpo";

        private readonly IApplicationConfiguration configuration;
        private readonly SynchronizationContext context = SynchronizationContext.Current;
        private readonly IProfileManager profileManager;

        public ModelPointManager(IEventRegistry eventRegistry, IApplicationConfiguration configuration, IProfileManager profileManager)
        {
            this.configuration = configuration;
            this.profileManager = profileManager;
            eventRegistry.RegisterEventConsumer<CommandLineOptionsEvent>(CommandLineHandler);
            eventRegistry.RegisterEventConsumer<ProfileEvent>(ProfileEventHandler);
        }

        public ObservableCollection<ModelPoint> PointList { get; } = new();

        public void AddNewPoint(Point point) =>
            context.Run(() => PointList.Add(new ModelPoint { PointAz = point.X, PointEl = point.Y, PointType = ModelPointType.RefinementPoint }));

        public void RemovePoint(ModelPoint point) => context.Run(() => PointList.Remove(point));

        public void TogglePointType(ModelPoint point)
        {
            point.PointType = point.PointType == ModelPointType.BasePoint ? ModelPointType.RefinementPoint : ModelPointType.BasePoint;
            Refresh(point);
        }

        public void SetPointState(ModelPoint point, ModelPointState state)
        {
            point.PointState = state;
            Refresh(point);
        }

        public int GetPointCount(ModelPointType type) => PointList.Count(p => p.PointType == type);

        public void LoadPoints() =>
            PointFiles.Choose(new OpenFileDialog(), configuration.GetPointsFolderPath(), FileExtension, LoadPoints);

        public void LoadPoints(string path)
        {
            var points = PointFiles.Read(path).Select(v => new ModelPoint
            {
                PointAz = PointFiles.ToDouble(v[0]),
                PointEl = PointFiles.ToDouble(v[1]),
                PointType = v.Length > 2 && v[2] == nameof(ModelPointType.BasePoint) ? ModelPointType.BasePoint : ModelPointType.RefinementPoint
            }).ToList();
            context.Run(() =>
            {
                PointList.Clear();
                points.ForEach(PointList.Add);
            });
            profileManager.SetPointFiles(path, null);
        }

        public void SavePoints() =>
            PointFiles.Choose(new SaveFileDialog(), configuration.GetPointsFolderPath(), FileExtension, SavePoints);

        public void SavePoints(string path)
        {
            PointFiles.Write(path, PointList.Select(p => new object[] { p.PointAz, p.PointEl, p.PointType }));
            profileManager.SetPointFiles(path, null);
        }

        public void ClearPoints() => context.Run(() => PointList.Clear());

        private void Refresh(ModelPoint point) =>
            context.Run(() =>
            {
                var index = PointList.IndexOf(point);
                if (index >= 0)
                {
                    PointList[index] = point;
                }
            });

        private void CommandLineHandler(CommandLineOptionsEvent e)
        {
            if ("LoadModelPoints".Equals(e.Message))
            {
                LoadPoints(e.Value);
            }
        }

        private void ProfileEventHandler(ProfileEvent e)
        {
            if (ProfileEvents.SET_ACTIVE_PROFILE.Equals(e.Message) && System.IO.File.Exists(e.ActiveProfile?.ModelPointFile))
            {
                LoadPoints(e.ActiveProfile.ModelPointFile);
            }
        }
    }
}
