/*
 * Drives the shell's flyout menu: a fixed list of Visits, Settings and About entries, the
 * signed-in user's profile and the logout flow. The constructor builds the items on the UI thread
 * and subscribes to AppMessenger's Logout and RefreshProfile events, which Dispose removes again.
 * InitializeAsync loads the profile and marks the Visits entry as selected. Selecting an item
 * marks it, navigates to its view model type and closes the flyout. Logout, whether it comes from
 * the command or from the messenger event, signs out and replaces the main page with a new login
 * page.
 */
using EvteNo.Core.Abstractions;
using EvteNo.Core.DataServices.Interfaces;
using EvteNo.Core.Helpers;
using EvteNo.Core.Models;
using EvteNo.Core.Models.Enums;
using EvteNo.Core.Services;
using EvteNo.Core.ViewModels;
using EvteNo.Resx;
using Microsoft.Extensions.DependencyInjection;
using System.Collections.ObjectModel;
using System.Net;
using System.Windows.Input;
using MenuItem = EvteNo.Core.Models.MenuItem;

namespace EvteNo.ViewModels;

public sealed class MenuViewModel
	: ViewModelBase, IDisposable
{
	readonly IProfileService _profileService;
	readonly IAuthenticationService _authenticationService;
	ObservableCollection<MenuItem> _menuItems = new ObservableCollection<MenuItem>();
	/// <summary>
	/// Stays null until an item is selected.
	/// </summary>
	MenuItem _selectedMenuItem;
	UserProfile _profile;

	public ICommand ItemSelectedCommand =>
		new AsyncCommand<MenuItem>(OnSelectItemAsync);

	public ICommand LogoutCommand =>
		new AsyncCommand(OnLogoutAsync);

	public ObservableCollection<MenuItem> MenuItems
	{
		get => _menuItems;
		set
		{
			_menuItems = value;
			RaisePropertyChanged(() => MenuItems);
		}
	}

	public MenuItem SelectedMenuItem
	{
		get => _selectedMenuItem;
		set
		{
			// Re-selecting the same item is ignored, so it raises no notification and does not
			// re-mark the items.
			if (_selectedMenuItem == value) return;

			_selectedMenuItem = value;
			RaisePropertyChanged(() => SelectedMenuItem);
			UpdateSelection(_selectedMenuItem);
		}
	}

	public UserProfile Profile
	{
		get => _profile;
		set
		{
			_profile = value;
			RaisePropertyChanged(() => Profile);
			// CenterDescription depends on Profile, so its change is raised as well.
			RaisePropertyChanged(() => CenterDescription);
		}
	}

	/// <summary>
	/// The current center description once a profile is loaded, and "-" before.
	/// </summary>
	public string CenterDescription
	{
		get
		{
			if (Profile is not null)
			{
				// Profile only gates the value; the text itself comes from the profile service.
				return _profileService.GetCurrentCenterDescription();
			}
			return "-";
		}
	}

	public MenuViewModel(
		IProfileService profileService,
		IAuthenticationService authenticationService,
		IDialogService dialogService,
		INavigationService navigationService,
		IUiDispatcher uiDispatcher)
		: base(dialogService, navigationService, uiDispatcher)
	{
		_profileService = profileService;
		_authenticationService = authenticationService;

		InitMenuItems();

		// The handlers stay attached until Dispose unsubscribes them.
		AppMessenger.Logout += OnLogoutRequested;
		AppMessenger.RefreshProfile += OnRefreshProfile;
	}

	public override async Task InitializeAsync(object navigationData)
	{
		try
		{
			var profile = await _profileService.GetCurrentProfileAsync();

			// Assigned on the UI thread because bound views react to the change.
			await Ui.RunOnUiAsync(() => { Profile = profile; });

			// This only marks the Visits entry, because the setter does not navigate.
			var defaultItem = FindByType(MenuItemType.Visits);
			if (defaultItem is not null)
				SelectedMenuItem = defaultItem;
		}
		catch (Exception ex) when (ex is WebException or HttpRequestException)
		{
			// Network failures show a fixed message, while other failures show the exception text.
			await Ui.RunOnUiAsync(() =>
				DialogService.ShowAlertAsync("Error", "Communication error", "Ok"));
		}
		catch (Exception ex)
		{
			await Ui.RunOnUiAsync(() =>
				DialogService.ShowAlertAsync(ex.Message, AppResources.MessageTitleError, AppResources.MessageOkError));
		}
	}

	void InitMenuItems()
	{
		Ui.RunOnUi(() =>
		{
			// Clearing first means a repeated call does not duplicate the entries.
			MenuItems.Clear();

			MenuItems.Add(new MenuItem
			{
				Title = AppResources.VisitsMenuItem,
				MenuItemType = MenuItemType.Visits,
				ViewModelType = typeof(VisitsViewModel),
				IsEnabled = true
			});

			MenuItems.Add(new MenuItem
			{
				Title = AppResources.SettingsMenuItem,
				MenuItemType = MenuItemType.Settings,
				ViewModelType = typeof(SettingsViewModel),
				IsEnabled = true
			});

			MenuItems.Add(new MenuItem
			{
				Title = AppResources.AboutMenuItem,
				MenuItemType = MenuItemType.About,
				ViewModelType = typeof(AboutViewModel),
				IsEnabled = true
			});
		});
	}

	/// <summary>
	/// Returns the first item of that type, or null when there is none.
	/// </summary>
	MenuItem? FindByType(MenuItemType type)
	{
		foreach (var item in MenuItems)
			if (item.MenuItemType == type)
				return item;
		return null;
	}

	void UpdateSelection(MenuItem selected)
	{
		Ui.RunOnUi(() =>
		{
			// At most one item ends up marked; if selected is null or not in the list, none is.
			foreach (var item in MenuItems)
				item.IsSelected = item == selected;
		});
	}

	async Task OnSelectItemAsync(MenuItem item)
	{
		// Null items, disabled items and items without a target type do nothing.
		if (item is null || !item.IsEnabled || item.ViewModelType is null)
			return;

		// Set before navigating, so the highlight is already updated.
		SelectedMenuItem = item;

		await Ui.RunOnUiAsync(async () =>
		{
		await NavigationService.NavigateToAsync(item.ViewModelType);
		});

		await Ui.RunOnUiAsync(() =>
		{
			// Shell.Current is null-checked because the main page may not be a shell.
			var shell = Shell.Current;
			if (shell is not null)
				shell.FlyoutIsPresented = false;
		});
	}

	/// <summary>
	/// It is async void because it is an event handler; OnLogoutAsync catches its own exceptions.
	/// </summary>
	async void OnLogoutRequested(string m)
	{
		await OnLogoutAsync();
	}

	async Task OnLogoutAsync()
	{
		try
		{
			await _authenticationService.LogoutAsync();

			await Ui.RunOnUiAsync(() =>
			{
				if (Shell.Current != null)
				{
					// The flyout is closed before the root page is replaced.
					Shell.Current.FlyoutIsPresented = false;
				}
			});

			await Ui.RunOnUiAsync(() =>
			{
				// Resolved from the service container, so each logout builds a new login page.
				var loginVM = EvteNo.Services.ServiceHelper.Services.GetRequiredService<LoginViewModel>();
				Application.Current!.MainPage =
				    new NavigationPage(new EvteNo.Pages.LoginPage(loginVM));
			});
		}
		catch (Exception ex)
		{
			// If any step fails, including LogoutAsync, the message is shown and the current page
			// is kept.
			await Ui.RunOnUiAsync(() =>
				DialogService.ShowAlertAsync(ex.Message, AppResources.MessageTitleError, AppResources.MessageOkError));
		}
	}

	void OnRefreshProfile(string m)
	{
		Ui.RunOnUi(() =>
		{
			RaisePropertyChanged(() => CenterDescription);
		});
	}

	public void Dispose()
	{
		// After this, messenger events no longer reach this instance.
		AppMessenger.Logout -= OnLogoutRequested;
		AppMessenger.RefreshProfile -= OnRefreshProfile;
		GC.SuppressFinalize(this);
	}
}
