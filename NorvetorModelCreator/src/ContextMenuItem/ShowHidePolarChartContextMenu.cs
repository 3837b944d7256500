/*
 * Context menu entry that toggles the polar chart window: one choice opens a new window, the next
 * closes it if still visible.
 */
using System.Windows;
using Norvetor.ModelCreator.Chart;
using Norvetor.ModelCreator.Windows;

namespace Norvetor.ModelCreator.ContextMenuItem;

internal sealed class ShowHidePolarChartContextMenu : AbstractMenuItem
{
    public ShowHidePolarChartContextMenu()
        : base(ChartResources.ShowHidePolarChart)
    {
    }

    private PolarChartWindow? polarChart;

    protected override void Execute(object sender, RoutedEventArgs e)
    {
        // A window the user already closed is not visible, so a fresh one is opened instead.
        if (polarChart is not null && polarChart.IsVisible)
        {
            polarChart.Close();
            polarChart = null;
            return;
        }

        polarChart = new PolarChartWindow();
        polarChart.Show();
    }
}
