/*
 * Shows a LogViewModel in a window that is hidden rather than closed. Both the close button and a
 * close request go to HideWindow, which posts a LogEvent to the event registry. Tab changes become
 * a filter string for the view model, and the log list stays pinned to the top as entries arrive,
 * if it is already there.
 */
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Markup;
using System.Windows.Threading;
using Norvetor.ModelCreator.Core.DependencyInjection;
using Norvetor.ModelCreator.Core.Eventing;
using Norvetor.ModelCreator.Core.ViewModels;
using Norvetor.ModelCreator.Settings;
using Point = System.Windows.Point;
using LineSeries = OxyPlot.Series.LineSeries;
using Norvetor.ModelCreator.Utilities;

namespace Norvetor.ModelCreator.Windows
{
    public partial class LogWindow : Window
    {
        private LogViewModel viewModel;

        internal LogWindow(LogViewModel model)
        {
            InitializeComponent();
            DataContext = model;
            this.CenterIfNeeded(AppSettings.LogWindowTop, AppSettings.LogWindowLeft);
            viewModel = model;
        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            HideWindow();
        }

        private void Customize_Click(object sender, RoutedEventArgs e)
        {
            var window = new CustomizationWindow();
            window.ShowDialog();
        }

        private void HideWindow()
        {
            IoC.Get<IEventRegistry>().CreateEvent(new LogEvent("Closing log window."));
        }

        private void lbLog_Loaded(object sender, RoutedEventArgs e)
        {
            var listBox = (ListBox)sender;

            ((LogViewModel)DataContext).FilteredLogView.CollectionChanged += (s, _) =>
            {
                // The ListBox template's first visual child must be a Decorator holding the
                // ScrollViewer; with any other template these checks fail and nothing happens.
                if (VisualTreeHelper.GetChild(listBox, 0) is Decorator border)
                {
                    if (border.Child is ScrollViewer scroll)
                    {
                        // Only a view already at the top is held there after a change; a user
                        // scrolled further down keeps their position.
                        if (scroll.VerticalOffset == 0)
                            scroll.ScrollToVerticalOffset(0);
                    }
                }
            };
        }

        private void SelectedTabChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged bubbles up from inner selectors such as the log list, so only
            // events raised by a TabControl change the filter.
            if (e.Source is TabControl tc)
            {
                e.Handled = true;
                viewModel.SetLogViewFilter(tc.SelectedValue.ToString());
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Cancelling keeps this window instance alive; the close request becomes the same
            // event the close button raises.
            e.Cancel = true;
            HideWindow();
        }
    }
}
