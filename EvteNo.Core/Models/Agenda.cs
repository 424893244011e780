/*
 * Plain data holder for an agenda's id and display name.
 */
namespace EvteNo.Core.Models;

public class Agenda
{
	public string Id { get; set; }

	public string Name { get; set; }
}
