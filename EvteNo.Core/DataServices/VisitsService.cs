/*
 * Fetches visits for a portal, centre, agenda and time range from the API. It builds the query
 * string itself and sends the stored access token. The filter is either the caller's or one built
 * from the current session's choices.
 */
using EvteNo.Core.DataServices.Interfaces;
using EvteNo.Core.Helpers;
using EvteNo.Core.Models;
using EvteNo.Core.Models.Visits;
using EvteNo.Core.Services.Base;

namespace EvteNo.Core.DataServices;

public class VisitsService : IVisitsService
{
	readonly RequestProvider _requestProvider;
	readonly IAuthenticationService _authenticationService;

	public VisitsService(RequestProvider requestProvider, IAuthenticationService authenticationService)
	{
		_requestProvider = requestProvider;
		_authenticationService = authenticationService;
	}

	public async Task<IEnumerable<Visit>> GetVisits(VisitFilter filter)
	{
		filter ??= new VisitFilter
		{
			IdPortal = _authenticationService.GetCurrentPortal(),
			IdCenter = _authenticationService.GetCurrentCenter(),
			IdAgenda = _authenticationService.GetCurrentAgenda(),
			StartTime = DateTime.Now,
			EndTime = DateTime.Now.AddMonths(GlobalSettings.VisitsMonth)
		};

		// Each value is URL-escaped, and null ids are sent as empty. Times are sent as UTC
		// round-trip ISO 8601, e.g. 09:30 local on a UTC+2 device is sent as 07:30:00.0000000Z,
		// escaped.
		var path = "api/visits"
			+ $"?portal={Uri.EscapeDataString(filter.IdPortal ?? string.Empty)}"
			+ $"&center={Uri.EscapeDataString(filter.IdCenter ?? string.Empty)}"
			+ $"&agenda={Uri.EscapeDataString(filter.IdAgenda ?? string.Empty)}"
			+ $"&start={Uri.EscapeDataString(filter.StartTime.ToUniversalTime().ToString("o"))}"
			+ $"&end={Uri.EscapeDataString(filter.EndTime.ToUniversalTime().ToString("o"))}";

		// A failed answer throws ServiceAppException instead of returning a list.
		return await _requestProvider.GetAsync<List<Visit>>(path, Settings.AccessToken);
	}
}
