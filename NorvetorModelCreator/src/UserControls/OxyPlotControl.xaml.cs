/*
 * Code-behind for a chart control that takes its view model from the IoC container and opens a
 * context menu when a matching chart event arrives. The constructor creates the menu before
 * subscribing, so the handler can always open it.
 */
using Norvetor.ModelCreator.Chart;
using Norvetor.ModelCreator.Core;
using Norvetor.ModelCreator.Core.DependencyInjection;
using Norvetor.ModelCreator.Core.Eventing;
using Norvetor.ModelCreator.ViewModels;

using System;
using System.Windows;
using System.Windows.Controls;

namespace Norvetor.ModelCreator.UserControls
{
    /// <summary>
    /// Interaction logic for OxyPlotControl.xaml
    /// </summary>
    public partial class OxyPlotControl : UserControl
    {
        private readonly ChartContextMenu contextMenu;

        public OxyPlotControl()
        {
            contextMenu = new ChartContextMenu();
            InitializeComponent();

            DataContext = IoC.Get<OxyPlotViewModel>();
            SubscribeToEvents();
        }

        private void ChartEventHandler(ChartEvent e)
        {
            // The message is compared case-insensitively, so any casing of the context-menu name
            // opens the menu; other chart events are ignored.
            if (ChartNames.CHART_CONTEXT_MENU_NAME.Equals(e.Message, StringComparison.OrdinalIgnoreCase))
            {
                contextMenu.IsOpen = true;
            }
        }

        private void SubscribeToEvents()
        {
            IEventRegistry eventRegistry = IoC.Get<IEventRegistry>();
            // The handle returned by the registration is discarded.
            _ = eventRegistry.RegisterEventConsumer<ChartEvent>(ChartEventHandler);
        }
    }
}
