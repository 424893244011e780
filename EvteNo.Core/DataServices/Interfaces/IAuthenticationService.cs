using EvteNo.Core.Models;

namespace EvteNo.Core.DataServices.Interfaces;

public interface IAuthenticationService
{
	bool IsAuthenticated { get; }

	/// <summary>
	/// Signs in and stores the session; a refused sign-in throws ServiceAppException with the
	/// server's message.
	/// </summary>
	Task LoginAsync(string userName, string password);

	Task LogoutAsync();

	IEnumerable<Center> GetCenters();

	string GetCurrentPortal();

	string GetCurrentCenter();

	string GetCurrentAgenda();

	void SetCurrentPortal(string portal);

	void SetCurrentCenter(string center);

	void SetCurrentAgenda(string agenda);
}
