using EvteNo.Core.Models;

namespace EvteNo.Core.DataServices.Interfaces;

public interface IProfileService
{
	Task<UserProfile> GetCurrentProfileAsync();

	/// <summary>
	/// The current centre's name, or empty when there is none.
	/// </summary>
	string GetCurrentCenterDescription();
}
