/*
 * A Button subclass that adds no members of its own.
 */
namespace EvteNo.Controls;

public class LogoutButton : Button
{
}
