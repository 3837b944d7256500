/*
 * Context menu entry labelled from the Customization resource; choosing it opens a new
 * CustomizationWindow as a modal dialog.
 */
using System.Windows;
using Norvetor.ModelCreator.Chart;
using Norvetor.ModelCreator.Windows;

namespace Norvetor.ModelCreator.ContextMenuItem;

internal sealed class CustomizationContextMenu : AbstractMenuItem
{
    public CustomizationContextMenu()
        : base(ChartResources.Customization)
    {
    }

    protected override void Execute(object sender, RoutedEventArgs e)
    {
        new CustomizationWindow().ShowDialog();
    }
}
