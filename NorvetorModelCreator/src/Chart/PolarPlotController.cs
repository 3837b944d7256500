/*
 * Turns mouse clicks on the model-point polar chart into point edits. A left click on empty space
 * adds a point at the clicked position, a left click on a model point in the point scatter series
 * toggles its type, and a right click on a model point removes it. Every change goes through the
 * injected point manager, and the chart comes from the container.
 */
namespace Norvetor.ModelCreator.Chart {
	using Core.DependencyInjection;
	using System;
	using System.Linq;
	using System.Windows;
	using Core.Points;
	using OxyPlot.Axes;
	using OxyPlot;

	internal sealed class PolarPlotController : PlotController {
		private readonly IModelPointManager pointManager;
		private readonly PolarPlotModel plotModel;

		public PolarPlotController(IModelPointManager pointManager) {
			BindLeftMouseClick();
			BindRightMouseClick();
			this.pointManager = pointManager;
			plotModel = IoC.Get<PolarPlotModel>();
		}

		//Properties
		public PolarPlotModel PlotModel => plotModel;

		/// <summary>
		/// A hit on a model point in any other kind of element does nothing, because only the
		/// type-name match toggles.
		/// </summary>
		void AddOrToggleModelPoint(OxyMouseDownEventArgs args) {
			var clickLocation = GetClickLocation(args);
			if(args.HitTestResult?.Item is ModelPoint point) {
				if(args.HitTestResult.Element.ToString()
					.Equals(typeof(OxyPlotPointScatterSeries).FullName, StringComparison.OrdinalIgnoreCase)) ToggleIsBasePoint(point);
			} else {
				pointManager.AddNewPoint(clickLocation);
			}
		}
		void BindLeftMouseClick() => this.BindMouseDown(OxyMouseButton.Left, new DelegatePlotCommand<OxyMouseDownEventArgs>(
			(view, controller, args) => LeftMouseClick(args)));
		void BindRightMouseClick() => this.BindMouseDown(OxyMouseButton.Right, new DelegatePlotCommand<OxyMouseDownEventArgs>(
			(view, controller, args) => RightMouseClick(args)));
		System.Windows.Point GetClickLocation(OxyMouseDownEventArgs args) {
			var dataPoint = Axis.InverseTransform(args.Position,
				PlotModel.Axes.Where(a => a.Maximum.Equals(90d)).First(),
				PlotModel.Axes.Where(a => a.Maximum.Equals(360d)).First());

			// Treats the angle as radians, converts it to degrees folded into 0–360, and turns the
			// magnitude into 90 minus it: an angle of -π/2 with magnitude 30 gives (270, 60).
			return new System.Windows.Point((dataPoint.Y * 180 / Math.PI % 360 + 360) % 360, 90 - dataPoint.X);
		}
		void LeftMouseClick(OxyMouseDownEventArgs args) => AddOrToggleModelPoint(args);
		void RemoveModelPoint(ModelPoint point) => pointManager.RemovePoint(point);
		void RightMouseClick(OxyMouseDownEventArgs args) {
			if(args.HitTestResult?.Item is ModelPoint point)
				RemoveModelPoint(point);
		}
		void ToggleIsBasePoint(ModelPoint point) => pointManager.TogglePointType(point);
	}
}
