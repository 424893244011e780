/*
 * Starts the app in various states and checks the login page: which page the window shows first,
 * relabelling by language, validation of empty fields and the outcome of sign-in. Most tests act
 * on the page's own controls, found through All, rather than on the view model, so that bindings
 * are tested too.
 */
using EvteNo.Controls;
using EvteNo.Core.Helpers;
using EvteNo.Helpers;
using EvteNo.Pages;
using EvteNo.ViewModels;

namespace EvteNo.Tests;

public class StartAndSignInTests : TestApp
{
	/// <summary>
	/// Finds the controls of type T in the login page's first stack inside its Grid, so this
	/// depends on that layout.
	/// </summary>
	static List<T> All<T>(LoginPage page) where T : Element =>
		((VerticalStackLayout)((Grid)page.Content).Children[0]).Children.OfType<T>().ToList();

	[Fact]
	public void SignedOutTheWindowShowsTheLoginPage()
	{
		var page = Start();

		// With no stored token the window opens on the login page inside a NavigationPage.
		Assert.IsType<LoginPage>(Assert.IsType<NavigationPage>(page).CurrentPage);
	}

	[Fact]
	public async Task WithAStoredSessionTheShellShowsTheVisits()
	{
		await SignInAsync();

		// A second start finds the token that SignInAsync stored and goes straight to the shell.
		Assert.IsType<VisitsPage>(((AppShell)Start()).CurrentPage);
	}

	[Fact]
	public void PickingALanguageRelabelsTheLoginPageAndIsRemembered()
	{
		var page = (LoginPage)((NavigationPage)Start()).CurrentPage;
		var picker = All<BindablePicker>(page).Single();

		// Choosing English relabels the page at once and stores the language id.
		picker.SelectedItem = ((IEnumerable<CustomLanguage>)picker.ItemsSource).Single(l => l.Id == "en");

		Assert.Equal(new[] { "User name", "Password" }, All<Label>(page).Select(l => l.Text).Where(t => t is "User name" or "Password"));
		Assert.Equal("Sign in", All<Button>(page).Single().Text);
		Assert.Equal("en", Settings.LanguageId);
	}

	[Fact]
	public void AnEmptyFieldShowsItsMessageAndKeepsTheButtonDisabled()
	{
		var page = (LoginPage)((NavigationPage)Start()).CurrentPage;
		var entries = All<Entry>(page);

		entries[0].Text = "ana";
		entries[1].Text = "";
		// An empty password keeps the button disabled, so the command is run directly to bring up
		// the validation message.
		Assert.False(All<Button>(page).Single().IsEnabled);

		((LoginViewModel)page.BindingContext).SignInCommand.Execute(null);

		var shown = All<Label>(page).Where(l => l.IsVisible && l.Text?.EndsWith("should not be empty") == true);
		Assert.Equal("Password should not be empty", Assert.Single(shown).Text);
		Assert.IsType<NavigationPage>(Window.Page);
	}

	[Fact]
	public async Task RightCredentialsStoreTheUserAndShowTheShell()
	{
		var page = (LoginPage)((NavigationPage)Start()).CurrentPage;
		var entries = All<Entry>(page);
		entries[0].Text = "ana";
		entries[1].Text = "ana123";
		var button = All<Button>(page).Single();
		Assert.True(button.IsEnabled);

		button.Command.Execute(null);

		await Until(() => Window.Page is AppShell { CurrentPage: VisitsPage });
		Assert.Equal("ana", Settings.UserId);
		Assert.NotEqual(string.Empty, Settings.AccessToken);
	}

	[Fact]
	public async Task AWrongPasswordLeavesTheLoginPage()
	{
		var login = (LoginViewModel)((NavigationPage)Start()).CurrentPage.BindingContext;
		login.UserName.Value = "ana";
		login.Password.Value = "wrong";

		login.SignInCommand.Execute(null);

		// A fixed wait, because the test must show that the page does not change.
		await Task.Delay(500);
		Assert.IsType<NavigationPage>(Window.Page);
		Assert.Equal(string.Empty, Settings.AccessToken);
	}
}
