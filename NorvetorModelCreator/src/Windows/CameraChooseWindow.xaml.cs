/*
 * Window that resolves a camera-chooser view model from the container, seeds it with the caller's
 * existing selection, binds it, and hands the chosen camera model back through
 * GetSelectedCameraModel.
 */
using Norvetor.ModelCreator.Core.DependencyInjection;
using Norvetor.ModelCreator.Core.Utilities;
using Norvetor.ModelCreator.Core.ViewModels;
using System.Windows;

namespace Norvetor.ModelCreator.Windows
{
	public partial class CameraChooseWindow : Window, ICloseable
	{
		private readonly CameraChooserViewModel viewModel;

		public CameraChooseWindow(string existingSelection)
		{
			InitializeComponent();
			viewModel = IoC.Get<CameraChooserViewModel>();
			// The selection is seeded before DataContext is set, so bindings first read the
			// existing selection.
			viewModel.SetLastModelSelection(existingSelection);
			DataContext = viewModel;
		}

		public string GetSelectedCameraModel() => viewModel.SelectedCameraModel;

		void ICloseable.Close() => Close();
	}
}
