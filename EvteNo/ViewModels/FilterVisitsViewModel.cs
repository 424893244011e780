/*
 * Lets the user pick a center with its agenda and a start and end date-time, restores the last
 * choice, and hands a checked filter to the rest of the app. The constructor loads the centers
 * from the authentication service. It then seeds the selection from the XML filter stored in
 * Settings, or from the current portal, center and agenda when nothing is stored. Dates and times
 * are kept as separate bindable pairs and are joined only when read. The filter command checks
 * them, writes the filter back to Settings, publishes it through AppMessenger and navigates back;
 * the reset command restores the default range.
 */
using EvteNo.Core.Abstractions;
using EvteNo.Core.DataServices.Interfaces;
using EvteNo.Core.Helpers;
using EvteNo.Core.Models;
using EvteNo.Core.Models.Visits;
using EvteNo.Core.Services;
using EvteNo.Core.Services.Base;
using EvteNo.Core.ViewModels;
using MvvmHelpers;
using System.Windows.Input;

namespace EvteNo.ViewModels;

public class FilterVisitsViewModel
	: ViewModelBase
{
	/// <summary>
	/// Filled in place by ReplaceRange in InitFilterVisits, so bindings keep the same collection
	/// instance.
	/// </summary>
	private ObservableRangeCollection<Center> _customCenters = new ObservableRangeCollection<Center>();
	/// <summary>
	/// Built on first read and cached in _filterCommand, so every read returns the same command.
	/// </summary>
	public ICommand FilterCommand =>
		_filterCommand ??= new AsyncCommand(async () => await OnFilterVisitsAsync());

	readonly IAuthenticationService _authenticationService;
	public ObservableRangeCollection<Center> CustomCenters
	{
		get => _customCenters;
		set
		{
			_customCenters = value;
			RaisePropertyChanged(() => CustomCenters);
		}
	}
	
	ICommand? _filterCommand;
	Center? _selectedCenter;
	/// <summary>
	/// These defaults run from today at midnight to one month later at 23:59:59, and
	/// InitFilterVisits overwrites all four.
	/// </summary>
	DateTime _selectedStartDate = DateTime.Today;
	TimeSpan _selectedStartTime = TimeSpan.Zero;
	DateTime _selectedEndDate = DateTime.Today.AddMonths(1);
	TimeSpan _selectedEndTime  = new TimeSpan(23,59,59);
	public Center? SelectedCenter
	{
		get => _selectedCenter;
		set
		{
			_selectedCenter = value;
			RaisePropertyChanged(() => SelectedCenter);
		}
	}
	public DateTime SelectedStartDate
	{
		get => _selectedStartDate;
		set
		{
			_selectedStartDate = value;
			RaisePropertyChanged(() => SelectedStartDate);
		}
	}
	public TimeSpan SelectedStartTime
	{
		get => _selectedStartTime;
		set
		{
			_selectedStartTime = value;
			RaisePropertyChanged(() => SelectedStartTime);
		}
	}
	public DateTime SelectedEndDate
	{
		get => _selectedEndDate;
		set
		{
			_selectedEndDate = value;
			RaisePropertyChanged(() => SelectedEndDate);
		}
	}
	public TimeSpan SelectedEndTime
	{
		get => _selectedEndTime;
		set
		{
			_selectedEndTime = value;
			RaisePropertyChanged(() => SelectedEndTime);
		}
	}

	/// <summary>
	/// Adds the time of day to the date, so today plus 09:30 gives today at 09:30.
	/// </summary>
	DateTime SelectedStartDateTime => SelectedStartDate.Add(SelectedStartTime);
	DateTime SelectedEndDateTime => SelectedEndDate.Add(SelectedEndTime);

	public FilterVisitsViewModel(
		IAuthenticationService authenticationService,
		IDialogService dialogService,
		INavigationService navigationService,
		IUiDispatcher uiDispatcher)
		: base(dialogService, navigationService, uiDispatcher)
	{
		_authenticationService = authenticationService;

		InitFilterVisits();
	}

	async Task OnFilterVisitsAsync()
	{
		var center = SelectedCenter;
		// Both a missing center and a center without an agenda are rejected, because the filter
		// needs the agenda id.
		if (center?.Agenda is null)
		{
			await Ui.RunOnUiAsync(() => DialogService.ShowAlertAsync("Error", "Selecciona un centro y una agenda válidos.", "OK"));
			return;
		}

		// Equal values pass because Compare returns 0; with the same day, 09:30 to 09:30 is
		// accepted, while 09:30 to 09:00 shows the date alert.
		if (DateTime.Compare(SelectedStartDateTime, SelectedEndDateTime) <= 0)
		{
			VisitFilter filter = new VisitFilter()
			{
				IdPortal = center?.Portal ?? string.Empty,
				IdCenter = center?.Id ?? string.Empty,
				IdAgenda = center?.Agenda.Id ?? string.Empty,
				StartTime = SelectedStartDateTime,
				EndTime = SelectedEndDateTime,
			};

			// Saved so that the next InitFilterVisits restores this choice.
			Settings.VisitFilter = XmlSerializationHelper.GetXml(filter, null);

			// Published before navigating back, so listeners receive the new filter while this
			// page is still open.
			AppMessenger.PublishVisitsSearch(filter);

			await Ui.RunOnUiAsync(() => NavigationService.NavigateBackAsync());
		}
		else
		{
			await Ui.RunOnUiAsync(() => DialogService.ShowAlertAsync("Error", "Las fechas no son válidas.", "OK"));
		}
	}

	ICommand? _resetFiltersCommand;
	public ICommand ResetFiltersCommand =>
		_resetFiltersCommand ??= new AsyncCommand(OnResetFiltersAsync);

	async Task OnResetFiltersAsync()
	{
		// Read once, so the start and end both derive from the same day.
		var today = DateTime.Today;
		await Ui.RunOnUiAsync(() =>
		{
			SelectedStartDate = today;
			SelectedStartTime = TimeSpan.Zero;

			// The reset range length comes from GlobalSettings.VisitsMonth.
			SelectedEndDate = today.AddMonths(GlobalSettings.VisitsMonth);
			SelectedEndTime = new TimeSpan(23,59,59);
		});
	}


	void InitFilterVisits()
	{

		// A null result from GetCenters becomes an empty sequence, so the picker is cleared.
		var cachedCenters = _authenticationService.GetCenters() ?? Enumerable.Empty<Center>();
		Ui.RunOnUi(() =>
		{
			CustomCenters.ReplaceRange(cachedCenters);
		});

		VisitFilter? filter;
		string cache = Settings.VisitFilter;
		// A missing or empty stored filter falls back to the current portal, center and agenda,
		// spanning from now to VisitsMonth months ahead.
		if (string.IsNullOrEmpty(cache))
		{
			filter = new VisitFilter
			{
				IdPortal = _authenticationService.GetCurrentPortal(),
				IdCenter = _authenticationService.GetCurrentCenter(),
				IdAgenda = _authenticationService.GetCurrentAgenda(),
				StartTime = DateTime.Now,
				EndTime = DateTime.Now.AddMonths(GlobalSettings.VisitsMonth)
			};

			if(CustomCenters.Count > 0)
			{
				// A center must match on both portal and id; if none matches, the first center is
				// chosen.
				Ui.RunOnUi(() => 
					SelectedCenter = CustomCenters.FirstOrDefault(s => s.Portal == filter.IdPortal && s.Id == filter.IdCenter)
                                 		?? CustomCenters[0]);
			}
			else
			{
				SelectedCenter = null;
			}
		}
		else
		{

			// XML that loads as null falls back to the same default filter as the empty-cache
			// branch.
			filter = XmlSerializationHelper.LoadFromXml<VisitFilter>(cache)
				?? new VisitFilter
				{
					IdPortal = _authenticationService.GetCurrentPortal(),
					IdCenter = _authenticationService.GetCurrentCenter(),
					IdAgenda = _authenticationService.GetCurrentAgenda(),
					StartTime = DateTime.Now,
					EndTime = DateTime.Now.AddMonths(GlobalSettings.VisitsMonth)
				};


			if (CustomCenters.Count>0)
			{
				Ui.RunOnUi(()=>
				SelectedCenter = CustomCenters.FirstOrDefault(s => s.Portal == filter.IdPortal && s.Id == filter.IdCenter)
					?? CustomCenters[0]); 
            }
            else
            {
                SelectedCenter = null;
            }
        }
		// Splits each stored date-time into a date part and a time part for the pickers.
		Ui.RunOnUi(() =>
		{
			SelectedStartDate = filter.StartTime.Date;
			SelectedStartTime = filter.StartTime.TimeOfDay;

			SelectedEndDate = filter.EndTime.Date;
			SelectedEndTime = filter.EndTime.TimeOfDay;

			// If the stored end is earlier than the start, the end becomes the start day at
			// 23:59:59; for a start of 14:00, the end becomes 23:59:59 that same day.
			if (SelectedEndDateTime < SelectedStartDateTime)
			{
				SelectedEndDate = SelectedStartDate;
				SelectedEndTime = new TimeSpan(23, 59, 59);
			}
		});
	}
}
