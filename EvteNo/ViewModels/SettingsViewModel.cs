/*
 * Lets the user choose a center and a language. The constructor fills both lists through
 * InitValues, preselecting the center that matches the stored portal and center id, or else the
 * first one, and the language that matches the saved setting, or else the first. A language is
 * applied as soon as it is selected. Saving then stores the chosen center's id, agenda id and
 * portal, publishes a profile refresh and navigates back.
 */
using EvteNo.Core.DataServices.Interfaces;
using EvteNo.Core.Helpers;
using EvteNo.Core.Models;
using EvteNo.Core.Services;
using EvteNo.Core.ViewModels;
using EvteNo.Helpers;
using MvvmHelpers;
using System.Windows.Input;
using Constants = EvteNo.Core.Common.Application.Constants;

namespace EvteNo.ViewModels;

public class SettingsViewModel : ViewModelBase
{
	readonly IAuthenticationService _authenticationService;

	ObservableRangeCollection<Center> _customCenters = new();
	Center _selectedCenter;
    ObservableRangeCollection<CustomLanguage> _customLanguages = new();
	CustomLanguage _selectedLanguage;

	public SettingsViewModel(IAuthenticationService authenticationService, IDialogService dialogService, INavigationService navigationService, EvteNo.Core.Abstractions.IUiDispatcher uiDispatcher) : base(dialogService, navigationService, uiDispatcher)
	{
		_authenticationService = authenticationService;

		InitValues();
	}

	#region Command

	/// <summary>
	/// A new command instance is created each time this property is read.
	/// </summary>
	public ICommand SaveCommand => new AsyncCommand(OnSaveSettingsAsync);

	async Task OnSaveSettingsAsync()
	{
		if (SelectedLanguage != null)
		{
			LanguageHelper.SetLanguage(SelectedLanguage.Id);
		}

		// With no center selected, all three values are stored as empty strings and the refresh is
		// published with a null id.
		_authenticationService.SetCurrentCenter(_selectedCenter?.Id ?? string.Empty);
		_authenticationService.SetCurrentAgenda(_selectedCenter?.Agenda?.Id ?? string.Empty);
		_authenticationService.SetCurrentPortal(_selectedCenter?.Portal ?? string.Empty);
		AppMessenger.PublishRefreshProfile(_selectedCenter?.Id);

		await Ui.RunOnUiAsync(() => NavigationService.NavigateBackAsync());
	}

	#endregion

	#region Properties

	public ObservableRangeCollection<Center> CustomCenters
	{
		get => _customCenters;
		set
		{
			_customCenters = value;
			RaisePropertyChanged(() => CustomCenters);
		}
	}

	public Center SelectedCenter
	{
		get => _selectedCenter;
		set
		{
			_selectedCenter = value;
			RaisePropertyChanged(() => SelectedCenter);
		}
	}

	public ObservableRangeCollection<CustomLanguage> CustomLanguages
	{
		get => _customLanguages;
		set
		{
			_customLanguages = value;
			RaisePropertyChanged(() => CustomLanguages);
		}
	}

	public CustomLanguage SelectedLanguage
	{
		get => _selectedLanguage;
		set
		{
			_selectedLanguage = value;
			RaisePropertyChanged(() => SelectedLanguage);

			if (value != null)
			{
				LanguageHelper.SetLanguage(value.Id);
			}
		}
	}
	#endregion

	#region Methods

	void InitValues()
	{
		var centers = _authenticationService.GetCenters();

		Ui.RunOnUi(() => CustomCenters.ReplaceRange(centers));

		if (centers?.Any() == true)
		{
			// A match needs both portal and id to equal the stored values; otherwise the first
			// entry of CustomCenters, as filled by the action above, is selected.
			Ui.RunOnUi(() => SelectedCenter = centers.FirstOrDefault(s =>
																		   s.Portal == _authenticationService.GetCurrentPortal() &&
																		   s.Id == _authenticationService.GetCurrentCenter()) ?? CustomCenters.FirstOrDefault());
		}

		var languages = LanguageHelper.GetLanguages();
		Ui.RunOnUi(() => CustomLanguages.ReplaceRange(languages));

		// Select current language from saved preference
		Ui.RunOnUi(() => SelectedLanguage = languages.FirstOrDefault(s => s.Id == Settings.LanguageId) ?? CustomLanguages.FirstOrDefault());
	}

	#endregion
}
