using EvteNo.ViewModels;

namespace EvteNo.Pages;

public partial class LoginPage : ContentPage
{
	public LoginPage(LoginViewModel vm)
	{
		InitializeComponent();
		BindingContext = vm;
	}

	/// <summary>
	/// Each change of either entry runs the view model's validation of the button.
	/// </summary>
	void OnEntryTextChanged(object sender, TextChangedEventArgs e)
	{
		((LoginViewModel)BindingContext).ValidateCommand.Execute(null);
	}
}
