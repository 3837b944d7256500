/*
 * Draws 1-based numbers in white 10-point text beside each point of the point manager's list, in
 * list order, on either a rectangular or a polar chart. ChartEvent messages matching ShowLabels or
 * HideLabels switch the numbers on or off and redraw the plot; other messages are ignored. Render
 * finds the two axes by their Maximum: 360 for azimuth and 90 for elevation.
 */
using System;
using System.Linq;
using System.Windows.Media;
using Norvetor.ModelCreator.Core.Eventing;
using Norvetor.ModelCreator.Core.Points;
using Norvetor.ModelCreator.Properties;
using OxyPlot;
using OxyPlot.Annotations;

namespace Norvetor.ModelCreator.Chart
{
    internal sealed class OxyPlotPointNumberAnnotation : Annotation
    {
        private readonly IEventRegistry eventRegistry;
        private readonly IModelPointManager pointManager;
        /// <summary>
        /// Static offsets, in axis units, are shared by every instance and are set once in the
        /// static constructor.
        /// </summary>
        private static int horizontalOffset;
        private static int verticalOffset;
        private bool isPolar;
        private bool showNumberLabels;
        public OxyPlotPointNumberAnnotation(
            IModelPointManager pointManager, IEventRegistry eventRegistry, bool isPolar = false)
        {
            this.pointManager = pointManager;
            this.eventRegistry = eventRegistry;
            this.isPolar = isPolar;
            showNumberLabels = false;
            SubscribeToEvents();
        }

        static OxyPlotPointNumberAnnotation()
        {
            horizontalOffset = -2;
            verticalOffset = 8;
        }

        public override void Render(IRenderContext rc)
        {
            if (!showNumberLabels)
            {
                return;
            }
            base.Render(rc);
            // The counter advances once per point, so each label is the point's 1-based position
            // in PointList.
            var number = 1;
            pointManager.PointList.ForEach(p =>
            {
                ScreenPoint screenPoint;
                if (isPolar)
                {
                    // Polar mode places the point at 90 minus its elevation on the 90 axis and its
                    // azimuth minus 10 on the 360 axis. First throws if no axis has the expected
                    // Maximum.
                    screenPoint = PlotModel.Axes.First(x => x.Maximum.Equals(90))
                        .Transform(90 - p.PointEl, p.PointAz - 10, 
                        PlotModel.Axes.First(x => x.Maximum.Equals(360)));
                }
                else
                {
                    // For example, point 12 at azimuth 100 and elevation 30 is drawn at x = 100 -
                    // 2 - 1 = 97 and y = 38. Numbers from 11 on move one more unit left.
                    screenPoint = PlotModel.Axes.First(x => x.Maximum.Equals(360))
                        .Transform(p.PointAz + horizontalOffset - (number > 10 ? 1 : 0), p.PointEl + verticalOffset,
                        PlotModel.Axes.First(x => x.Maximum.Equals(90)));
                }
                rc.DrawText(screenPoint, number.ToString(), OxyColors.White, null, 10, FontWeights.Normal);
                number++;
            });           
        }

        private void ChartEventHandler(ChartEvent e)
        {
            if (Strings.ShowLabels.Equals(e.Message, StringComparison.OrdinalIgnoreCase))
            {
                showNumberLabels = true;
                // Sets the flag first, so the redraw triggered here renders the labels.
                PlotModel.InvalidatePlot(true);
            }
            else if (Strings.HideLabels.Equals(e.Message, StringComparison.OrdinalIgnoreCase))
            {
                showNumberLabels = false;
                PlotModel.InvalidatePlot(true);
            }
        }

        private void SubscribeToEvents()
        {
            eventRegistry.RegisterEventConsumer<ChartEvent>(ChartEventHandler);
        }
    }
}
