/*
 * Reads the signed-in user's profile from the API with the stored access token. It also looks up
 * the current centre's name among the centres that the authentication service keeps. Both services
 * are singletons in the app, so these lookups see whatever session the last sign-in stored.
 */
using EvteNo.Core.DataServices.Interfaces;
using EvteNo.Core.Helpers;
using EvteNo.Core.Models;
using EvteNo.Core.Services.Base;

namespace EvteNo.Core.DataServices;

public class ProfileService : IProfileService
{
	readonly RequestProvider _requestProvider;
	readonly IAuthenticationService _authenticationService;

	public ProfileService(RequestProvider requestProvider, IAuthenticationService authenticationService)
	{
		_requestProvider = requestProvider;
		_authenticationService = authenticationService;
	}

	public Task<UserProfile> GetCurrentProfileAsync() =>
		_requestProvider.GetAsync<UserProfile>("api/profile", Settings.AccessToken);

	public string GetCurrentCenterDescription()
	{
		var portal = _authenticationService.GetCurrentPortal();
		var id = _authenticationService.GetCurrentCenter();
		// Both portal and id must match, as in the sign-in check; with no stored centres or no
		// match the result is empty.
		return _authenticationService.GetCenters()
			.FirstOrDefault(c => c.Portal == portal && c.Id == id)?.Name ?? string.Empty;
	}
}
