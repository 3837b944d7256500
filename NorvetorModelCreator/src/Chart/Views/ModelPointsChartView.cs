using System.Windows.Controls;

// ReSharper disable once CheckNamespace
namespace Norvetor.ModelCreator.Chart.Views
{
	/// <summary>
	/// Interaction logic for ModelPointsChartView.xaml.
	/// </summary>
	internal partial class ModelPointsChartView
	{
		/// <summary>
		/// Инициализирует новый экземпляр <see cref="ModelPointsChartView"/>.
		/// </summary>
		public ModelPointsChartView()
		{
			InitializeComponent();
		}
	}
}
