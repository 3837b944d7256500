using System.Windows;
using Norvetor.ModelCreator.Windows;

namespace Norvetor.ModelCreator.ContextMenuItem;

internal sealed class CustomizationContextMenu : AbstractMenuItem
{
    protected override void Execute(object sender, RoutedEventArgs e)
    {
        new CustomizationWindow().ShowDialog();
    }
}
