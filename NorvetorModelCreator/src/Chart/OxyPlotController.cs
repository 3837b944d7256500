/*
 * Turns mouse clicks on the chart into edits of model and mask points and keeps two point counters
 * in step with the model point list. The constructor builds the OxyPlotModel from the same
 * managers, binds left and right mouse-down to handlers, and subscribes to both point lists so any
 * change redraws the plot. Clicks are mapped to data coordinates through the axes with maximum 360
 * and 90. The plot model's EditMaskPoints flag decides whether a click edits mask points or model
 * points, and right clicks that remove nothing raise an "OPEN CONTEXT MENU" chart event.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using Norvetor.ModelCreator.Core.Utilities;
using Norvetor.ModelCreator.Core.Eventing;
using Norvetor.ModelCreator.Core.Points;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;

namespace Norvetor.ModelCreator.Chart
{
    internal sealed class OxyPlotController : PlotController
    {
        private readonly IEventRegistry eventRegistry;
        private readonly IMaskPointManager maskPointManager;
        private readonly IModelPointManager modelPointManager;

        public OxyPlotController(IModelPointManager modelPointManager, IMaskPointManager maskPointManager,
                                 IEventRegistry eventRegistry)
        {
            this.modelPointManager = modelPointManager;
            this.maskPointManager = maskPointManager;
            // The handler reads PlotModel only when the mask list changes, by which time the next
            // line has assigned it.
            maskPointManager.PointList.CollectionChanged += (s, e) => PlotModel.InvalidatePlot(true);
            PlotModel = new OxyPlotModel(modelPointManager, maskPointManager, eventRegistry);
            TotalModelPointsCount = new NotifyingProperty<int>() {Value = 0};
            TotalBasePointsCount = new NotifyingProperty<int>() {Value = 0};
            BindLeftMouseClick();
            BindRightMouseClick();
            modelPointManager.PointList.CollectionChanged += ModelPointList_CollectionChanged;
            // Called once with null arguments to fill both counters from points the manager
            // already holds.
            ModelPointList_CollectionChanged(null, null);
            this.eventRegistry = eventRegistry;
        }

        public OxyPlotModel PlotModel { get; }

        public NotifyingProperty<int> TotalBasePointsCount
        {
            get;
            private set;
        }

        public NotifyingProperty<int> TotalModelPointsCount
        {
            get;
            private set;
        }

        private void BindLeftMouseClick()
        {
            this.BindMouseDown(OxyMouseButton.Left,
                               new DelegatePlotCommand<OxyMouseDownEventArgs>((view, controller, args) => LeftMouseClick(args)));
        }

        private void BindRightMouseClick()
        {
            this.BindMouseDown(OxyMouseButton.Right,
                               new DelegatePlotCommand<OxyMouseDownEventArgs>((view, controller, args) => RightMouseClick(args)));
        }

        /// <summary>
        /// Uses the axis with Maximum 360 as horizontal and the one with Maximum 90, such as
        /// OxyPlotElAxis, as vertical; First throws InvalidOperationException if either is missing.
        /// </summary>
        private Point GetClickLocation(OxyMouseDownEventArgs args)
        {
            ScreenPoint point = args.Position;
            DataPoint convertedToCartesianPoint = Axis.InverseTransform(point,
                                                                        PlotModel.Axes.Where(a => a.Maximum.Equals(360))
                                                                            .First(),
                                                                        PlotModel.Axes.Where(a => a.Maximum.Equals(90)).First());
            return new Point(convertedToCartesianPoint.X, convertedToCartesianPoint.Y);
        }

        /// <summary>
        /// In mask-edit mode every left click adds a mask point, even over an existing point.
        /// </summary>
        private void LeftMouseClick(OxyMouseDownEventArgs args)
        {
            if(PlotModel.EditMaskPoints)
            {
                maskPointManager.AddNewPoint(GetClickLocation(args));
                return;
            }

            AddOrToggleModelPoint(args);
        }

        /// <summary>
        /// Removes what was right-clicked when it fits the current edit mode, otherwise opens the
        /// context menu. Example: in mask mode a hit on the mask series removes the mask point at
        /// the hit index, while a hit on a model point opens the menu.
        /// </summary>
        private void RightMouseClick(OxyMouseDownEventArgs args)
        {
            if(!PlotModel.EditMaskPoints && args.HitTestResult == null)
            {
                ShowContextMenu();
                return;
            }

            if(PlotModel.EditMaskPoints)
            {
                if(args.HitTestResult == null || !IsHittingMask(args))
                {
                    ShowContextMenu();
                    return;
                }

                maskPointManager.RemovePoint(args.HitTestResult.Index);
                return;
            }

            // HitTestResult is not null here, because the first branch handled a null hit outside
            // mask mode.
            if(IsHittingMask(args) || args.HitTestResult.Item is not ModelPoint point)
            {
                ShowContextMenu();
            }
            else
            {
                RemoveModelPoint(point);
            }
        }

        /// <summary>
        /// True when the hit element's ToString() text equals the full name of
        /// OxyPlotMaskAreaSeries, ignoring case; a null hit gives false.
        /// </summary>
        private static bool IsHittingMask(OxyMouseDownEventArgs args)
        {
            HitTestResult hitResult = args.HitTestResult;
            return hitResult != null &&
                   hitResult.Element.ToString().Equals(typeof(OxyPlotMaskAreaSeries).FullName,
                                                       StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsHittingMaskSeries(HitTestResult hitResult)
        {
            return hitResult != null && hitResult.Element.ToString().Equals(typeof(OxyPlotMaskAreaSeries).FullName,
                                                                                               StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Empty space adds a model point; a ModelPoint on a scatter series whose Title is not "1"
        /// flips its type; a mask series hit does nothing; any other hit, including a series titled
        /// "1", adds a point.
        /// </summary>
        private void AddOrToggleModelPoint(OxyMouseDownEventArgs args)
        {
            Point clickLocation = GetClickLocation(args);

            if(args.HitTestResult == null)
            {
                modelPointManager.AddNewPoint(clickLocation);
                return;
            }

            if(args.HitTestResult.Element.ToString().Equals(typeof(OxyPlotPointScatterSeries).FullName,
                                                            StringComparison.OrdinalIgnoreCase) &&
               !"1".Equals(((OxyPlotPointScatterSeries) args.HitTestResult.Element).Title) && args.HitTestResult.Item is ModelPoint point)
            {
                ToggleIsBasePoint(point);
                return;
            }

            if(!IsHittingMaskSeries(args.HitTestResult))
            {
                modelPointManager.AddNewPoint(clickLocation);
            }
        }

        /// <summary>
        /// Recounts from the manager instead of reading e, so the null arguments from the
        /// constructor work.
        /// </summary>
        private void ModelPointList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            TotalModelPointsCount.Value = modelPointManager.PointList.Count;
            TotalBasePointsCount.Value = modelPointManager.GetPointCount(ModelPointType.BasePoint);
            PlotModel.InvalidatePlot(true);
        }

        private void RemoveModelPoint(ModelPoint point)
        {
            modelPointManager.RemovePoint(point);
        }

        private void ShowContextMenu()
        {
            eventRegistry.CreateEvent(new ChartEvent("OPEN CONTEXT MENU"));
        }

        private void ToggleIsBasePoint(ModelPoint point)
        {
            modelPointManager.TogglePointType(point);
        }
    }
}
