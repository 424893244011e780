/*
 * Holds a shared string constant, Data, for use as a navigation key.
 */
namespace EvteNo.Services;

public static class NavigationKeys
{
    public const string Data = "navigationData";
}
