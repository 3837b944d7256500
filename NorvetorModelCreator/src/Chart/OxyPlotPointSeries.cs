/*
 * Lists each series the model-point polar chart draws, each tagged with the SeriesDetails the
 * chart reads when it builds that series, including the point type and state the series filters
 * on.
 */
using Norvetor.ModelCreator.Core.Points;
using OxyPlot;

namespace Norvetor.ModelCreator.Chart
{
	/// <summary>
	/// Order matters: the chart adds series in this order and skips MaskPoint, so the first eight
	/// values double as indexes into its Series list and MountPosition lands at index 8.
	/// </summary>
	internal enum OxyPlotPointSeries
	{
		[SeriesDetails("#FF1E90FF", "#FF1E90FF", 1, "Base", ModelPointType.BasePoint, ModelPointState.Unsolved)]
		BasePoints,
		[SeriesDetails("#FFFFA500", "#FFFFA500", 1, "Refinement", ModelPointType.RefinementPoint, ModelPointState.Unsolved)]
		RefinementPoints,
		[SeriesDetails("#FF1E90FF", "#FFFFFF00", 2, "", ModelPointType.BasePoint, ModelPointState.Next)]
		BasePointsNext,
		[SeriesDetails("#FFFFA500", "#FFFFFF00", 2, "", ModelPointType.RefinementPoint, ModelPointState.Next)]
		RefinementPointsNext,
		[SeriesDetails("#FF1E90FF", "#FFFF0000", 2, "", ModelPointType.BasePoint, ModelPointState.SolveFailed)]
		BasePointsSolveFailed,
		[SeriesDetails("#FFFFA500", "#FFFF0000", 2, "", ModelPointType.RefinementPoint, ModelPointState.SolveFailed)]
		RefinementPointsSolveFailed,
		[SeriesDetails("#FF1E90FF", "#FF00FF00", 2, "", ModelPointType.BasePoint, ModelPointState.SolveSuccessful)]
		BasePointsSolveSuccessful,
		[SeriesDetails("#FFFFA500", "#FF00FF00", 2, "", ModelPointType.RefinementPoint, ModelPointState.SolveSuccessful)]
		RefinementPointsSolveSuccessful,
		/// <summary>
		/// Carries no point type or state; the model-point chart skips it when building series.
		/// </summary>
		[SeriesDetails("#BBA75707", "#FFFFFFFF", 2, "Mask")]
		MaskPoint,
		[SeriesDetails("#FFFFFFFF", "#FFFFFFFF", 3, "Telescope", MarkerType.Cross)]
		MountPosition
	}
}
