/*
 * Manages the model points plotted on the chart and stores them in .mpo files with one
 * azimuth,elevation,type line per point. New points are appended as refinement points. Changes to
 * type and state are pushed to the chart by putting the same object back into its slot in the
 * list. A command-line event can name a file to load, and each load or save records the file as
 * the profile's model point file.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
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
    ///     The command line names a file to load with its LoadModelPoints event.
    /// </summary>
    public sealed class ModelPointManager : AbstractPointManager<ModelPoint>, IModelPointManager
    {
        /// <summary>
        /// Besides the base class's profile handler, this also listens for command-line options.
        /// </summary>
        public ModelPointManager(IEventRegistry eventRegistry, IApplicationConfiguration configuration, IProfileManager profileManager)
            : base(eventRegistry, configuration, profileManager, ".mpo")
        {
            eventRegistry.RegisterEventConsumer<CommandLineOptionsEvent>(CommandLineHandler);
        }

        /// <summary>
        /// Points are appended in the order they are added, not sorted, and always start as
        /// refinement points.
        /// </summary>
        public void AddNewPoint(Point point) =>
            context.Run(() => PointList.Add(new ModelPoint { PointAz = point.X, PointEl = point.Y, PointType = ModelPointType.RefinementPoint }));

        public void RemovePoint(ModelPoint point) => context.Run(() => PointList.Remove(point));

        public void TogglePointType(ModelPoint point)
        {
            point.PointType = point.PointType == ModelPointType.BasePoint ? ModelPointType.RefinementPoint : ModelPointType.BasePoint;
            // ModelPoint's setters raise no change notice, so Refresh is needed for the chart to
            // see the new type.
            Refresh(point);
        }

        public void SetPointState(ModelPoint point, ModelPointState state)
        {
            point.PointState = state;
            Refresh(point);
        }

        /// <summary>
        /// Counts over the list as it is now, for example how many base points a run has.
        /// </summary>
        public int GetPointCount(ModelPointType type) => PointList.Count(p => p.PointType == type);

        public override void LoadPoints(string path)
        {
            ReplacePoints(PointFiles.Read(path).Select(v => new ModelPoint
            {
                PointAz = PointFiles.ToDouble(v[0]),
                PointEl = PointFiles.ToDouble(v[1]),
                PointType = v.Length > 2 && v[2] == nameof(ModelPointType.BasePoint) ? ModelPointType.BasePoint : ModelPointType.RefinementPoint
            }).ToList());
            // Only the model point path is passed; the mask argument is null.
            profileManager.SetPointFiles(path, null);
        }

        public override void SavePoints(string path)
        {
            // Convert.ToString writes the enum by name, for example "BasePoint", which is the text
            // LoadPoints checks for.
            PointFiles.Write(path, PointList.Select(p => new object[] { p.PointAz, p.PointEl, p.PointType }));
            profileManager.SetPointFiles(path, null);
        }

        protected override string GetProfileFile(IProfile profile) => profile.ModelPointFile;

        private void Refresh(ModelPoint point) =>
            context.Run(() =>
            {
                // A point that is no longer in the list is skipped. Otherwise, assigning it back
                // to its own index raises a Replace change that redraws it.
                var index = PointList.IndexOf(point);
                if (index >= 0)
                {
                    PointList[index] = point;
                }
            });

        private void CommandLineHandler(CommandLineOptionsEvent e)
        {
            // Only the LoadModelPoints message is handled, and its value is used as the file path.
            if ("LoadModelPoints".Equals(e.Message))
            {
                LoadPoints(e.Value);
            }
        }
    }
}
