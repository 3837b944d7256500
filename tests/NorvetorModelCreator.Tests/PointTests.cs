/*
 * Covers point handling: model points being added, toggled, counted, removed, cleared, saved and
 * loaded back, and mask points being kept in azimuth order. It also checks that saving a mask file
 * updates the active profile, and that the point generator builds rows from settings or from its
 * own fields. Only the tests that need folders or profiles call Start.
 */
using System.IO;
using System.Linq;
using System.Windows;
using Norvetor.ModelCreator.Core.DependencyInjection;
using Norvetor.ModelCreator.Core.Eventing;
using Norvetor.ModelCreator.Core.Points;
using Norvetor.ModelCreator.Core.ViewModels;
using Norvetor.ModelCreator.Settings;
using Xunit;

namespace Norvetor.ModelCreator.Tests
{
    public sealed class PointTests : ProgramTest
    {
        [Fact]
        public void ModelPointsAreAddedToggledCountedAndRemoved()
        {
            var points = IoC.Get<IModelPointManager>();
            points.AddNewPoint(new Point(120, 45));
            points.AddNewPoint(new Point(240, 30));

            // A new point is a refinement point and toggling makes it a base point, so the two
            // counts are 1 and 1. The coordinates stay as they were.
            points.TogglePointType(points.PointList[0]);

            Assert.Equal(1, points.GetPointCount(ModelPointType.BasePoint));
            Assert.Equal(1, points.GetPointCount(ModelPointType.RefinementPoint));
            Assert.Equal((120d, 45d), (points.PointList[0].PointAz, points.PointList[0].PointEl));

            points.RemovePoint(points.PointList[0]);

            // Removing the first point leaves only the one at azimuth 240.
            Assert.Equal(240, Assert.Single(points.PointList).PointAz);
            points.ClearPoints();
            Assert.Empty(points.PointList);
        }

        [Fact]
        public void ASavedPointsFileIsLoadedBackThroughTheCommandLineEvent()
        {
            Start();
            var points = IoC.Get<IModelPointManager>();
            points.AddNewPoint(new Point(10.5, 20.25));
            points.AddNewPoint(new Point(200, 70));
            // Only the second point is toggled. The expected tuples show the file keeps each
            // point's type along with its coordinates, including fractional values such as 10.5
            // and 20.25.
            points.TogglePointType(points.PointList[1]);
            var file = Path.Combine(Home, "points.mpo");
            points.SavePoints(file);
            points.ClearPoints();

            // Loading goes through the same CommandLineOptionsEvent the command line raises, with
            // "LoadModelPoints" and the file path.
            IoC.Get<IEventRegistry>().CreateEvent(new CommandLineOptionsEvent("LoadModelPoints", file));

            Assert.Equal(new[] { (10.5, 20.25, ModelPointType.RefinementPoint), (200d, 70d, ModelPointType.BasePoint) },
                points.PointList.Select(p => (p.PointAz, p.PointEl, p.PointType)));
        }

        [Fact]
        public void MaskPointsStayInAzimuthOrderAndTheHitOneIsRemoved()
        {
            var mask = IoC.Get<IMaskPointManager>();
            mask.AddNewPoint(new Point(200, 10));
            mask.AddNewPoint(new Point(50, 20));
            mask.AddNewPoint(new Point(100, 15));

            // Points added as 200, 50, 100 are held sorted as 50, 100, 200. The expected list
            // shows that the point removed by this call is the one at azimuth 100.
            mask.RemovePoint(0.99);

            Assert.Equal(new[] { 50d, 200d }, mask.PointList.Select(p => p.Az));
        }

        [Fact]
        public void SavingPointsTellsTheChartTheNewFileName()
        {
            Start();
            SaveProfile("Observatory");
            // An active profile is needed, because saving a mask file records its path in that
            // profile.
            IoC.Get<Core.EquipmentProfiles.IProfileManager>().RestoreLastProfileSelection("Observatory");
            var file = Path.Combine(Home, "north.msk");

            IoC.Get<IMaskPointManager>().SavePoints(file);

            // The last ProfileEvent is an UPDATE carrying the profile with MaskPointFile set to
            // the new path.
            var update = EventsOf<ProfileEvent>().Last();
            Assert.Equal(ProfileEvents.UPDATE, update.Message);
            Assert.Equal(file, update.ActiveProfile.MaskPointFile);
        }

        [Fact]
        public void TheGeneratorFillsRowsFromItsSettings()
        {
            AppSettings.PointGeneratorRows = 3;
            AppSettings.PointGeneratorPointsPerRow = 4;
            AppSettings.PointGeneratorMinAltitude = 20;
            AppSettings.PointGeneratorMaxAltitude = 80;
            AppSettings.PointGeneratorMinAzimuth = 0;
            AppSettings.PointGeneratorMaxAzimuth = 360;
            AppSettings.PointGeneratorEqualAzSpacing = true;
            var generator = IoC.Get<PointGeneratorViewModel>();
            // The settings are set before Init, which reads them into the generator.
            generator.Init();

            generator.GenerateCommand.Execute(null);

            var points = IoC.Get<IModelPointManager>().PointList;
            // Three rows from 20 to 80 are spaced (80 - 20) / 2 = 30 apart, giving 20, 50 and 80.
            Assert.Equal(new[] { 20d, 50d, 80d }, points.Select(p => p.PointEl).Distinct());
            // Four points over 0 to 360 with equal spacing are 90 apart: 0, 90, 180, 270. The
            // point at 360 is not repeated.
            Assert.Equal(new[] { 0d, 90d, 180d, 270d }, points.Where(p => p.PointEl == 50).Select(p => p.PointAz));
        }

        [Fact]
        public void WithoutEqualSpacingHigherRowsHoldFewerPoints()
        {
            AppSettings.PointGeneratorEqualAzSpacing = false;
            var generator = IoC.Get<PointGeneratorViewModel>();
            generator.Init();
            // These values are set on the generator's fields after Init, instead of through
            // settings.
            generator.Rows.Value = 2;
            generator.PointsPerRow.Value = 8;
            generator.MinAltitude.Value = 0;
            generator.MaxAltitude.Value = 60;

            generator.Generate();

            var points = IoC.Get<IModelPointManager>().PointList;
            // Without equal spacing the lowest row keeps all 8 points and the row at 60 holds 4.
            Assert.Equal(8, points.Count(p => p.PointEl == 0));
            Assert.Equal(4, points.Count(p => p.PointEl == 60));
            // Generating writes the points-per-row field back to the settings.
            Assert.Equal(8, AppSettings.PointGeneratorPointsPerRow);
        }
    }
}
