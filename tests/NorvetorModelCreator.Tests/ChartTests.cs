/*
 * Drives the polar chart's controller as mouse clicks would and checks the model points it leaves
 * behind. Click lays the plot out by exporting it to SVG, maps an azimuth and elevation to a
 * screen position through the chart's axes, and runs the command bound to that mouse button with
 * the hit test found there.
 */
using System.Linq;
using Norvetor.ModelCreator.Chart;
using Norvetor.ModelCreator.Core.DependencyInjection;
using Norvetor.ModelCreator.Core.Eventing;
using Norvetor.ModelCreator.Core.Points;
using OxyPlot;
using OxyPlot.Axes;
using Xunit;

namespace Norvetor.ModelCreator.Tests
{
    public sealed class ChartTests : ProgramTest
    {
        private readonly PolarPlotController polar;
        private readonly IModelPointManager points;

        public ChartTests()
        {
            polar = IoC.Get<PolarPlotController>();
            points = IoC.Get<IModelPointManager>();
        }

        /// <summary>
        ///     Clicks the polar chart where it draws azimuth and elevation, with the hit test the chart gives there.
        /// </summary>
        private void Click(OxyMouseButton button, double az, double el)
        {
            // Rendering the model once gives its axes a screen layout for Transform to use; the
            // SVG text itself is thrown away.
            SvgExporter.ExportToString(polar.PlotModel, 400, 400, false);
            // The magnitude axis holds 90 minus elevation and the angle axis holds azimuth:
            // azimuth 30, elevation 20 maps to magnitude 70 at angle 30.
            var position = polar.PlotModel.Axes.OfType<MagnitudeAxis>().Single().Transform(90 - el, az, polar.PlotModel.Axes.OfType<AngleAxis>().Single());
            // The hit test takes the nearest element within 5 pixels, or null when nothing is that
            // close.
            polar.InputCommandBindings.Single(b => b.Gesture.Equals(new OxyMouseDownGesture(button))).Command.Execute(null, polar, new OxyMouseDownEventArgs
            {
                Position = position, HitTestResult = polar.PlotModel.HitTest(new HitTestArguments(position, 5)).FirstOrDefault()
            });
        }

        [Fact]
        public void APolarClickAddsThePointUnderTheCursor()
        {
            foreach (var (az, el) in new[] { (30d, 20d), (150d, 45d), (240d, 60d), (330d, 80d) })
            {
                Click(OxyMouseButton.Left, az, el);

                Assert.Equal(az, points.PointList.Last().PointAz, 6);
                Assert.Equal(el, points.PointList.Last().PointEl, 6);
            }

            Click(OxyMouseButton.Left, 150, 45);
            // A left click on an existing point leaves it a base point without adding another, and
            // a right click on a point removes it, leaving azimuths 30, 150 and 330.
            Click(OxyMouseButton.Right, 240, 60);

            Assert.Equal(ModelPointType.BasePoint, points.PointList[1].PointType);
            Assert.Equal(new[] { 30d, 150d, 330d }, points.PointList.Select(p => System.Math.Round(p.PointAz)));
        }

        [Fact]
        public void AClickOnTheTelescopeMarkerIsAClickOnTheSky()
        {
            IoC.Get<IEventRegistry>().CreateEvent(new MountPositionEvent(MessageConstants.Location, 100, 50));

            Click(OxyMouseButton.Right, 100, 50);
            Click(OxyMouseButton.Left, 100, 50);

            // After both clicks on the telescope marker exactly one point exists, at the marker's
            // azimuth, so the marker does not stand in the way of the sky under it.
            Assert.Equal(100, Assert.Single(points.PointList).PointAz, 6);
        }
    }
}
