/*
 * A static class with no members, so it holds no values and cannot be instantiated.
 */
namespace EvteNo.Core.Common.Application;

public static class Constants
{
}
