using System.Runtime.CompilerServices;
using OxyPlot;

namespace Norvetor.ModelCreator.Chart
{
	internal enum OxyPlotPointSeries
	{
		BasePoints,
		RefinementPoints,
		BasePointsNext,
		RefinementPointsNext,
		BasePointsSolveFailed,
		RefinementPointsSolveFailed,
		BasePointsSolveSuccessful,
		RefinementPointsSolveSuccessful,
		[SeriesDetails("#BBA75707", "#FFFFFFFF", 2, "Mask")]
		MaskPoint,
		[SeriesDetails("#FFFFFFFF", "#FFFFFFFF", 3, "Telescope", MarkerType.Cross)]
		MountPosition
	}
}
