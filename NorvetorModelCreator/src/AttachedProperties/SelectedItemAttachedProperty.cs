/*
 * Attached property; a change on a DataGrid that has a selection queues a deferred scroll that,
 * after a layout pass, brings the selected row into view, or the first row if the selection was
 * cleared in the meantime.
 */
using Norvetor.ModelCreator.Core.MountControl;
using System.Windows;
using System.Windows.Controls;

namespace Norvetor.ModelCreator.AttachedProperties
{
	/// <summary>
	/// Присоединённое свойство выбранного объекта.
	/// </summary>
	internal static class SelectedItemAttachedProperty
	{
		public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.RegisterAttached("SelectedItem",
			typeof(ModelPointInformation), typeof(SelectedItemAttachedProperty), new PropertyMetadata(null, OnSelectedItemChanged));

		internal static ModelPointInformation GetSelectedItem(DependencyObject target)
		{
			return (ModelPointInformation) target.GetValue(SelectedItemProperty);
		}

		internal static void SetSelectedItem(DependencyObject target, ModelPointInformation value)
		{
			target.SetValue(SelectedItemProperty, value);
		}

		private static void OnSelectedItemChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// Targets that are not a DataGrid, and grids with no selection when the value changes,
			// are ignored.
			if (sender is DataGrid grid && grid.SelectedItem != null)
			{
				// The work runs later through the dispatcher; UpdateLayout then generates the rows
				// so that ScrollIntoView can find the item.
				grid.Dispatcher.InvokeAsync(() =>
				{
					grid.UpdateLayout();

					if (grid.SelectedItem == null && grid.Items.Count > 0)
					{
						grid.ScrollIntoView(grid.Items[0]);
					}
					else
					{
						if (grid.SelectedItem == null)
						{
							return;
						}

						grid.ScrollIntoView(grid.SelectedItem);
					}
				});
			}
		}
	}
}
