/*
 * Exposes the chart's plot controller and model to the view, along with the active profile's model
 * and mask point-file names and a toggle for point numbers. The constructor subscribes to profile
 * events so the names refresh when a profile is made active or updated. It also writes the toggle
 * into the app settings and announces it as a chart event, once at start and again on every
 * change.
 */
using Norvetor.ModelCreator.Chart;
using Norvetor.ModelCreator.Core.DependencyInjection;
using Norvetor.ModelCreator.Core.Eventing;
using Norvetor.ModelCreator.Core.EquipmentProfiles;
using Norvetor.ModelCreator.Core.Utilities;
using Norvetor.ModelCreator.Properties;
using Norvetor.ModelCreator.Settings;
using OxyPlot;
using System;

namespace Norvetor.ModelCreator.ViewModels
{
	internal sealed class OxyPlotViewModel
	{
		public NotifyingProperty<string> ActiveProfileMaskName { get; private set; }
		public NotifyingProperty<string> ActiveProfileModelName { get; private set; }
		private IProfileManager profileManager;
		public PlotController PlotController { get; }
		public PlotModel PlotModel { get; }
		/// <summary>
		/// Starts from the stored setting, which is read only once here, when the property is
		/// initialised.
		/// </summary>
		public NotifyingProperty<bool> ShowPointNumbers { get; } = new NotifyingProperty<bool> { Value = AppSettings.ShowPointNumber };

		public OxyPlotViewModel(IProfileManager profileManager, OxyPlotController plotController)
		{
			ActiveProfileMaskName = new NotifyingProperty<string> { Value = string.Empty };
			ActiveProfileModelName = new NotifyingProperty<string> { Value = string.Empty };
			this.profileManager = profileManager;
			PlotController = plotController;
			PlotModel = plotController.PlotModel;
			SubscribeToEvents();
			ShowPointNumbers.PropertyChanged += (s, e) => SendShowPointNumbers();
			// Called once directly because the handler above only fires on later changes, so the
			// chart's label state matches the stored setting from the start.
			SendShowPointNumbers();
		}

		private void SendShowPointNumbers()
		{
			AppSettings.ShowPointNumber = ShowPointNumbers.Value;
			IoC.Get<IEventRegistry>().CreateEvent(new ChartEvent(ShowPointNumbers.Value ? Strings.ShowLabels : Strings.HideLabels));
		}

		private void ProfileEventHandler(ProfileEvent e)
		{
			// The message is compared ignoring case, and any other profile message leaves the
			// names as they are.
			if (ProfileEvents.SET_ACTIVE_PROFILE.Equals(e.Message, StringComparison.OrdinalIgnoreCase) || ProfileEvents.UPDATE.Equals(e.Message, StringComparison.OrdinalIgnoreCase))
			{
				SetMaskAndModelNames();
			}
		}

		private void SetMaskAndModelNames()
		{
			// With no active profile both names become null rather than the empty strings set in
			// the constructor.
			ActiveProfileModelName.Value = profileManager.ActiveProfile?.ModelPointFile.GetPointFileName();
			ActiveProfileMaskName.Value = profileManager.ActiveProfile?.MaskPointFile.GetPointFileName();
		}

		private void SubscribeToEvents()
		{
			IoC.Get<IEventRegistry>().RegisterEventConsumer<ProfileEvent>(ProfileEventHandler);
		}
	}
}
