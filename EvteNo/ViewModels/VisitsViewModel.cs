/*
 * Loads visits for the visits page, groups them by day and exposes busy and empty states.
 * Initialization and refresh load with the filter saved in settings as XML, while messenger
 * searches pass their own filter. Every load takes a sequence number from _lastLoad and drops its
 * result when a newer load has started. Every change to bound properties goes through the UI
 * dispatcher, and a static extension supplies the day key used for grouping.
 */
using EvteNo.Core.Abstractions;
using EvteNo.Core.DataServices.Interfaces;
using EvteNo.Core.Helpers;
using EvteNo.Core.Models;
using EvteNo.Core.Models.Visits;
using EvteNo.Core.Services;
using EvteNo.Core.Services.Base;
using EvteNo.Core.ViewModels;
using EvteNo.Resx;
using MvvmHelpers;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Constants = EvteNo.Core.Common.Application.Constants;

namespace EvteNo.ViewModels;

public class VisitsViewModel : ViewModelBase
{
	private readonly IVisitsService _visitsService;
	private readonly IProfileService _profileService;

	// Lista original para filtrar lógica interna
	private ObservableRangeCollection<Visit> _visits = new ObservableRangeCollection<Visit>();

	// Lista agrupada por día para la vista
	private ObservableRangeCollection<Grouping<string, Visit>> _visitsGrouped = new();

	private bool _noVisitsFound;
	private bool _isRegisterMessage;
	/// <summary>
	/// Number of the latest load started; only the load holding this number may fill the lists.
	/// </summary>
	private int _lastLoad;

	public VisitsViewModel(
		IVisitsService visitsService,
		IProfileService profileService,
		IDialogService dialogService,
		INavigationService navigationService, IUiDispatcher uiDispatcher)
		: base(dialogService, navigationService, uiDispatcher)
	{
		Title = AppResources.VisitsTitlePage;
		_visitsService = visitsService;
		_profileService = profileService;

		AppMessenger.VisitsSearch += OnVisitsSearch;
	}

	#region Methods

	public override async Task InitializeAsync(object navigationData)
	{
		await LoadDataAsync();
	}

	/// <summary>
	/// Fired by the messenger; the returned task is not awaited, so overlapping searches can finish
	/// in any order, and only the last one started fills the list.
	/// </summary>
	private void OnVisitsSearch(VisitFilter filter)
	{
		LoadDataAsync(filter);
	}

	#endregion

	#region Commands

	public ICommand RefreshCommand => new AsyncCommand(_ => OnRefreshVisitsAsync());

	Task OnRefreshVisitsAsync()
	{
		return LoadDataAsync();
	}

	public ICommand FilterCommand => new AsyncCommand(async _ =>
	{
		Trace.WriteLine("[VisitsVM] FilterCommand tapped!");
		await OnFilterVisitsAsync();
	});

	async Task OnFilterVisitsAsync()
	{
		Trace.WriteLine("[VisitsVM] Filter button tapped -> navigating to FilterVisitsPage");
		_isRegisterMessage = true;

		// IMPORTANTE: utiliza el ViewModel y no la ruta
		await Ui.RunOnUiAsync(() => NavigationService.NavigateToAsync<FilterVisitsViewModel>());
	}

	public ICommand VisitSelectedCommand => new AsyncCommand<Visit>(OnVisitSelectedAsync);

	async Task OnVisitSelectedAsync(Visit visit)
	{
		if (visit == null) return;

		// NavigationService wraps the visit under NavigationKeys.Data, since a visit is not a
		// dictionary.
		await Ui.RunOnUiAsync(() => NavigationService.NavigateToAsync<VisitDetailsViewModel>(visit));
	}

	#endregion

	#region Data

	async Task LoadDataAsync()
	{
		// Carga visitas con el filtro guardado (o por defecto si no hay)
		VisitFilter filter = null;

		var visitFilter = Settings.VisitFilter;
		// An empty or missing saved filter leaves filter null, and null is passed to the service
		// unchanged.
		if (!String.IsNullOrEmpty(visitFilter))
		{
			filter = XmlSerializationHelper.LoadFromXml<VisitFilter>(visitFilter);
		}

		await LoadDataAsync(filter);
	}

	async Task LoadDataAsync(VisitFilter filter)
	{
		// With loads 1 and 2 both started, load 1 finishing late sees _lastLoad at 2 and returns
		// early; its finally block still sets IsBusy to false.
		var load = ++_lastLoad;
		try
		{
			await Ui.RunOnUiAsync(() =>
			{
				IsBusy = true;
				NoVisitsFound = false;
			});

			// A null result becomes an empty list, so the empty state is shown instead of an
			// error.
			var visitsList = (await _visitsService.GetVisits(filter))?.ToList() ?? new List<Visit>();
			if (load != _lastLoad) return;

			// Re-agrupar por día (yyyy-MM-dd) y ordenar por hora
			var grouped = visitsList
				.GroupBy(v => v.GetGroupKey())                            // helper internal (ver abajo)
				.Select(g => new Grouping<string, Visit>(g.Key, g.OrderBy(v => v.StartTime)))
				.ToList();

			// Actualiza colecciones y título en UI
			await Ui.RunOnUiAsync(() =>
			{
				Visits.ReplaceRange(visitsList);
				VisitsGrouped.ReplaceRange(grouped);

				// The title is the center description followed by the visit count, so twelve
				// visits end the title with "(12)".
				Title = $"{_profileService.GetCurrentCenterDescription().ToProper()} ({Visits.Count})";
				NoVisitsFound = VisitsGrouped.Count == 0;
			});
		}
		catch (ServiceAppException ex)
		{
			await Ui.RunOnUiAsync(() => DialogService.ShowAlertAsync(ex.Message, AppResources.MessageTitleError, AppResources.MessageOkError));
		}
		catch (Exception ex)
		{
			// Other failures show the whole exception text, stack trace included, after an "Error
			// in:" prefix.
			await Ui.RunOnUiAsync(() => DialogService.ShowAlertAsync($"Error in: {ex}", AppResources.MessageTitleError, AppResources.MessageOkError));
		}
		finally
		{
			await Ui.RunOnUiAsync(() => IsBusy = false);
		}
	}

	#endregion

	#region Properties

	public ObservableRangeCollection<Visit> Visits
	{
		get => _visits;
		set
		{
			_visits = value;
			RaisePropertyChanged(() => Visits);
		}
	}

	public ObservableRangeCollection<Grouping<string, Visit>> VisitsGrouped
	{
		get => _visitsGrouped;
		set
		{
			_visitsGrouped = value;
			RaisePropertyChanged(() => VisitsGrouped);
		}
	}

	public bool NoVisitsFound
	{
		get => _noVisitsFound;
		set
		{
			_noVisitsFound = value;
			RaisePropertyChanged(() => NoVisitsFound);
		}
	}

	#endregion
}


static class VisitGroupingExtensions
{
	public static string GetGroupKey(this Visit v)
	{
		// A visit without a start time falls under the current date; the time is converted with
		// ToSpainTimeZone before the yyyy-MM-dd key is formatted.
		var dt = (v.StartTime ?? DateTime.Now).ToSpainTimeZone(true);
		return dt.ToString("yyyy-MM-dd");
	}
}
