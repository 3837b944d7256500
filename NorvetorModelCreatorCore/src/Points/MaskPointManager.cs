/*
 * Keeps the horizon mask as a list sorted by azimuth and stores it in .msk files with one
 * azimuth,elevation line per point. New points are inserted at their sorted place and loaded files
 * are sorted as they are read, so the order always holds. Each load or save records the file as
 * the profile's mask file.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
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
    public sealed class MaskPointManager(IEventRegistry eventRegistry, IApplicationConfiguration configuration, IProfileManager profileManager)
        : AbstractPointManager<MaskPoint>(eventRegistry, configuration, profileManager, ".msk"), IMaskPointManager
    {
        public void AddNewPoint(Point point) =>
            context.Run(() =>
            {
                // The index is the count of leading points with azimuth at or below the new one,
                // so a point goes after any with an equal azimuth. With azimuths 10, 20, 30 and X
                // = 20, it goes in at index 2.
                var index = PointList.TakeWhile(p => p.Az <= point.X).Count();
                PointList.Insert(index, new MaskPoint { Az = point.X, El = point.Y });
            });

        /// <summary>
        /// The chart passes the index as a double, and it is rounded to the nearest whole number.
        /// Math.Round rounds halves to even, so 2.5 gives 2. An index outside the list makes
        /// RemoveAt throw.
        /// </summary>
        public void RemovePoint(double index) => context.Run(() => PointList.RemoveAt((int)System.Math.Round(index)));

        public override void LoadPoints(string path)
        {
            // Sorting on load keeps the azimuth order that AddNewPoint relies on, even for a file
            // saved out of order.
            ReplacePoints(PointFiles.Read(path).Select(v => new MaskPoint { Az = PointFiles.ToDouble(v[0]), El = PointFiles.ToDouble(v[1]) }).OrderBy(p => p.Az).ToList());
            // Only the mask path is passed; the model point argument is null.
            profileManager.SetPointFiles(null, path);
        }

        public override void SavePoints(string path)
        {
            PointFiles.Write(path, PointList.Select(p => new object[] { p.Az, p.El }));
            profileManager.SetPointFiles(null, path);
        }

        protected override string GetProfileFile(IProfile profile) => profile.MaskPointFile;
    }
}
