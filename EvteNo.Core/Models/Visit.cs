namespace EvteNo.Core.Models;

/// <summary>
/// One appointment; StartTime and EndTime are in UTC.
/// </summary>
public class Visit
{
	public string Id { get; set; }

	public DateTime? StartTime { get; set; }

	public DateTime? EndTime { get; set; }

	public string PatientName { get; set; }

	public string Reason { get; set; }
}
