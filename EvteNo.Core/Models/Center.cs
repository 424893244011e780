/*
 * A centre within a portal, with its name and an agenda that may be null.
 */
namespace EvteNo.Core.Models;

public class Center
{
	public string Portal { get; set; }

	public string Id { get; set; }

	public string Name { get; set; }

	public Agenda Agenda { get; set; }
}
