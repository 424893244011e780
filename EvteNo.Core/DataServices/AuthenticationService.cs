using EvteNo.Core.DataServices.Interfaces;
using EvteNo.Core.Helpers;
using EvteNo.Core.Models;
using EvteNo.Core.Services.Base;

namespace EvteNo.Core.DataServices;

/// <summary>
/// Signs in against the EvteNo API and keeps the session (token, centres, current centre) in
/// Settings, so it answers without the network and survives a restart.
/// </summary>
public class AuthenticationService : IAuthenticationService
{
	readonly RequestProvider _requestProvider;

	public AuthenticationService(RequestProvider requestProvider)
	{
		_requestProvider = requestProvider;
	}

	public bool IsAuthenticated => !string.IsNullOrEmpty(Settings.AccessToken);

	public async Task LoginAsync(string userName, string password)
	{
		var answer = await _requestProvider.PostAsync<SignInAnswer>("api/signin", new { userName, password });

		Settings.AccessToken = answer.AccessToken;
		Settings.Centers = XmlSerializationHelper.GetXml(answer.Centers, null);

		// The stored current centre is kept only when it is one of this user's centres.
		if (!answer.Centers.Any(c => c.Portal == GetCurrentPortal() && c.Id == GetCurrentCenter())
			&& answer.Centers.FirstOrDefault() is Center first)
		{
			SetCurrentPortal(first.Portal);
			SetCurrentCenter(first.Id);
			SetCurrentAgenda(first.Agenda?.Id ?? string.Empty);
		}
	}

	public Task LogoutAsync()
	{
		Settings.ClearSession();
		return Task.CompletedTask;
	}

	public IEnumerable<Center> GetCenters()
	{
		var centers = Settings.Centers;
		return string.IsNullOrEmpty(centers)
			? Enumerable.Empty<Center>()
			: XmlSerializationHelper.LoadFromXml<List<Center>>(centers) ?? Enumerable.Empty<Center>();
	}

	public string GetCurrentPortal() => Settings.CurrentPortal;

	public string GetCurrentCenter() => Settings.CurrentCenter;

	public string GetCurrentAgenda() => Settings.CurrentAgenda;

	public void SetCurrentPortal(string portal) => Settings.CurrentPortal = portal;

	public void SetCurrentCenter(string center) => Settings.CurrentCenter = center;

	public void SetCurrentAgenda(string agenda) => Settings.CurrentAgenda = agenda;

	record SignInAnswer(string AccessToken, List<Center> Centers);
}
