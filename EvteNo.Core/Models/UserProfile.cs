/*
 * Name and email of the signed-in user, as read from the profile endpoint.
 */
namespace EvteNo.Core.Models;

public class UserProfile
{
	public string Name { get; set; }

	public string Email { get; set; }
}
