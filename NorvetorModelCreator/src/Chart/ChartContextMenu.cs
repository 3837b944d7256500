/*
 * Builds the whole chart context menu in its constructor and resolves every command item from the
 * IoC container. The menu holds a model points submenu (load, save, clear), a mask points submenu
 * (load, save, clear), the polar chart toggle, a separator, and the customization entry.
 */
using System.Windows;
using System.Windows.Controls;
using Norvetor.ModelCreator.ContextMenuItem;
using Norvetor.ModelCreator.Core.DependencyInjection;

namespace Norvetor.ModelCreator.Chart
{
    /// <summary>
    ///     The context menu of the chart.
    /// </summary>
    internal sealed class ChartContextMenu : ContextMenu
    {
        /// <summary>
        /// Resolved in the constructor before AddPolarChartEntry reads it, which adds this same
        /// instance to the menu.
        /// </summary>
        private ShowHidePolarChartContextMenu polarChartContextMenu;

        public ChartContextMenu()
        {
            polarChartContextMenu = IoC.Get<ShowHidePolarChartContextMenu>();
            // The order of these calls sets the order of the entries in the menu, so reordering
            // the calls reorders the menu.
            AddModelEntries();
            AddMaskEntries();
            AddPolarChartEntry();
            Items.Add(new Separator());
            AddCustomizationEntry();
        }

        private void AddCustomizationEntry()
        {
            Items.Add(IoC.Get<CustomizationContextMenu>());
        }

        private void AddMaskEntries()
        {
            // A plain MenuItem that only groups the three mask commands as a submenu and has no
            // Click handler of its own.
            var menuItem = new MenuItem
            {
                Header = ChartResources.MaskPoints,
                Name = ChartResources.MaskPointsName
            };

            menuItem.Items.Add(IoC.Get<LoadMaskPointsContextMenu>());
            menuItem.Items.Add(IoC.Get<SaveMaskPointsContextMenu>());
            menuItem.Items.Add(IoC.Get<ClearMaskPointsContextMenu>());

            Items.Add(menuItem);
        }

        private void AddModelEntries()
        {
            var menuItem = new MenuItem
            {
                Header = ChartResources.ModelPoints,
                Name = ChartResources.ModelPointsName
            };

            menuItem.Items.Add(IoC.Get<LoadModelPointsContextMenu>());
            menuItem.Items.Add(IoC.Get<SaveModelPointsContextMenu>());
            menuItem.Items.Add(IoC.Get<ClearModelPointsContextMenu>());

            Items.Add(menuItem);
        }

        private void AddPolarChartEntry()
        {
            Items.Add(polarChartContextMenu);
        }
    }
}
