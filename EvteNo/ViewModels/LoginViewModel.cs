/*
 * Backs the sign-in page, holding the user name and password as validatable values together with
 * the language list and the localized labels. The constructor adds non-empty rules and fills the
 * languages, selecting the one saved in Settings or else the first. It also pre-fills the user
 * name from the last saved id. Choosing a language applies it through LanguageHelper and re-reads
 * the labels from AppResources. SignInAsync validates both fields, calls the authentication
 * service, saves the user id and replaces the app root with the shell.
 */
using EvteNo.Core.Abstractions;
using EvteNo.Core.DataServices.Interfaces;
using EvteNo.Core.Helpers;
using EvteNo.Core.Models;
using EvteNo.Core.Services;
using EvteNo.Core.Services.Base;
using EvteNo.Core.ViewModels;
using EvteNo.Helpers;
using EvteNo.Resx;
using EvteNo.Validations;
using MvvmHelpers;
using System.Windows.Input;

namespace EvteNo.ViewModels;

public partial class LoginViewModel
	: ViewModelBase
{
	readonly IAuthenticationService _authenticationService;

	/// <summary>
	/// Wraps the value with a list of rules; Validate runs them against the value.
	/// </summary>
	ValidatableObject<string> _userName = new ValidatableObject<string>();
	ValidatableObject<string> _password = new ValidatableObject<string>();
	string _loginButtonLabel = string.Empty;
	string _userNameLabel = string.Empty;
	string _passwordLabel = string.Empty;
	CustomLanguage _selectedLanguage = new CustomLanguage();
	ObservableRangeCollection<CustomLanguage> _customLanguages = new ObservableRangeCollection<CustomLanguage>();
	bool _isValid;
	bool _isEnabled;

	public string LoginButtonLabel
	{
		get => _loginButtonLabel;
		set
		{
			// Notifies only on a real change, so repeated UpdateLabels calls with the same text
			// stay silent.
			if (_loginButtonLabel != value)
			{
				_loginButtonLabel = value;
				RaisePropertyChanged(() => LoginButtonLabel);
			}
		}
	}

	public string UserNameLabel
	{
		get => _userNameLabel;
		set
		{
			if (_userNameLabel != value)
			{
				_userNameLabel = value;
				RaisePropertyChanged(() => UserNameLabel);
			}
		}
	}

	public string PasswordLabel
	{
		get => _passwordLabel;
		set
		{
			if (_passwordLabel != value)
			{
				_passwordLabel = value;
				RaisePropertyChanged(() => PasswordLabel);
			}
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
			// A null selection is ignored, keeping the previous language and labels.
			if (value is null) return;
			_selectedLanguage = value;
			// The language is applied first, so that UpdateLabels reads the resource strings in
			// the newly chosen language.
			LanguageHelper.SetLanguage(_selectedLanguage.Id);
			RaisePropertyChanged(() => SelectedLanguage);
			UpdateLabels();
		}
	}

	public ValidatableObject<string> UserName
	{
		get => _userName;
		set
		{
			_userName = value;
			RaisePropertyChanged(() => UserName);
		}
	}

	public ValidatableObject<string> Password
	{
		get => _password;
		set
		{
			_password = value;
			RaisePropertyChanged(() => Password);
		}
	}

	public bool IsValid
	{
		get => _isValid;
		set
		{
			_isValid = value;
			RaisePropertyChanged(() => IsValid);
		}
	}

	public bool IsEnabled
	{
		get => _isEnabled;
		set
		{
			_isEnabled = value;
			RaisePropertyChanged(() => IsEnabled);
		}
	}

	/// <summary>
	/// Each read builds a new command object.
	/// </summary>
	public ICommand SignInCommand =>
		new AsyncCommand(SignInAsync);

	public ICommand ValidateCommand =>
		new DelegateCommand(Enable);

	public LoginViewModel(
		IDialogService dialogService,
		INavigationService navigationService,
		IAuthenticationService authenticationService,
		IUiDispatcher uiDispatcher)
		: base(dialogService, navigationService, uiDispatcher)
	{
		_authenticationService = authenticationService;

		AddValidations();
		InitLanguages();

		// Only the user name is pre-filled from the last successful sign-in; the password always
		// starts empty.
		_userName.Value = string.IsNullOrEmpty(Settings.UserId)
			? string.Empty
			: Settings.UserId;
	}

	void UpdateLabels()
	{
		LoginButtonLabel = AppResources.LoginButton;
		UserNameLabel = AppResources.UserNameLabel;
		PasswordLabel = AppResources.PasswordLabel;
	}

	void InitLanguages()
	{
		var languages = LanguageHelper.GetLanguages();
		CustomLanguages.ReplaceRange(languages);

		if (CustomLanguages.Count == 0)
		{
			// Assigns the field directly, skipping the setter, so no language is applied and no
			// change is raised.
			_selectedLanguage = new CustomLanguage();
		}
		else
		{
			// Goes through the setter, which applies the language and refreshes the labels; the
			// UpdateLabels call below then runs a second time.
			SelectedLanguage =
				languages.FirstOrDefault(s => s.Id == Settings.LanguageId)
				?? CustomLanguages[0];
		}

		UpdateLabels();
	}

	bool Validate()
	{
		// Both fields are validated before the results are combined, so each one gets its messages
		// even when the first fails.
		bool isValidUser = _userName.Validate();
		bool isValidPassword = _password.Validate();

		return isValidUser && isValidPassword;
	}

	/// <summary>
	/// A refused sign-in shows the server's message and leaves the user on this page.
	/// </summary>
	async Task SignInAsync()
	{
		// Invalid input returns before IsBusy is set.
		if (!Validate())
			return;

		IsBusy = true;
		try
		{
			await _authenticationService.LoginAsync(UserName.Value, Password.Value);
			// The id is saved only after LoginAsync returns without throwing, so a failed attempt
			// keeps the stored id.
			Settings.UserId = UserName.Value;
			await EvteNo.Services.RootNav.SetShellRootAsync();
		}
		catch (Exception ex) when (ex is ServiceAppException or HttpRequestException)
		{
			// Only service and HTTP exceptions are shown here; any other exception leaves
			// SignInAsync after the finally block resets IsBusy.
			await DialogService.ShowAlertAsync(ex.Message, AppResources.MessageTitleError, AppResources.MessageOkError);
		}
		finally
		{
			IsBusy = false;
		}
	}

	void Enable()
	{
		// Needs both fields non-empty; unlike Validate, it sets no validation messages.
		IsEnabled = !string.IsNullOrEmpty(UserName.Value)
			&& !string.IsNullOrEmpty(Password.Value);
	}

	void AddValidations()
	{
		_userName.Validations.Add(new IsNotNullOrEmptyRule<string>
		{
			ValidationMessage = "Username should not be empty"
		});

		_password.Validations.Add(new IsNotNullOrEmptyRule<string>
		{
			ValidationMessage = "Password should not be empty"
		});
	}

	/// <summary>
	/// The navigation data is not used.
	/// </summary>
	public override Task InitializeAsync(object navigationData)
	{
		return Task.CompletedTask;
	}

	string _surname = string.Empty;
	public string Surname
	{
		get => _surname;
		set
		{
			if (_surname != value)
			{
				_surname = value;
				RaisePropertyChanged(nameof(Surname));
			}
		}
	}
}
