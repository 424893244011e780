/*
 * Drives the app's view models and pages as a user would, through the running window after
 * SignInAsync has signed in as ana. Commands start work that finishes later, so each test polls
 * with Until for the page or value it expects before it asserts. The tests cover grouping and
 * display of visits, refreshing, the filter page, visit details, the menu, the settings page and
 * an expired session. Handlers attached to static AppMessenger events are removed in finally
 * blocks so that they can't count events from later tests.
 */
using EvteNo.Converters;
using EvteNo.Core.Helpers;
using EvteNo.Core.Models;
using EvteNo.Core.Models.Visits;
using EvteNo.Pages;
using EvteNo.ViewModels;

namespace EvteNo.Tests;

public class JobsTests : TestApp
{
	[Fact]
	public async Task VisitsOfTheCurrentCentreAreGroupedByDayInSpainTime()
	{
		// SignInAsync returns only after the list has loaded and the title has changed from its
		// default.
		var visits = await SignInAsync();

		// The title is the centre's name followed by the number of visits loaded, here V03 to V06.
		Assert.Equal("Centro Norte (4)", visits.Title);
		var today = DateTime.UtcNow.Date;
		// V05 starts at 23:30 UTC, which is the next day in Spain.
		Assert.Equal(new[] { 1, 3, 5 }.Select(d => today.AddDays(d).ToString("yyyy-MM-dd")), visits.VisitsGrouped.Select(g => g.Key));
		// Group keys are dates in Spain time, and V03 and V04 both fall on the first of them.
		Assert.Equal(new[] { "V03", "V04" }, visits.VisitsGrouped[0].Select(v => v.Id));
		Assert.False(visits.NoVisitsFound);

		var first = visits.VisitsGrouped[0][0];
		// The time converter shows the visit's start and end in hours and minutes.
		Assert.Equal("09:30 - 10:00", new VisitTimeDisplayConverter().Convert(first, null, null, null));
		Assert.Equal(today.AddDays(1).Day.ToString(), new VisitDayNumberDisplayConverter().Convert(first, null, null, null));
		// A visit that has not ended takes the app's Accent resource, while one that ended a
		// minute ago is grey.
		Assert.Equal(Application.Current.Resources["Accent"], new VisitColorDisplayConverter().Convert(first, null, null, null));
		Assert.Equal(Colors.Gray, new VisitColorDisplayConverter().Convert(new Visit { EndTime = DateTime.UtcNow.AddMinutes(-1) }, null, null, null));
	}

	[Fact]
	public async Task RefreshReloadsAndAnEmptyAnswerShowsNoVisits()
	{
		var visits = await SignInAsync();
		// A range of 10 to 20 days ahead holds none of C1's visits, so a refresh that reads the
		// saved filter must come back empty.
		var today = DateTime.Today;
		Settings.VisitFilter = XmlSerializationHelper.GetXml(new VisitFilter
		{
			IdPortal = "P1", IdCenter = "C1", IdAgenda = "A1", StartTime = today.AddDays(10), EndTime = today.AddDays(20)
		}, null);

		visits.RefreshCommand.Execute(null);

		// The refresh finishes later, so the test polls instead of asserting at once.
		await Until(() => visits.NoVisitsFound);
		Assert.Equal("Centro Norte (0)", visits.Title);
	}

	/// <summary>
	/// Opens the filter page from the visits list and returns that page's view model once the shell
	/// shows it.
	/// </summary>
	async Task<FilterVisitsViewModel> OpenFilterAsync(VisitsViewModel visits)
	{
		visits.FilterCommand.Execute(null);
		await Until(() => Shell.CurrentPage is FilterVisitsPage);
		return CurrentViewModel<FilterVisitsViewModel>();
	}

	[Fact]
	public async Task FilteringSavesTheFilterReloadsTheVisitsAndGoesBack()
	{
		var visits = await SignInAsync();
		var filter = await OpenFilterAsync(visits);
		Assert.Equal("C1", filter.SelectedCenter.Id);
		// With no saved filter, the page offers the current centre and an end date
		// GlobalSettings.VisitsMonth months from today.
		Assert.Equal(DateTime.Today.AddMonths(GlobalSettings.VisitsMonth), filter.SelectedEndDate);

		filter.SelectedCenter = filter.CustomCenters.Single(c => c.Id == "C2");
		filter.SelectedStartDate = DateTime.Today.AddDays(-3);
		filter.FilterCommand.Execute(null);

		// Filtering goes back to the visits page and reloads; V10, which lies outside the core
		// test's shorter range, is now included because the end date is months ahead.
		await Until(() => Shell.CurrentPage is VisitsPage && visits.Visits.Count == 3);
		Assert.Equal(new[] { "V08", "V09", "V10" }, visits.Visits.Select(v => v.Id));
		// The filter is kept in Settings as XML, and reopening the page reads it back.
		Assert.Equal("C2", XmlSerializationHelper.LoadFromXml<VisitFilter>(Settings.VisitFilter).IdCenter);

		var reopened = await OpenFilterAsync(visits);
		Assert.Equal(("C2", DateTime.Today.AddDays(-3)), (reopened.SelectedCenter.Id, reopened.SelectedStartDate));
		reopened.ResetFiltersCommand.Execute(null);
		// Reset restores the defaults: from today to VisitsMonth months ahead.
		Assert.Equal((DateTime.Today, DateTime.Today.AddMonths(GlobalSettings.VisitsMonth)), (reopened.SelectedStartDate, reopened.SelectedEndDate));
	}

	[Fact]
	public async Task AFilterEndingBeforeItsStartOrWithoutCentreIsRefused()
	{
		var visits = await SignInAsync();
		var filter = await OpenFilterAsync(visits);
		// The number of searches published shows whether either filter got past validation.
		var searches = 0;
		Action<VisitFilter> onSearch = _ => searches++;
		AppMessenger.VisitsSearch += onSearch;
		try
		{
			filter.SelectedEndDate = filter.SelectedStartDate.AddDays(-1);
			filter.FilterCommand.Execute(null);
			filter.SelectedEndDate = filter.SelectedStartDate.AddDays(1);
			filter.SelectedCenter = null;
			filter.FilterCommand.Execute(null);

			// The test waits a fixed time because it must show that nothing happens, which Until
			// can't prove.
			await Task.Delay(200);
			Assert.Equal(0, searches);
			// Still empty, as TestApp's constructor left it, so neither filter was saved.
			Assert.Equal(string.Empty, Settings.VisitFilter);
			Assert.IsType<FilterVisitsPage>(Shell.CurrentPage);
		}
		finally
		{
			AppMessenger.VisitsSearch -= onSearch;
		}
	}

	[Fact]
	public async Task TappingAVisitOpensItsDetails()
	{
		var visits = await SignInAsync();
		var visit = visits.VisitsGrouped[1][0];

		visits.VisitSelectedCommand.Execute(visit);

		await Until(() => Shell.CurrentPage is VisitDetailsPage);
		// The details page gets the same Visit instance that was tapped, not a copy.
		Assert.Same(visit, CurrentViewModel<VisitDetailsViewModel>().Visit);
	}

	[Fact]
	public async Task TheMenuShowsTheCentreAndProfileNavigatesAndLogsOut()
	{
		await SignInAsync();
		var menu = Menu;
		// The profile loads from the server after the menu appears, so the test waits for it.
		await Until(() => menu.Profile is not null);
		Assert.Equal(("CENTRO NORTE", "ana.garcia@evteno.test"), (menu.CenterDescription, menu.Profile.Email));

		menu.ItemSelectedCommand.Execute(menu.MenuItems[2]);
		await Until(() => Shell.CurrentPage is AboutPage);
		// Selecting an item marks only that item as selected.
		Assert.Equal(new[] { false, false, true }, menu.MenuItems.Select(i => i.IsSelected));
		var about = CurrentViewModel<AboutViewModel>();
		Assert.Equal(("EvteNo", "1.0.0"), (about.AppName, about.Version));

		menu.ItemSelectedCommand.Execute(menu.MenuItems[0]);
		await Until(() => Shell.CurrentPage is VisitsPage);

		// Logout clears the token and shows the login page again, with the user name filled in
		// from the stored UserId.
		menu.LogoutCommand.Execute(null);
		await Until(() => Window.Page is NavigationPage { CurrentPage: LoginPage });
		Assert.Equal(string.Empty, Settings.AccessToken);
		Assert.Equal("ana", ((LoginViewModel)((NavigationPage)Window.Page).CurrentPage.BindingContext).UserName.Value);
	}

	[Fact]
	public async Task SavingSettingsMakesTheCentreCurrentRefreshesTheMenuAndGoesBack()
	{
		await SignInAsync();
		var menu = Menu;
		var refreshed = new List<string>();
		// Every property change of the menu is recorded, to check afterwards that the centre
		// description was refreshed.
		menu.PropertyChanged += (_, e) => refreshed.Add(e.PropertyName);
		menu.ItemSelectedCommand.Execute(menu.MenuItems[1]);
		await Until(() => Shell.CurrentPage is SettingsPage);
		var settings = CurrentViewModel<SettingsViewModel>();
		Assert.Equal("C1", settings.SelectedCenter.Id);

		settings.SelectedCenter = settings.CustomCenters.Single(c => c.Id == "C3");
		settings.SaveCommand.Execute(null);

		await Until(() => Shell.CurrentPage is VisitsPage);
		// Saving makes the chosen centre's portal, centre and agenda current in Settings.
		Assert.Equal(("P2", "C3", "A3"), (Settings.CurrentPortal, Settings.CurrentCenter, Settings.CurrentAgenda));
		Assert.Contains(nameof(MenuViewModel.CenterDescription), refreshed);
		var visits = CurrentViewModel<VisitsViewModel>();
		// The visits reload for the new centre, whose title here counts 2.
		await Until(() => visits.Title == "Clínica Este (2)");
	}

	[Fact]
	public async Task AnExpiredSessionReturnsToTheLoginPage()
	{
		var visits = await SignInAsync();
		// The server never issued this token, so the next request returns 401 and the app signs
		// the user out.
		Settings.AccessToken = "expired";

		visits.RefreshCommand.Execute(null);

		await Until(() => Window.Page is NavigationPage { CurrentPage: LoginPage });
		Assert.Equal(string.Empty, Settings.AccessToken);
	}
}
