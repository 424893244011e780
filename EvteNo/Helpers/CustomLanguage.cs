/*
 * A language choice: its culture id and the name shown to the user.
 */
namespace EvteNo.Helpers;

public class CustomLanguage
{
	public string Id { get; set; }

	public string Name { get; set; }
}
