/*
 * Portal, centre, agenda and time range that select which visits the API returns.
 */
namespace EvteNo.Core.Models.Visits;

public class VisitFilter
{
	public string IdPortal { get; set; }

	public string IdCenter { get; set; }

	public string IdAgenda { get; set; }

	public DateTime StartTime { get; set; }

	public DateTime EndTime { get; set; }
}
