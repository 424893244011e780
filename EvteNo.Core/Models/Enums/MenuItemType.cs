/*
 * Kinds of side menu entries; the icon converter maps each one to an image.
 */
namespace EvteNo.Core.Models.Enums;

public enum MenuItemType
{
	Visits,
	Settings,
	About
}
