using EvteNo.Core.Models;
using EvteNo.Core.Models.Visits;

namespace EvteNo.Core.DataServices.Interfaces;

public interface IVisitsService
{
	/// <summary>
	/// A null filter means the current portal, centre and agenda, from now to
	/// GlobalSettings.VisitsMonth months ahead.
	/// </summary>
	Task<IEnumerable<Visit>> GetVisits(VisitFilter filter);
}
